/*
 * Run states for general tasks and the scope, plus communication flags.
 */
namespace QuaraVo
{
    public enum Excute
    {
        //公共
        Wait = 0,
        Start = 1,
        Stop = 2,
        Middle = 3,
        Middle2 = 4,
        //示波器
        Pause = 5,
        Close=6,
        Continue=7,

        Normal,
        //ExecuteCommuncate 通讯标志
        Invalid = -1,
        /// <summary>
        /// Real equals Wait (0) and Hub equals Stop (2), so comparisons cannot tell them apart.
        /// </summary>
        Real = 0,
        Hub = 2,

    }
}
