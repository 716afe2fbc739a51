namespace ProjectInfoManger
{
    /// <summary>
    /// The user's folders for converted files and snapshots.
    /// </summary>
    public class Options
    {
        public string OutPutPath { get; set; }
        public string SnapShotDir { get; set; }
    }
}
