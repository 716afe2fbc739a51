namespace ProFile.Controls
{
    /// <summary>
    /// One output profile, as read from profile\*.xml, with its default convert options.
    /// </summary>
    public class ProfileInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ExtName { get; set; }
        public string IconName { get; set; }
        public int GroupId { get; set; }
        public StructDLL.ConvertOption Option { get; set; }
    }
}
