using System.Collections.Generic;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// The trim result of one top-level list item: its segments and whether they are merged into one output.
    /// </summary>
    public class TrimInfo
    {
        /// <summary>
        /// 实例化对象.
        /// </summary>
        public TrimInfo()
        {
            ItemTimespans = new List<VideoTimespan>();
        }

        /// <summary>True merges the kept segments into one output file.</summary>
        public bool IsMerge { get; set; }

        /// <summary>The segments, kept ones and dropped ones (IsSave false).</summary>
        public List<VideoTimespan> ItemTimespans { get; set; }
    }
}
