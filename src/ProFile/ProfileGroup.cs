namespace ProFile.Controls
{
    /// <summary>
    /// A group of output profiles, as read from Group.xml. Id 1000 is the recent group.
    /// </summary>
    public class ProfileGroup
    {
        public int id;
        public string icon;
        public string title;
    }
}
