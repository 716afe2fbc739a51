/*
 * Loads the user settings from XML under the user's application-data folder, falling back to
 * defaults, and writes them back with the same serializer. Load must run before Save, because Load
 * sets SettingsFile.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ProjectInfoManger
{
    /// <summary>
    /// Reads the user settings from the user's application-data folder at start (defaults when
    /// absent) and writes them back at exit.
    /// </summary>
    public class SysSetInfo
    {
        public bool LoadSucess { get; private set; }

        public SysUserSetInfo SysUserSetInfo { get; private set; }

        public string SettingsFile { get; private set; }

        public void Load(ReleaseInfo release)
        {
            // The settings live under ApplicationData, then CompanyName, then ProductName, all
            // taken from the release information.
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                release.CompanyName, release.ProductName);
            SettingsFile = Path.Combine(appData, "UserSetting.xml");
            SysUserSetInfo info = null;
            if (File.Exists(SettingsFile))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(SettingsFile))
                    {
                        info = (SysUserSetInfo)new XmlSerializer(typeof(SysUserSetInfo)).Deserialize(fs);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    DRM.MessagePro.LogManager.WriteLineError("Failed to read the user settings: " + ex.Message);
                }
            }
            // If there is no file, or it could not be read, defaults apply with a VideTypeId of
            // 101.
            info = info ?? new SysUserSetInfo { VideTypeId = 101 };
            // The default folders sit in Documents, in a folder named after the company and
            // product separated by a space.
            string documents = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                release.CompanyName + " " + release.ProductName);
            info.Options.OutPutPath = Folder(info.Options.OutPutPath, Path.Combine(documents, "Output"));
            info.Options.SnapShotDir = Folder(info.Options.SnapShotDir, Path.Combine(documents, "Snapshot"));
            // The downloads and temp folders keep a trailing separator, while the output and
            // snapshot folders do not.
            info.FileDownloadsDir = Folder(info.FileDownloadsDir, Path.Combine(documents, "Downloads")) + Path.DirectorySeparatorChar;
            info.TempFileDir = Folder(info.TempFileDir, Path.Combine(appData, "Temp")) + Path.DirectorySeparatorChar;
            SysUserSetInfo = info;
            LoadSucess = true;
        }

        public void Save()
        {
            // Creates the settings folder if needed; IsRegist is not written, because it is marked
            // XmlIgnore.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            using (FileStream fs = File.Create(SettingsFile))
            {
                new XmlSerializer(typeof(SysUserSetInfo)).Serialize(fs, SysUserSetInfo);
            }
        }

        /// <summary>
        /// The stored folder without a trailing separator, or the default; created when missing.
        /// </summary>
        private static string Folder(string stored, string fallback)
        {
            // Only a trailing separator is removed: "C:\Out\" becomes "C:\Out". An empty or null
            // stored value falls back to the default.
            string path = string.IsNullOrEmpty(stored) ? fallback : stored.TrimEnd(Path.DirectorySeparatorChar);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
