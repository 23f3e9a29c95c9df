/*
 * Text snapshot of a device's run state, its input and output words, and its last error code and
 * time.
 */
namespace QuaraVo
{
    public class StatusInfo
    {
        public string RunStatu { get; set; }

        public string InputX { get; set; }

        public string OutY { get; set; }
        public string ErrorCode { get; set; }

        public string ErrorDate { get; set; }
        /// <summary>
        /// Every field starts as an empty string rather than null.
        /// </summary>
        public StatusInfo()
        {
            RunStatu = "";
            InputX = "";
            OutY = "";
            ErrorCode = "";
            ErrorDate = "";
        }
    }
}
