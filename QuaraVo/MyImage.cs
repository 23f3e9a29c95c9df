/*
 * Lowercase string constants used as status keys: ini, down, success, fail, cancel and error.
 */
using System;

namespace QuaraVo
{
    public class MyImage
    {
        public const String Ini = "ini";

        public const String Down = "down";


        public const String Success = "success";

        public const String Fail = "fail";

        /// <summary>
        /// cancel,error
        /// </summary>
        public const String Cancel = "cancel";
        public const String Error = "error";

    }
}
