using System;
using BrileTia.Core.Software;

namespace BrileTia.Utility
{
    public class TimesHelper
    {
        /// <summary>
        /// The Unix time stamp of now, in milliseconds or seconds.
        /// </summary>
        public static long TimeStamp(bool milliseconds)
        {
            return new SystemData().TimeStamp(DateTime.Now, milliseconds);
        }
    }
}
