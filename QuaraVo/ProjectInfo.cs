/*
 * Describes a project: its parameter file path, project name, drive model and drive version.
 */
namespace QuaraVo
{
    public class ProjectInfo
    {
        /// <summary>
        /// 参数文件路径
        /// </summary>
        public string Path { get; set; }

        public string ProName { get; set; }

        public string DriveModel { get; set; }

        public string DriveVersion { get; set; }
    }
}
