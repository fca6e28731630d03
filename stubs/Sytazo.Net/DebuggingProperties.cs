// Stand-in for the maker's Sytazo.ComponentModel (not served here).
namespace Sytazo.ComponentModel
{
    public static class DebuggingProperties
    {
        /// <summary>
        /// True in a Debug build, false in Release.
        /// </summary>
#if DEBUG
        public static bool IsDebug => true;
#else
        public static bool IsDebug => false;
#endif
    }
}
