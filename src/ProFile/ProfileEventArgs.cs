using System;

namespace ProFile.Controls
{
    public delegate void ProfileEventHandler(object sender, ProfileEventArgs e);

    /// <summary>
    /// Carries the profile picked in the profile box.
    /// </summary>
    public class ProfileEventArgs : EventArgs
    {
        public ProfileInfo Info { get; set; }
    }
}
