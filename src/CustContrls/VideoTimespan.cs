namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// One trim segment in microseconds from the item's start. It is a value type, so the copies
    /// TrimForm edits never change the item's own list until the dialog's result is applied.
    /// </summary>
    public struct VideoTimespan
    {
        /// <summary>
        /// A new segment; it is kept (IsSave true).
        /// </summary>
        public VideoTimespan(long startTime, long endTime, string outName)
            : this()
        {
            StartTime = startTime;
            EndTime = endTime;
            OutName = outName;
            IsSave = true;
        }

        public long StartTime { get; }

        public long EndTime { get; }

        /// <summary>The output name of the segment.</summary>
        public string OutName { get; }

        /// <summary>False when the segment was deleted in the trim dialog.</summary>
        public bool IsSave { get; set; }
    }
}
