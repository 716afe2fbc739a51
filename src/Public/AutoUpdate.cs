using System;
using System.Net;
using System.Xml;
using System.Xml.XPath;

namespace VideoConVerterApp.Public
{
    /// <summary>
    /// The update entry of the server's update list.
    /// </summary>
    public class UpdateInfo
    {
        public string Version { get; set; }
        public bool IsAbsolutePath { get; set; }
        public string FilesName { get; set; }
        public string MD5 { get; set; }
    }

    /// <summary>
    /// Reads the update list from the release information's UpgradeURL.
    /// </summary>
    public static class AutoUpdate
    {
        public static UpdateInfo UpInfo { get; private set; }

        /// <summary>
        /// True when the server's version is newer than this release. A network failure raises
        /// WebException, a malformed list XmlException, a list without its entries XPathException.
        /// </summary>
        public static bool CheckUpdate()
        {
            string xml;
            using (WebClient client = new WebClient())
            {
                xml = client.DownloadString(ProjectInfoManager.ReleaseInfo.UpgradeURL);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            UpInfo = new UpdateInfo
            {
                Version = Read(doc, "/UpdateList/Version"),
                IsAbsolutePath = Read(doc, "/UpdateList/IsAbsolutePath").ToLower() == "true",
                FilesName = Read(doc, "/UpdateList/FilesName"),
                MD5 = Read(doc, "/UpdateList/MD5"),
            };
            return new Version(UpInfo.Version) > new Version(ProjectInfoManager.ReleaseInfo.Version);
        }

        private static string Read(XmlDocument doc, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node == null)
            {
                throw new XPathException("The update list has no " + xpath + ".");
            }
            return node.InnerText.Trim();
        }
    }
}
