/*
 * Reads the release information from ReleaseInfo.xml into read-only string properties plus one
 * flag. Each value comes from the child of the root element with the same name.
 */
using System.Xml;

namespace ProjectInfoManger
{
    /// <summary>
    /// The release information shipped beside the program in ReleaseInfo.xml.
    /// </summary>
    public class ReleaseInfo
    {
        public string CompanyName { get; private set; }
        public string ProductName { get; private set; }
        public string Version { get; private set; }
        public string FileTypes { get; private set; }
        public string LinkID { get; private set; }
        public string ProductHelp { get; private set; }
        public string SupportURL { get; private set; }
        public string ProductPage { get; private set; }
        public string BuyNowURL { get; private set; }
        public string RegnowURL { get; private set; }
        public bool IsRegnow { get; private set; }
        public string ReleaseURL { get; private set; }
        public string UpgradeURL { get; private set; }

        /// <summary>
        /// XmlDocument.Load throws when the file is missing or is not well-formed XML, so nothing
        /// is returned in that case.
        /// </summary>
        public static ReleaseInfo Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            // A missing element gives an empty string rather than null; any other value is trimmed
            // of surrounding whitespace.
            string Read(string name)
            {
                XmlNode node = root.SelectSingleNode(name);
                return node == null ? "" : node.InnerText.Trim();
            }
            // IsRegnow is true only for the text "true" in any letter case: "True" gives true,
            // while "yes", "1" or a missing element give false.
            return new ReleaseInfo
            {
                CompanyName = Read("CompanyName"),
                ProductName = Read("ProductName"),
                Version = Read("Version"),
                FileTypes = Read("FileTypes"),
                LinkID = Read("LinkID"),
                ProductHelp = Read("ProductHelp"),
                SupportURL = Read("SupportURL"),
                ProductPage = Read("ProductPage"),
                BuyNowURL = Read("BuyNowURL"),
                RegnowURL = Read("RegnowURL"),
                IsRegnow = Read("IsRegnow").ToLower() == "true",
                ReleaseURL = Read("ReleaseURL"),
                UpgradeURL = Read("UpgradeURL"),
            };
        }
    }
}
