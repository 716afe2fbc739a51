using System.IO;
using ProjectInfoManger;

namespace VideoConVerterApp
{
    /// <summary>
    /// Holds the release information and the settings that the whole program reads.
    /// </summary>
    public static class ProjectInfoManager
    {
        private static readonly SysSetInfo _sysSetInfo = new SysSetInfo();

        public static ReleaseInfo ReleaseInfo { get; private set; }

        public static SysSetInfo SysSetInfo
        {
            get { return _sysSetInfo; }
        }

        public static BuyInfo BuyInfo { get; private set; }

        /// <summary>
        /// Reads ReleaseInfo.xml from the program's folder, then the user settings.
        /// </summary>
        public static void Load(string startupPath)
        {
            ReleaseInfo = ReleaseInfo.Load(Path.Combine(startupPath, "ReleaseInfo.xml"));
            BuyInfo = new BuyInfo(ReleaseInfo);
            _sysSetInfo.Load(ReleaseInfo);
        }
    }
}
