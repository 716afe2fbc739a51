using System.Collections.Generic;
using System.Xml.Serialization;

namespace ProjectInfoManger
{
    /// <summary>
    /// The user's settings, kept between runs. IsRegist is not one of them: it starts unregistered
    /// at every start.
    /// </summary>
    public class SysUserSetInfo
    {
        public SysUserSetInfo()
        {
            Options = new Options();
            RecentList = new List<int>();
            IsShowMessageNext = true;
            IsRegist = 1;
        }

        public Options Options { get; set; }
        public string TempFileDir { get; set; }
        public string FileDownloadsDir { get; set; }
        public List<int> RecentList { get; set; }
        public int VideTypeId { get; set; }
        public bool IsApplyToAll { get; set; }
        public bool IsMergeFiles { get; set; }
        public bool IsShowMessageNext { get; set; }

        /// <summary>0 when registered.</summary>
        [XmlIgnore]
        public int IsRegist { get; internal set; }
    }
}
