namespace VideoConVerterApp.Convercer
{
    /// <summary>
    /// The convert state a list row shows.
    /// </summary>
    public enum ConvertStates
    {
        DEFAULT,
        ALLOWCONVERT,
        CONVERTING,
        SUCCESS,
        FAILED,
    }
}
