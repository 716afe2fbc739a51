/*
 * Loads output icons, groups and profiles from XML into in-memory lists, and shows them in a
 * floating tool window whose tree is used to pick a profile. InitImage, InitGroup and InitInfo
 * fill the full catalogue, and InitGroup and InitInfo reset the displayed lists to it. InitControl
 * must run before SetProfileBoxItems, SetRecentItems, Show or ProfileBoxSize, because those use
 * the form and tree it creates. SetProfileBoxItems rebuilds the tree from the displayed lists, and
 * MarkSelected bolds the node whose profile id was passed to Show. Clicking a profile node hides
 * the box and raises SelectedItemChanged; the Customize button hides it and raises
 * CustomizeButtonClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ProFile.Controls
{
    /// <summary>
    /// The output-profile catalogue (icons, groups and profiles read from the program's folder)
    /// and the profile box that lists the displayed groups for picking a profile.
    /// </summary>
    public class ProfileManager
    {
        /// <summary>The group that holds the recently used profiles.</summary>
        public const int RecentGroupId = 1000;

        /// <summary>
        /// Images keyed by the name attribute of the icon list; a later entry with the same name
        /// replaces an earlier one.
        /// </summary>
        private readonly Dictionary<string, Image> _icons = new Dictionary<string, Image>();
        /// <summary>
        /// The full catalogue, refilled on each InitGroup or InitInfo call; lookups such as
        /// GetProfileInfo search these lists, not the displayed ones.
        /// </summary>
        private readonly List<ProfileGroup> _allGroups = new List<ProfileGroup>();
        private readonly List<ProfileInfo> _allInfos = new List<ProfileInfo>();
        /// <summary>
        /// What the box shows. The properties hand out these same list objects, so a caller can
        /// change them in place and then call SetProfileBoxItems.
        /// </summary>
        private readonly List<ProfileGroup> _groupDisplay = new List<ProfileGroup>();
        private readonly List<ProfileInfo> _infoDisplay = new List<ProfileInfo>();
        /// <summary>
        /// Profiles listed under the recent group, in the order SetRecentItems was given.
        /// </summary>
        private readonly List<ProfileInfo> _recent = new List<ProfileInfo>();
        private Form _box;
        private TreeView _tree;
        /// <summary>
        /// The profile id whose node MarkSelected bolds; stays 0 until Show sets it.
        /// </summary>
        private int _selectedTypeId;

        public event ProfileEventHandler SelectedItemChanged;
        public event EventHandler CustomizeButtonClick;

        public List<ProfileGroup> AllGroups
        {
            get { return _allGroups; }
        }

        public List<ProfileGroup> ProfileGroup_Display
        {
            get { return _groupDisplay; }
        }

        public List<ProfileInfo> ProfileInfos_Display
        {
            get { return _infoDisplay; }
        }

        public Size ProfileBoxSize
        {
            get { return _box.Size; }
        }

        /// <summary>
        /// Creates the profile box: a tree of the displayed groups and a Customize button.
        /// </summary>
        public void InitControl()
        {
            // Manual start position lets Show place the box at any screen point; TopMost keeps it
            // above the main window.
            _box = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(300, 360),
                Text = "Output format",
                TopMost = true,
            };
            // The tree has its own ImageList, which SetProfileBoxItems clears and refills with the
            // group icons under their names as keys.
            _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ImageList = new ImageList() };
            _tree.NodeMouseClick += Tree_NodeMouseClick;
            Button customize = new Button { Text = "Customize", Dock = DockStyle.Bottom, Height = 28 };
            customize.Click += (s, e) =>
            {
                // The box is hidden before the handler runs, so it is gone before anything the
                // handler opens.
                _box.Hide();
                if (CustomizeButtonClick != null)
                {
                    CustomizeButtonClick(this, EventArgs.Empty);
                }
            };
            _box.Controls.Add(_tree);
            _box.Controls.Add(customize);
            // Losing focus hides the box, so it behaves like a popup that closes on any click
            // elsewhere.
            _box.Deactivate += (s, e) => _box.Hide();
            _box.FormClosing += (s, e) =>
            {
                // Only a user close is cancelled and turned into a hide, so the same form and tree
                // are reused by the next Show; other close reasons go through.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    _box.Hide();
                }
            };
        }

        /// <summary>
        /// Reads the icon list: &lt;Icon name="..." file="..."/&gt; entries, files beside the list.
        /// </summary>
        public void InitImage(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            string dir = Path.GetDirectoryName(xmlPath);
            foreach (XmlElement icon in doc.DocumentElement.SelectNodes("Icon"))
            {
                // The file attribute is resolved against the folder that holds the list itself.
                string file = Path.Combine(dir, icon.GetAttribute("file"));
                // Entries whose file is missing are skipped without an error, so GetThumbnails
                // later returns null for them.
                if (File.Exists(file))
                {
                    // Reading the bytes first frees the file at once; the MemoryStream is left
                    // undisposed because GDI+ needs an image's stream for as long as the image
                    // lives.
                    _icons[icon.GetAttribute("name")] = Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
                }
            }
        }

        /// <summary>
        /// Reads the groups: &lt;Group id="..." title="..." icon="..."/&gt;. All are displayed at first.
        /// </summary>
        public void InitGroup(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            _allGroups.Clear();
            foreach (XmlElement group in doc.DocumentElement.SelectNodes("Group"))
            {
                // int.Parse throws when an id attribute is missing or not a number, since
                // GetAttribute then returns an empty string.
                _allGroups.Add(new ProfileGroup
                {
                    id = int.Parse(group.GetAttribute("id")),
                    title = group.GetAttribute("title"),
                    icon = group.GetAttribute("icon"),
                });
            }
            // Any earlier narrowing of the displayed groups is lost: after a reload, every group
            // is displayed again.
            _groupDisplay.Clear();
            _groupDisplay.AddRange(_allGroups);
        }

        /// <summary>
        /// Reads every profile file of the folder, in file-name order. All are displayed at first.
        /// </summary>
        public void InitInfo(string dirPath)
        {
            _allInfos.Clear();
            string[] files = Directory.GetFiles(dirPath, "*.xml");
            // An ordinal sort makes the order independent of how the file system lists the folder;
            // for example "B.xml" sorts before "a.xml".
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                // Each profile file must contain ConvertOption, Id, Name, DisplayName, ExtName,
                // IconName and Group. For a missing element SelectSingleNode returns null, the
                // next member access throws, and loading stops.
                XmlElement option = (XmlElement)root.SelectSingleNode("ConvertOption");
                ProfileInfo info = new ProfileInfo
                {
                    Id = int.Parse(root.SelectSingleNode("Id").InnerText),
                    Name = root.SelectSingleNode("Name").InnerText,
                    DisplayName = root.SelectSingleNode("DisplayName").InnerText,
                    ExtName = root.SelectSingleNode("ExtName").InnerText,
                    IconName = root.SelectSingleNode("IconName").InnerText,
                    GroupId = int.Parse(root.SelectSingleNode("Group").InnerText),
                };
                // outfile holds only the extension, with a dot added: an ExtName of "mp4" gives
                // ".mp4".
                info.Option = new StructDLL.ConvertOption
                {
                    outfile = "." + info.ExtName,
                    vcodec = option.GetAttribute("vcodec"),
                    acodec = option.GetAttribute("acodec"),
                    width = Number(option, "width"),
                    height = Number(option, "height"),
                    videoBitrate = Number(option, "videoBitrate"),
                    audioBitrate = Number(option, "audioBitrate"),
                    frameRate = Number(option, "frameRate"),
                    sampleRate = Number(option, "sampleRate"),
                    channels = Number(option, "channels"),
                };
                _allInfos.Add(info);
            }
            _infoDisplay.Clear();
            _infoDisplay.AddRange(_allInfos);
        }

        /// <summary>
        /// A missing or non-numeric attribute gives 0: "720" gives 720, and "" or "auto" gives 0.
        /// </summary>
        private static int Number(XmlElement element, string name)
        {
            int value;
            return int.TryParse(element.GetAttribute(name), out value) ? value : 0;
        }

        public Image GetThumbnails(string icon)
        {
            Image image;
            // Returns null both for a null name and for a name that InitImage did not load.
            return icon != null && _icons.TryGetValue(icon, out image) ? image : null;
        }

        public List<ProfileInfo> GetProfileInfos(int groupId)
        {
            // Returns a new list on each call, taken from the full catalogue, so hidden profiles
            // are included.
            return _allInfos.FindAll(info => info.GroupId == groupId);
        }

        public ProfileInfo GetProfileInfo(int id)
        {
            // The first profile with the id, or null when none matches.
            return _allInfos.Find(info => info.Id == id);
        }

        /// <summary>
        /// Fills the box from the displayed groups and profiles; the recent group lists the recent
        /// profiles.
        /// </summary>
        public void SetProfileBoxItems()
        {
            // BeginUpdate defers drawing until EndUpdate, so the clear and rebuild show as a
            // single repaint.
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            _tree.ImageList.Images.Clear();
            foreach (ProfileGroup group in _groupDisplay)
            {
                // Skips null entries that a caller may have put into the live display list.
                if (group == null)
                {
                    continue;
                }
                Image icon = GetThumbnails(group.icon);
                if (icon != null)
                {
                    _tree.ImageList.Images.Add(group.icon, icon);
                }
                // The node key is the group id as text, and the image keys are the group's icon
                // name. Profile nodes below it reuse the same icon.
                TreeNode groupNode = _tree.Nodes.Add(group.id + "", group.title, group.icon, group.icon);
                groupNode.Tag = group;
                // The recent group lists _recent even when those profiles are not displayed; every
                // other group lists the displayed profiles whose GroupId matches its id.
                List<ProfileInfo> infos = group.id == RecentGroupId ? _recent : _infoDisplay.FindAll(i => i.GroupId == group.id);
                foreach (ProfileInfo info in infos)
                {
                    // For a DisplayName of "MP4 Video" and an ExtName of "mp4", the text is "MP4
                    // Video (*.mp4)".
                    TreeNode node = groupNode.Nodes.Add(info.Id + "", info.DisplayName + " (*." + info.ExtName + ")", group.icon, group.icon);
                    node.Tag = info;
                }
            }
            _tree.ExpandAll();
            _tree.EndUpdate();
            // Rebuilding creates new nodes, so the bold mark for the current profile has to be
            // applied again.
            MarkSelected();
        }

        /// <summary>
        /// Sets the recent group's profiles, most recent first.
        /// </summary>
        public void SetRecentItems(int[] ids)
        {
            // Ids with no matching profile are dropped. Duplicates and the given order are kept.
            _recent.Clear();
            foreach (int id in ids)
            {
                ProfileInfo info = GetProfileInfo(id);
                if (info != null)
                {
                    _recent.Add(info);
                }
            }
            SetProfileBoxItems();
        }

        /// <summary>
        /// Opens the box at the given screen point with the current profile marked.
        /// </summary>
        public void Show(Point location, int selectedTypeId)
        {
            // The id is stored before MarkSelected runs, because MarkSelected reads it.
            _selectedTypeId = selectedTypeId;
            MarkSelected();
            _box.Location = location;
            _box.Show();
            // Activating the box gives it focus, so a later click elsewhere raises Deactivate and
            // hides it.
            _box.Activate();
        }

        private void MarkSelected()
        {
            foreach (TreeNode group in _tree.Nodes)
            {
                foreach (TreeNode node in group.Nodes)
                {
                    // Every child node carries a ProfileInfo tag set by SetProfileBoxItems, so the
                    // cast holds. A profile listed both in recent and in its own group is bolded
                    // in both places, and SelectedNode ends on the last match.
                    bool current = ((ProfileInfo)node.Tag).Id == _selectedTypeId;
                    // The other nodes are set back to null, meaning the tree's font, so only the
                    // matching profile stays bold.
                    node.NodeFont = current ? new Font(_tree.Font, FontStyle.Bold) : null;
                    if (current)
                    {
                        _tree.SelectedNode = node;
                    }
                }
            }
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Group nodes are tagged with a ProfileGroup, so the cast gives null and a click on a
            // group does nothing here.
            ProfileInfo info = e.Node.Tag as ProfileInfo;
            if (info == null)
            {
                return;
            }
            _box.Hide();
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, new ProfileEventArgs { Info = info });
            }
        }
    }
}
