/*
 * Runs the main window: it keeps a list of media files, previews the selected one, and starts
 * converting the list to a chosen output profile. Files come in through the open dialog, drag and
 * drop, or the download window. A worker thread probes them in AddFiles, and each accepted file is
 * added to the list on the UI thread. Changes to the list then decide which buttons and menu items
 * are enabled. Trim, split, edit and settings open shared modal forms over the whole item list,
 * and LastConvertOptionChanged copies the selected item's output choice to the others when
 * apply-to-all is checked. Starting a conversion sets ConverterManager.IsConverting and runs the
 * converter on its own thread; its state events lock the UI and later restore it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DRM.Controls;
using DRM.FaceManager;
using ProFile.Controls;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using System.Xml;
using System.Xml.XPath;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace VideoConVerterApp
{
    /// <summary>
    /// 系统的主窗体，用于处理所有操作
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Suffix the title carries while unregistered; registration strips exactly this many
        /// characters off the end, so "A B - Unregistered" becomes "A B".
        /// </summary>
        private const string UNREGISTERED = " - Unregistered";
        /// <summary>
        /// Worker threads started by StartAddFiles that have not finished yet. AddFiles removes its
        /// own thread in its finally block and closes the progress dialog only once this list is
        /// empty.
        /// </summary>
        private List<Thread> _lstAddFiles = new List<Thread>();
        /// <summary>
        /// These dialogs are created on first use and kept. They are shown with ShowDialog, which
        /// hides a form on close rather than disposing it, so each later opening reuses the same
        /// instance.
        /// </summary>
        private FrmProcess _frmProcess;
        private TrimForm _trimForm;
        private AdjustmentForm _editform;
        private SplitForm _splitForm;
        private FrmVideoDownload _frmDownload;
        private MediaDataSet metaForm;
        /// <summary>
        /// Item that was selected when a conversion began; the selection is cleared for the run and
        /// restored from this field when it ends.
        /// </summary>
        private PlayListItem pliConvert;
        /// <summary>
        /// 实例化对象.
        /// </summary>
        public MainForm()
        {
            // Raises the priority of the thread that constructs the form.
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            InitializeComponent();
            // This switch is static on Control, so the check is off for every control. That lets
            // the AddFiles worker and the profile-loading thread in MainForm_Load touch controls
            // directly without raising the cross-thread InvalidOperationException.
            CheckForIllegalCrossThreadCalls = false;
            MainImage.ImeMode = ImeMode.NoControl;
            // The profile manager is stored in a static on ConverterManager before Load runs,
            // because Load's worker thread, the profile handlers and LastConvertOptionChanged all
            // reach it only through that static.
            ConverterManager.ConvertProFile = new ProfileManager();
            ConverterManager.ConvertProFile.InitControl();
        }

        /// <summary>
        /// 窗体消息重载.
        /// </summary>
        /// <param name="m">消息.</param>
        protected override void DefWndProc(ref Message m)
        {
            // MSG_RENDER_END is a custom message value. On arrival the player state is set to
            // Finished, the state that VideoPlayer_PlayStateChanged handles by stopping and
            // replaying.
            const int MSG_RENDER_END = 0x07EA;
            const int WM_SIZE = 0x05;
            switch (m.Msg)
            {
                case WM_SIZE:
                    IntPtr sizeType = m.WParam;
                    int sizeTypeInt = sizeType.ToInt32();
                    // A WM_SIZE size type of 0 means the window was restored, for example from
                    // minimized. The form is made transparent again and StartTimer is re-enabled,
                    // so it fades in the same way it does at startup.
                    if (sizeTypeInt == 0)
                    {
                        this.Opacity = 0;
                        StartTimer.Enabled = true;
                    }
                    break;

                case MSG_RENDER_END:
                    VideoPlay.VideoPlayer.PlayState = VideoPlay.PlayerState.Finished;
                    break;
                default:
                    break;
            }
            // Every message, handled above or not, still goes on to the base default processing.
            base.DefWndProc(ref m);
        }
        /// <summary>
        /// 窗体加载事件.
        /// </summary>
        /// <param name="sender">事件源.</param>
        /// <param name="e">事件参数.</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The window text combines the company and product names from the release info. The
            // visible title label is filled separately in MainForm_Shown.
            this.Text = ProjectInfoManager.ReleaseInfo.CompanyName + " " + ProjectInfoManager.ReleaseInfo.ProductName;

            // Blocks the UI thread, polling every 50 ms, until the settings have been loaded
            // elsewhere; everything below reads SysSetInfo and must not run before that.
            while (!ProjectInfoManager.SysSetInfo.LoadSucess)
            {
                System.Threading.Thread.Sleep(50);
            }

            // If the skin cannot be loaded, the user is told to reinstall and Close is requested.
            if (!FormStyleFunc.LoadSkinInfo(this))
            {
                MessageBox.Show("Configuration file might be missing, please re-download the lateset installer file.",
                    "Information");
                this.Close();
            }
            // The controls below are reparented onto MainImage so that their transparent
            // backgrounds show the image in that picture box rather than the form's own
            // background.
            FormStyleFunc.SetRgn(MainImage);
            btn_download.Parent = MainImage;
            ExitBtn.Parent = MainImage;
            MinBtn.Parent = MainImage;
            HelpBtn.Parent = MainImage;
            Purchase_Btn.Parent = MainImage;
            Regist_Btn.Parent = MainImage;
            AddFileBtn.Parent = MainImage;
            TrimBtn.Parent = MainImage;
            EditBtn.Parent = MainImage;
            btn_3dEdit.Parent = MainImage;
            OptionBtn.Parent = MainImage;
            PlayBtn.Parent = MainImage;
            StopBtn.Parent = MainImage;
            CaptureBtn.Parent = MainImage;
            OpenPicBtn.Parent = MainImage;
            SelPahtBtn.Parent = MainImage;
            OpenOutPathBtn.Parent = MainImage;
            StartConverterBtn.Parent = MainImage;
            play_Bar.Parent = MainImage;
            OutPathLab.Parent = MainImage;
            playListView.Parent = MainImage;
            OutPahtTextLab.Parent = MainImage;
            SplitBtn.Parent = MainImage;
            btn_download.Parent = MainImage;
            PlayingFileNameLab.Parent = MainImage;
            PlayingFileNameLab.Text = "";
            ConverterToLab.Parent = MainImage;
            TitleLab.Parent = MainImage;
            PlayerTimeLab.Parent = MainImage;
            TutorialImg.Parent = MainImage;
            applyToAllCheck.Parent = MainImage;
            ConverterTypeBtn.Parent = MainImage;
            // The merge checkbox stays inside its own panel, and the panel is what goes onto
            // MainImage; BringToFront keeps the panel above its sibling controls there.
            mergeFilesCheck.Parent = this.mergeFilesCheckPanel;
            mergeFilesCheckPanel.Parent = MainImage;
            mergeFilesCheckPanel.BringToFront();

            // No item is selected yet, so play starts disabled; playListView_SelectedItemChanged
            // enables it once something is selected.
            this.PlayBtn.Enabled = false;
            // When the saved value differs, setting Checked raises the designer-wired
            // CheckedChanged handlers. They write the same value back to settings and
            // ConverterManager, and with no selected item LastConvertOptionChanged does nothing.
            applyToAllCheck.Checked = ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsApplyToAll;
            mergeFilesCheck.Checked = ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsMergeFiles;

            // The preview panel also moves onto MainImage and is raised above the other children
            // so video is drawn on top.
            MainPlayPanel.Parent = MainImage;
            MainPlayPanel.BringToFront();

            // The title is centred now and recentred whenever its text, font, size or its parent's
            // size changes. A change of parent subscribes the new parent's SizeChanged in
            // TitleLab_ParentChanged.
            FormStyleFunc.SetLabelCenterInControl(TitleLab, this);
            TitleLab.TextChanged += new EventHandler(TitleLab_TextChanged);
            TitleLab.ParentChanged += new EventHandler(TitleLab_ParentChanged);
            TitleLab.Parent.SizeChanged += new EventHandler(TitleLab_TextChanged);
            TitleLab.FontChanged += new EventHandler(TitleLab_TextChanged);
            TitleLab.SizeChanged += new EventHandler(TitleLab_TextChanged);
            // The tutorial picture shares the list's drag handlers, so files can be dropped on it
            // while the list is hidden because it is empty.
            this.TutorialImg.AllowDrop = true;

            // Selection, media-info, add/remove and metadata-button events of the list drive the
            // enabled state and preview handling below.
            playListView.SelectedItemChanged += new EventHandler(playListView_SelectedItemChanged);
            playListView.MediaInfoChanged += new EventHandler(playListView_MediaInfoChanged);
            playListView.ControlAdded += new ControlEventHandler(playListView_ControlChanged);
            playListView.ControlRemoved += new ControlEventHandler(playListView_ControlChanged);
            playListView.MetaInfoClicks += new PlayListView.metaInfoClicks(playListView_MetaInfoClicks);
            // The label shows the saved output path; OutPahtTextLab_TextChanged may shorten the
            // displayed text.
            OutPahtTextLab.Text = ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath;

            // Two handlers on the static ConverterManager event: the first locks and restores the
            // main UI, the second keeps the download form's CanImport in step.
            ConverterManager.ConvertStateChanged += ConverterManager_ConvertStateChanged;
            ConverterManager.ConvertStateChanged += ConverterManager_ConvertStateChanged2;
            // Profile data is read from XML and profile files under the startup folder on a worker
            // thread, so the window stays responsive. Filling the profile box is posted back with
            // BeginInvoke because it touches controls.
            Thread th = new Thread(() =>
                {
                    try
                    {
                        // The handlers are attached before the data loads, so selection and
                        // customize events from the profile box reach this form once it is filled.
                        ConverterManager.ConvertProFile.SelectedItemChanged
                            += new ProfileEventHandler(ConvertProFile_SelectedItemChanged);
                        ConverterManager.ConvertProFile.CustomizeButtonClick
                            += new EventHandler(ConvertProFile_CustomizeButtonClick);
                        ConverterManager.ConvertProFile.InitImage(Application.StartupPath + @"\skins\ProfileIcons.xml");
                        ConverterManager.ConvertProFile.InitGroup(Application.StartupPath + "\\Group.xml");
                        ConverterManager.ConvertProFile.InitInfo(Application.StartupPath + "\\profile");
                        // BeginInvoke queues the fill asynchronously on the UI thread, and the
                        // worker ends right after queuing it.
                        BeginInvoke(new Action(() =>
                            {
                                ConverterManager.ConvertProFile.SetProfileBoxItems();
                                // The recent-profiles row is filled only when the saved list
                                // exists and has entries.
                                if (ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList != null &&
                                    ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Count > 0)
                                {
                                    ConverterManager.ConvertProFile
                                        .SetRecentItems(ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.ToArray
                                            ());
                                }
                            }));
                    }
                    catch (Exception ex)
                    {
                        // An exception during loading is reported from the worker thread itself.
                        // If it happens before BeginInvoke, the profile box is never filled.
                        MessageBox.Show(
                            "Configuration file might be missing, please re-download the lateset installer file, error:\n" +
                            ex.Message,
                            "Information");
                    }
                });
            th.Start();
            // Clears the designer's placeholder file name and sets the accepted types. IsContains
            // later searches this same Filter string when it checks dropped files.
            OpenVideoDialog.FileName = "";
            OpenVideoDialog.Filter = ProjectInfoManager.ReleaseInfo.FileTypes;
            // The list stays hidden until playListView_ControlChanged finds items in it.
            playListView.Visible = false;
            // The 3D menu entry is shown or hidden to match the 3D button's visibility as it
            // stands at this point.
            EditMenuItem_3d.Visible = btn_3dEdit.Visible;
            // The window starts in the empty list's state: the count, selection and preview rules run once.
            playListView_ControlChanged(playListView, null);
            // With nothing selected, this disables play, profile, option and properties controls
            // and stops the player.
            playListView_SelectedItemChanged(playListView, EventArgs.Empty);
            // Runs the state handler once against the player's current state. In the Default state
            // it resets the time label to zeros, clears the file-name label and disables stop and
            // capture.
            VideoPlayer_PlayStateChanged(VideoPlay.VideoPlayer, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a tree of profile groups and their profiles in a fresh Customize dialog and marks
        /// the profiles currently displayed. On OK it rebuilds both display lists from the tree and
        /// refreshes the profile box.
        /// </summary>
        private void ConvertProFile_CustomizeButtonClick(object sender, EventArgs e)
        {
            Customize customForm = new Customize();
            ProfileGroup specialGroup = null;
            customForm.treeView1.Nodes.Clear();
            customForm.imageList1.Images.Clear();
            int basicCount = 0;
            // Group id 1000 never appears in the tree; it is kept aside and always put first in
            // the display groups on OK.
            foreach (ProfileGroup group in ConverterManager.ConvertProFile.AllGroups)
            {
                if (group.id == 1000)
                {
                    specialGroup = group;
                    continue;
                }
                // The image-list entry and the group node's image index advance together through
                // basicCount, so the nth group node gets the nth image added.
                Image image = ConverterManager.ConvertProFile.GetThumbnails(group.icon);
                customForm.imageList1.Images.Add(group.id + "", image);
                TreeNode treeNode = customForm.treeView1.Nodes.Add(group.id + "", group.title, basicCount);
                treeNode.Tag = group;
                treeNode.SelectedImageIndex = basicCount;
                treeNode.StateImageIndex = 0;
                basicCount++;
                foreach (ProfileInfo info in ConverterManager.ConvertProFile.GetProfileInfos(group.id))
                {
                    TreeNode node = treeNode.Nodes.Add("", info.Name, -2);
                    node.Tag = info;
                    node.ImageKey = "无";
                    node.SelectedImageKey = "无";
                    node.StateImageIndex = 0;
                    // State image 1 marks a displayed profile and 0 a hidden one. The group node's
                    // state image is overwritten by each child in turn, and CheckNodes runs for
                    // every child either way.
                    if (ConverterManager.ConvertProFile.ProfileInfos_Display.Contains(info))
                    {
                        node.Checked = true;
                        node.StateImageIndex = 1;
                        treeNode.StateImageIndex = 1;
                        customForm.CheckNodes(node);
                    }
                    else
                    {
                        node.Checked = false;
                        node.StateImageIndex = 0;
                        treeNode.StateImageIndex = 0;
                        customForm.CheckNodes(node);
                    }
                }
            }
            // If the dialog is cancelled, the display lists are left as they were.
            customForm.ShowDialog();
            if (customForm.DialogResult == DialogResult.OK)
            {
                // Both display lists are rebuilt from scratch, and the special group goes in first
                // so it leads the box.
                ConverterManager.ConvertProFile.ProfileInfos_Display.Clear();
                ConverterManager.ConvertProFile.ProfileGroup_Display.Clear();
                ConverterManager.ConvertProFile.ProfileGroup_Display.Add(specialGroup);
                foreach (TreeNode node in customForm.treeView1.Nodes)
                {
                    // A group is added when its node is checked or its state image index is 2.
                    if (node.Checked || node.StateImageIndex == 2)
                    {
                        ConverterManager.ConvertProFile.ProfileGroup_Display.Add((ProfileGroup)node.Tag);
                    }
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        ProfileInfo info = (ProfileInfo)subNode.Tag;
                        // A profile stays displayed when it is checked, when any list item
                        // converts to it (HasSelectedNode), or when it is in the recent list. So
                        // profiles that are in use cannot disappear from the box. Its group is
                        // then added if it is not already present.
                        if (subNode.Checked || HasSelectedNode(info.Id) ||
                            ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Contains(info.Id))
                        {
                            ConverterManager.ConvertProFile.ProfileInfos_Display.Add(info);
                            if (!ConverterManager.ConvertProFile.ProfileGroup_Display.Contains((ProfileGroup)node.Tag))
                            {
                                ConverterManager.ConvertProFile.ProfileGroup_Display.Add((ProfileGroup)node.Tag);
                            }
                        }
                    }
                }
                // The box and the recent row are refreshed from the new lists.
                ConverterManager.ConvertProFile.SetProfileBoxItems();
                ConverterManager.ConvertProFile.SetRecentItems(ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.ToArray());
            }
            // The image list is disposed explicitly along with the dialog, since the dialog was
            // shown modally and is not disposed by closing.
            customForm.imageList1.Dispose();
            customForm.Dispose();
        }

        /// <summary>
        /// Returns true when any entry in ItemsList, trim sub-items included, has converter type p;
        /// an empty list gives false.
        /// </summary>
        private bool HasSelectedNode(int p)
        {
            foreach (PlayListItem item in playListView.ItemsList)
            {
                if (item.ConverterTypeId == p)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 目标类型改变.
        /// </summary>
        /// <param name="sender">事件源.</param>
        /// <param name="e">事件参数.</param>
        private void ConvertProFile_SelectedItemChanged(object sender, ProFile.Controls.ProfileEventArgs e)
        {
            // Ignored when no profile is given or when the selected item already uses it, so
            // reselecting the current profile leaves the recent list untouched.
            if (e.Info == null)
            {
                return;
            }
            PlayListItem selItem = playListView.SelectedItem;
            if (e.Info.Id == selItem.ConverterTypeId)
            {
                return;
            }
            else
            {
                selItem.ConverterTypeId = e.Info.Id;
            }
            // The chosen profile becomes the default for files added later, because AddFiles
            // passes VideTypeId to AddItem. The following LastConvertOptionChanged call copies it
            // to other items when apply-to-all is on.
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.VideTypeId = e.Info.Id;
            ((this.TopLevelControl as MainForm)).LastConvertOptionChanged();
            // The recent list is created on first use.
            if (ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList == null)
            {
                ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList = new List<int>();
            }
            // Keeps a most-recently-used order. An existing id is moved to the front; a new id
            // first trims the list to its first six entries, so the list holds at most seven. For
            // [1..7] and new id 9, index 6 is removed and 9 is inserted in front, giving
            // [9,1,2,3,4,5,6].
            if (ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Contains(e.Info.Id))
            {
                ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Remove(e.Info.Id);
            }
            else
            {
                for (int i = ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Count - 1; i >= 6; i--)
                {
                    ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.RemoveAt(i);
                }
            }
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.Insert(0, e.Info.Id);
            // The profile box's recent row is redrawn from the updated list.
            ConverterManager.ConvertProFile.SetRecentItems(ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList.ToArray());
        }

        /// <summary>
        /// 当窗体结束时.
        /// </summary>
        /// <param name="sender">事件源.</param>
        /// <param name="e">事件参数.</param>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The download form is kept between openings and is not disposed when its modal dialog
            // closes, so it is disposed here when the main form goes away.
            if (_frmDownload != null && !_frmDownload.IsDisposed && !_frmDownload.Disposing)
            {
                _frmDownload.Dispose();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any answer other than Yes cancels closing, including a Close triggered by the Exit
            // button.
            if (ShowMessage.MsgBox.Show("Information", "Do you want to quit the program?", ShowMessage.PicType.error,
                   MessageBoxButtons.YesNo, false) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MinBtn_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void MenuBtn_Click(object sender, EventArgs e)
        {
            // Pops the help menu at the cursor, converted into coordinates relative to the clicked
            // button.
            this.contextMenuStrip1.Show(sender as XuImageButton,
                (sender as XuImageButton).PointToClient(Cursor.Position).X,
                (sender as XuImageButton).PointToClient(Cursor.Position).Y);
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // When a LinkID is configured, it is appended to the help address as a "#from="
            // fragment; the page is opened by passing it to Internet Explorer's executable.
            if (ProjectInfoManager.ReleaseInfo.LinkID != "")
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.ProductHelp + "#from=" + ProjectInfoManager.ReleaseInfo.LinkID);
            }
            else
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.ProductHelp);
            }
        }

        private void supportToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The support address is opened the same way, with the same optional "#from="
            // fragment.
            if (ProjectInfoManager.ReleaseInfo.LinkID != "")
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.SupportURL + "#from=" + ProjectInfoManager.ReleaseInfo.LinkID);
            }
            else
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.SupportURL);
            }
        }

        private void homepageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The product page is opened the same way, with the same optional "#from=" fragment.
            if (ProjectInfoManager.ReleaseInfo.LinkID != "")
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.ProductPage + "#from=" + ProjectInfoManager.ReleaseInfo.LinkID);
            }
            else
            {
                System.Diagnostics.Process.Start("Iexplore.exe",
                    ProjectInfoManager.ReleaseInfo.ProductPage);
            }
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.ShowDialog();
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            // The purchase address comes from BuyInfo, which is given the IsRegnow release flag.
            System.Diagnostics.Process.Start("iexplore.exe",
                ProjectInfoManager.BuyInfo.getBuyNowUrl(ProjectInfoManager.ReleaseInfo.IsRegnow));
        }

        private void registToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The UI switches to registered only when the dialog returns OK and the setting then
            // reads IsRegist == 0, the same value MainForm_Shown treats as registered.
            Regist frm = new Regist();
            DialogResult retValue = frm.ShowDialog();
            if (retValue == DialogResult.OK && ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsRegist == 0)
            {
                registToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;

                Regist_Btn.Visible = false;
                Purchase_Btn.Visible = false;
                // Strips the suffix by its length. It relies on the title ending with
                // UNREGISTERED, as MainForm_Shown sets it for an unregistered start.
                TitleLab.Text = TitleLab.Text.Substring(0, TitleLab.Text.Length - UNREGISTERED.Length);
            }
        }

        private void MainImag_MouseDown(object sender, MouseEventArgs e)
        {
            // Acts only on the left button. Capture is released first, so the pressed control no
            // longer holds the mouse when the message is sent to the form's own handle.
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, 274, 61458, 0);
            }
        }

        private void SelPahtBtn_Click(object sender, EventArgs e)
        {
            // The dialog opens at the label's current text when there is any; empty text leaves
            // the dialog's default folder.
            if (this.OutPahtTextLab.Text != "")
            {
                SelectPathDialog.SelectedPath = this.OutPahtTextLab.Text;
            }
            DialogResult result = SelectPathDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The label gets the display form of the path, which its TextChanged handler may
                // shorten further. The settings keep the full selected path, which
                // OpenPathBtn_Click opens.
                this.OutPahtTextLab.Text = VideoPlay.TrimString(SelectPathDialog.SelectedPath, Encoding.Unicode.GetByteCount(SelectPathDialog.SelectedPath));
                ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath = SelectPathDialog.SelectedPath;
            }
        }

        private void OpenPathBtn_Click(object sender, EventArgs e)
        {
            // With no output path configured, nothing is opened.
            if (String.IsNullOrEmpty(ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath))
            {
                return;
            }
            System.Diagnostics.Process.Start("explorer.exe", ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath);
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            // Each tick adds 0.5 to Opacity, so from the designer's 0 the form is fully shown
            // after two ticks and the timer turns itself off; DefWndProc re-enables it when the
            // window is restored.
            this.Opacity += 0.5;
            if (this.Opacity >= 1)
            {
                ((System.Windows.Forms.Timer)sender).Enabled = false;
            }
        }

        /// <summary>
        /// 创建参数重载.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The borderless window gets the clip-children, minimize, maximize and system-menu
                // styles added to its base styles. Its class style is replaced outright by
                // double-click notification alone.
                var p = base.CreateParams;
                const int WS_CLIPCHILDREN = 0x02000000;
                const int WS_MINIMIZEBOX = 0x00020000;
                const int WS_MAXIMIZEBOX = 0x00010000;
                const int WS_SYSMENU = 0x00080000;
                const int CS_DBLCLKS = 0x8;

                p.Style |= WS_CLIPCHILDREN | WS_MINIMIZEBOX | WS_MAXIMIZEBOX | WS_SYSMENU;
                p.ClassStyle = CS_DBLCLKS;
                return p;
            }
        }


        private void TitleLab_ParentChanged(object sender, EventArgs e)
        {
            // Subscribes the new parent's SizeChanged so the title keeps recentring after a move;
            // earlier parents keep their subscription.
            TitleLab.Parent.SizeChanged += new EventHandler(TitleLab_TextChanged);
            FormStyleFunc.SetLabelCenterInControl(TitleLab, this);
        }

        /// <summary>
        /// Text, font, size and parent-size changes all funnel into this single recentring call.
        /// </summary>
        private void TitleLab_TextChanged(object sender, EventArgs e)
        {
            FormStyleFunc.SetLabelCenterInControl(TitleLab, this);
        }

        /// <summary>
        /// Runs on a StartAddFiles worker thread. Each file is probed natively; accepted files are
        /// added to the list on the UI thread, and rejected ones are logged and reported one
        /// message at a time.
        /// </summary>
        private void AddFiles(string[] files)
        {
            try
            {
                foreach (string fileName in files)
                {
                    // Each file gets a new temporary .bmp path under TempFileDir, named from the
                    // current time down to fractions of a second. The native probe is given this
                    // path and AddItem receives it too.
                    string tempfolder = ProjectInfoManager.SysSetInfo.SysUserSetInfo.TempFileDir + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".bmp";
                    IntPtr ptr = IntPtr.Zero;
                    string NewFileName = VideoPlay.TrimString(fileName, Encoding.Unicode.GetByteCount(fileName));
                    // The native call takes UTF-16 strings in unmanaged memory, and both buffers
                    // are freed right after it, whatever it returns.
                    IntPtr HNativeFileName = Marshal.StringToHGlobalUni(NewFileName);
                    IntPtr tempHNativeFolder = Marshal.StringToHGlobalUni(tempfolder);
                    int hresult = -1;
                    // The last argument is 1 for files IsVideo rejects and 0 for files it accepts.
                    if (!VideoPlay.IsVideo(NewFileName))
                    {
                        hresult = FuncDLL.GetMediaInfo(HNativeFileName, tempHNativeFolder, out ptr, 1);
                    }
                    else
                    {
                        hresult = FuncDLL.GetMediaInfo(HNativeFileName, tempHNativeFolder, out ptr, 0);
                    }
                    Marshal.FreeHGlobal(HNativeFileName);
                    Marshal.FreeHGlobal(tempHNativeFolder);
                    // A file is accepted only when the call returns 0, yields a non-null result
                    // pointer, and the copied MediaInfo passes CheckMediaInfo.
                    if (hresult == 0 && ptr != IntPtr.Zero)
                    {
                        StructDLL.MediaInfo pMediaInfo
                            = (StructDLL.MediaInfo)
                              Marshal.PtrToStructure(ptr, typeof(StructDLL.MediaInfo));
                        if (CheckMediaInfo(pMediaInfo))
                        {
                            Action action = null;
                            if (action == null)
                            {
                                action = new Action(() =>
                                {
                                    TutorialImg.Visible = false;
                                    playListView.AddItem(ProjectInfoManager.SysSetInfo.SysUserSetInfo.VideTypeId,
                                        NewFileName, pMediaInfo, tempfolder);
                                });
                            }
                            // Invoke is synchronous, so each item is on the list before the next
                            // file is probed; when already on the UI thread the action is simply
                            // called.
                            if (InvokeRequired)
                            {
                                Invoke(action);
                            }
                            else
                            {
                                action();
                            }
                            // Accepted files skip the error path below.
                            continue;
                        }
                    }
                    // Probe failures and files rejected by CheckMediaInfo both end up here.
                    DRM.MessagePro.LogManager.WriteLineError("Filed to add file, file name:" + fileName);

                    Action errorAction = null;
                    if (errorAction == null)
                    {
                        errorAction = delegate()
                        {
                            ShowMessage.MsgBox.Show("Information", "File add fail:\r\n" + fileName, ShowMessage.PicType.error,
                             MessageBoxButtons.OK, false);
                        };
                    }
                    // The same marshalling is used for the error box, which holds this worker
                    // until the user dismisses it.
                    if (InvokeRequired)
                    {
                        Invoke(errorAction);
                    }
                    else
                    {
                        errorAction();
                    }
                }
            }
            finally
            {
                // Runs even when a file throws. The thread removes itself from _lstAddFiles, and
                // the last worker to finish closes the progress dialog, which ends the ShowDialog
                // call in StartAddFiles.
                if (_lstAddFiles.Contains(Thread.CurrentThread))
                {
                    _lstAddFiles.Remove(Thread.CurrentThread);
                }

                if (_frmProcess != null && _frmProcess.Visible && _lstAddFiles.Count <= 0)
                {
                    _frmProcess.Close();
                }
            }
        }

        #region Add File
        /// <summary>
        /// True while a worker is inside AddFiles. The add button and the drag and drop handlers
        /// ignore input while it is set, and queued workers wait on it.
        /// </summary>
        private bool isAdding = false;
        private List<string> erroyFiles = new List<string>();
        private void AddFileBtn_Click(object sender, EventArgs e)
        {
            // A click during an add is ignored instead of queuing another batch.
            if (isAdding)
            {
                return;
            }
            DialogResult dr = OpenVideoDialog.ShowDialog();
            // Repaints the area the file dialog covered before the add starts.
            this.Update();
            if (dr == DialogResult.OK)
            {
                StartAddFiles(OpenVideoDialog.FileNames);
            }
        }

        /// <summary>
        /// Import callback handed to the download form; files that arrive while a conversion runs
        /// are dropped.
        /// </summary>
        private void StartAddFilesForOther(string[] files)
        {
            if (ConverterManager.IsConverting)
            {
                return;
            }
            DRM.MessagePro.LogManager.WriteLineDebug("Add files for other, the length:" + files.Length);
            if (files != null && files.Length > 0)
            {
                StartAddFiles(files);
            }
        }

        /// <summary>
        /// Starts a worker that waits for any running add to finish and then runs AddFiles, while
        /// the caller blocks in the modal progress dialog. That dialog runs its own message loop,
        /// so the worker's Invoke calls still reach the UI thread.
        /// </summary>
        private void StartAddFiles(string[] files, bool displayProcess = true)
        {
            Thread th;
            try
            {
                // The worker polls isAdding every 100 ms, holds the flag for its whole AddFiles
                // call and clears it afterwards.
                th = new Thread(() =>
                {
                    while (isAdding)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    isAdding = true;
                    AddFiles(files);
                    isAdding = false;
                });
                // The thread is registered before Start, so AddFiles's finally block finds and
                // removes it.
                _lstAddFiles.Add(th);
                th.Start();
                if (displayProcess)
                {
                    if (_frmProcess == null)
                    {
                        // The progress form is created once and shown again for later batches.
                        _frmProcess = new FrmProcess();
                    }
                    _frmProcess.ShowDialog();
                }
                // After the progress dialog closes, the list scrolls to whatever is selected now.
                playListView.ShowSelectedItem(playListView.SelectedItem);
            }
            catch (Exception ex)
            {
                // Any failure to start the worker or show the dialog is shown as the raw exception
                // text.
                MessageBox.Show(ex.ToString());
            }
        }

        private void playListView_DragEnter(object sender, DragEventArgs e)
        {
            if (isAdding)
            {
                return;
            }
            // The effect stays at its default of none unless adding is possible (the add button is
            // disabled during conversion) and at least one dropped path has a supported extension.
            string[] files = ((string[])e.Data.GetData(DataFormats.FileDrop));
            if (this.AddFileBtn.Enabled && files != null && files.Length > 0 && IsContains(files))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void playListView_DragDrop(object sender, DragEventArgs e)
        {
            if (isAdding)
            {
                return;
            }
            // Only supported files are passed on, so a mixed drop adds its supported files and
            // silently leaves out the rest.
            string[] files = ((string[])e.Data.GetData(DataFormats.FileDrop));
            if (this.AddFileBtn.Enabled && files != null && files.Length > 0)
            {
                List<string> lst = new List<string>();
                foreach (string item in files)
                {
                    if (this.IsContains(item))
                    {
                        lst.Add(item);
                    }
                }
                if (lst.Count > 0)
                {
                    e.Effect = DragDropEffects.All;
                    StartAddFiles(lst.ToArray());
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one name is supported; an empty array gives false.
        /// </summary>
        private bool IsContains(string[] fileNames)
        {
            bool isOk = false;
            foreach (var item in fileNames)
            {
                isOk = IsContains(item);
                if (isOk)
                {
                    break;
                }
            }
            return isOk;
        }

        private bool IsContains(string item)
        {
            bool isOk = false;
            // Path.GetExtension includes the dot, so the length test rejects empty and one-letter
            // extensions. "a.mp4" gives ".mp4" (4 characters), which is then searched for in the
            // Filter; "a.x" gives ".x" (2) and fails.
            string ext = Path.GetExtension(item);
            //支持的格式
            isOk = (ext.Length > 2) && OpenVideoDialog.Filter.Contains(ext.ToLower());
            return isOk;
        }
        private bool CheckMediaInfo(StructDLL.MediaInfo info)
        {
            bool bOK = false;
            // Needs a duration of at least 500000 in the probe's units, plus either a video stream
            // or a usable default audio stream. The default audio index must lie inside
            // m_AudioStreamInfo and point at an entry whose m_bAudioStream is non-zero; with two
            // streams, an index of 2 or -1 rejects an audio-only file.
            if (info.m_Duration >= 500000 &&
                (info.m_bVideoStream != 0 || (info.m_defaultAudioStream >= 0 &&
                info.m_defaultAudioStream < info.m_AudioStreamInfo.Length && info.m_AudioStreamInfo[info.m_defaultAudioStream].m_bAudioStream != 0)))
            {
                bOK = true;
            }
            return bOK;
        }
        #endregion
        #region 对源列表的操作
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes only the selected entry, and nothing when none is selected.
            if (playListView.SelectedItem != null)
            {
                this.playListView.DeleteItem(this.playListView.SelectedItem);
            }
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears the whole list only when it has entries.
            if (this.playListView.ItemsList.Count > 0)
            {
                this.playListView.ClearItems();
            }
        }

        /// <summary>
        /// Re-derives every count-dependent control from ItemsList. It is also called directly,
        /// with a null event, at the end of load and after a conversion ends.
        /// </summary>
        private void playListView_ControlChanged(object sender, ControlEventArgs e)
        {
            if (this.playListView.ItemsList.Count > 0)
            {
                // Merging is allowed for three or more entries, or for exactly two when neither is
                // a trim sub-item. [A, A1], where A1 belongs to A, counts as one source, so merge
                // is unchecked and disabled.
                bool bContinue = false;
                foreach (var item in playListView.ItemsList)
                {
                    if (item.GroupParentItem != null)
                    {
                        bContinue = true;
                        break;
                    }
                }
                if ((playListView.ItemsList.Count == 2 && !bContinue) ||
                    playListView.ItemsList.Count > 2)
                {
                    mergeFilesCheck.Enabled = true;
                }
                else
                {
                    this.mergeFilesCheck.Checked = false;
                    mergeFilesCheck.Enabled = false;
                }
                this.TutorialImg.Visible = false;
                this.playListView.Visible = true;
                this.mergeFilesCheckPanel.Visible = true;
                StartConverterBtn.Enabled = true;
                TrimBtn.Enabled = ClipMenuItem.Enabled = trimToolStripMenuItem.Enabled = true;
                SplitBtn.Enabled = SplitMenuItem.Enabled = splitToolStripMenuItem.Enabled = true;
                editToolStripMenuItem1.Enabled = EditMenuItem.Enabled = EditBtn.Enabled = true;
                this.deleteAllToolStripMenuItem.Enabled = true;
                this.deleteToolStripMenuItem.Enabled = true;
                applyToAllCheck.Enabled = true;
                // 3D editing needs at least one entry whose video is enabled (VideoDisable == 0).
                bool bEnable = false;
                foreach (var item in playListView.ItemsList)
                {
                    if (item.ItemConfigInfo.MediaItemInfo.VideoDisable == 0)
                    {
                        bEnable = true;
                        break;
                    }
                }
                EditMenuItem_3d.Enabled = btn_3dEdit.Enabled = bEnable;
                // Forces an immediate repaint when the first item arrives.
                if (this.playListView.ItemsList.Count == 1)
                {
                    this.Update();
                }
            }
            else
            {
                // Empty list: the tutorial image replaces the list, and every action that needs an
                // item is disabled.
                TutorialImg.Visible = true;
                this.deleteAllToolStripMenuItem.Enabled = false;
                this.deleteToolStripMenuItem.Enabled = false;
                this.playListView.Visible = false;
                this.mergeFilesCheckPanel.Visible = false;
                StartConverterBtn.Enabled = false;
                TrimBtn.Enabled = ClipMenuItem.Enabled = trimToolStripMenuItem.Enabled = false;
                SplitBtn.Enabled = SplitMenuItem.Enabled = splitToolStripMenuItem.Enabled = false;
                EditMenuItem_3d.Enabled = btn_3dEdit.Enabled = false;
                editToolStripMenuItem1.Enabled = EditMenuItem.Enabled = EditBtn.Enabled = false;
            }
        }

        private void playListView_MetaInfoClicks(object sender, EventArgs e)
        {
            // Preview stops before the modal metadata dialog. The clicked item is selected first,
            // and then the dialog is shown over the whole list.
            StopBtn_Click(null, null);
            PlayListItem item = sender as PlayListItem;
            if (item != null)
            {
                this.playListView.SelectedItem = item;
                if (metaForm == null)
                    metaForm = new MediaDataSet();
                metaForm.ShowDialog(playListView.ItemsList, false);
            }
        }

        private void playListView_SelectedItemChanged(object sender, EventArgs e)
        {
            PlayListItem item = this.playListView.SelectedItem;
            if (item != null)
            {
                // Runs first, so apply-to-all propagation and the profile button caption follow
                // the new selection.
                LastConvertOptionChanged();
                this.PlayBtn.Enabled = true;
                ConverterTypeBtn.Enabled = true;
                this.prepertiesToolStripMenuItem.Enabled = true;
                OptionBtn.Enabled = true;
                // 3D is enabled according to the selected item's own video flag.
                EditMenuItem_3d.Enabled = btn_3dEdit.Enabled = item.ItemConfigInfo.MediaItemInfo.VideoDisable == 0;
            }
            else
            {
                this.PlayBtn.Enabled = false;
                this.prepertiesToolStripMenuItem.Enabled = false;
                ConverterTypeBtn.Enabled = false;
                OptionBtn.Enabled = false;
            }
            // Preview is stopped on every selection change, including a change to no selection.
            VideoPlay.VideoPlayer.StopPlay();
        }

        private void playListView_MediaInfoChanged(object sender, EventArgs e)
        {
            // Only changes to the selected item matter, and only while the player is loaded. The
            // position is saved, the item is restarted with its new media info, and playback is
            // moved back to the saved position.
            if (sender == this.playListView.SelectedItem)
            {
                if (VideoPlay.VideoPlayer.PlayState != VideoPlay.PlayerState.Default)
                {
                    long timeBase = VideoPlay.VideoPlayer.GetCurrentTime();
                    VideoPlay.VideoPlayer.StopPlay();
                    StartPlay();
                    VideoPlay.VideoPlayer.SetPlayTime(timeBase);
                }
            }
        }
        #endregion
        #region 播放
        private void PlayBtn_Click(object sender, EventArgs e)
        {
            // BtnState true is the play action: it resumes a paused preview and otherwise starts
            // the selected item. False pauses.
            if (PlayBtn.BtnState)
            {
                if (VideoPlay.VideoPlayer.PlayState == VideoPlay.PlayerState.IsPausing)
                {
                    VideoPlay.VideoPlayer.ResumePlay();
                }
                else if (this.playListView.SelectedItem != null)
                {
                    StartPlay();
                }
            }
            else
            {
                VideoPlay.VideoPlayer.PausePlay();
            }
        }
        private void StartPlay()
        {
            // The shared player drives this form's progress bar.
            VideoPlay.VideoPlayer.PlayProgress = this.play_Bar;
            // Handlers are removed before being added, so repeated StartPlay calls leave exactly
            // one subscription of each; removing a handler that is not attached has no effect.
            VideoPlay.VideoPlayer.PlayStateChanged -= new EventHandler(VideoPlayer_PlayStateChanged);
            VideoPlay.VideoPlayer.PlayProgress.ValueChanged -= this.PlayProgress_ValueChanged;
            VideoPlay.VideoPlayer.PlayStateChanged += new EventHandler(VideoPlayer_PlayStateChanged);
            VideoPlay.VideoPlayer.PlayProgress.ValueChanged += this.PlayProgress_ValueChanged;
            // A non-zero result puts the button back to its play state and shows the text
            // StructDLL gives for the code, if there is any.
            int ret = VideoPlay.VideoPlayer.StartPlay(VideoPlay.GetMediaItemInfoByListItem(this.playListView.SelectedItem), MainPlayPanel, null);
            if (ret != 0)
            {
                this.PlayBtn.BtnState = false;
                string errMessage = StructDLL.GetErrorString((StructDLL.ResultCode)ret);
                if (!String.IsNullOrEmpty(errMessage))
                {
                    ShowMessage.MsgBox.Show("Information", errMessage, ShowMessage.PicType.error,
                        MessageBoxButtons.OK, false);
                }
            }
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            VideoPlay.VideoPlayer.StopPlay();
        }

        private void VideoPlayer_PlayStateChanged(object sender, EventArgs e)
        {
            switch (VideoPlay.VideoPlayer.PlayState)
            {
                case VideoPlay.PlayerState.IsPlaying:
                    this.PlayBtn.BtnState = true;
                    this.MainPlayPanel.Visible = true;
                    this.MainPlayPanel.BringToFront();
                    // The video panel is shown only for video files, so audio-only files play with
                    // it hidden, and capture is enabled only for video.
                    if (!VideoPlay.IsVideo(this.playListView.SelectedItem.ItemConfigInfo.MediaItemInfo.FileName))
                    {
                        this.MainPlayPanel.Visible = false;
                    }
                    this.StopBtn.Enabled = true;
                    if (VideoPlay.IsVideo(this.playListView.SelectedItem.ItemConfigInfo.MediaItemInfo.FileName))
                    {
                        this.CaptureBtn.Enabled = true;
                    }
                    // The output name is cut by two more characters on each pass and gets "..."
                    // until it measures under three quarters of the panel width. With a 100-pixel
                    // panel it must be narrower than 75 pixels, and the second pass drops four
                    // characters.
                    string name = playListView.SelectedItem.VideoOutName;
                    Graphics g = this.PlayingFileNameLab.CreateGraphics();
                    SizeF sizeF = g.MeasureString(name, this.PlayingFileNameLab.Font);
                    int index = 1;
                    while (sizeF.Width >= MainPlayPanel.Width - (MainPlayPanel.Width / 4))
                    {
                        name = playListView.SelectedItem.VideoOutName.Substring(0, playListView.SelectedItem.VideoOutName.Length - (index * 2)) + "...";
                        sizeF = g.MeasureString(name, this.PlayingFileNameLab.Font);
                        index++;
                    }
                    g.Dispose();
                    this.PlayingFileNameLab.Text = name;
                    break;
                // End of playback: stop, then run the play path with the button forced to its play
                // state. The selected item therefore starts again from the beginning, unless the
                // player still reports pausing.
                case VideoPlay.PlayerState.Finished:
                    StopBtn_Click(this.StopBtn, EventArgs.Empty);
                    PlayBtn.BtnState = true;
                    PlayBtn_Click(this.PlayBtn, EventArgs.Empty);
                    break;
                // Back in the idle state, the labels are cleared and stop and capture are
                // disabled.
                case VideoPlay.PlayerState.Default:
                    PlayBtn.BtnState = false;
                    this.MainPlayPanel.Visible = false;
                    this.StopBtn.Enabled = false;
                    this.PlayerTimeLab.Text = "00:00:00/00:00:00";
                    this.PlayingFileNameLab.Text = "";
                    this.CaptureBtn.Enabled = false;
                    break;
                case VideoPlay.PlayerState.IsPausing:
                    break;

            }
        }

        private void PlayProgress_ValueChanged(object sender, EventArgs e)
        {
            // Shows the position and the length as two FormatTime strings joined by a slash.
            this.PlayerTimeLab.Text = VideoPlay.FormatTime(play_Bar.Value)
                + "/" + VideoPlay.FormatTime(play_Bar.MaxValue);
        }

        private void OpenPicBtn_Click(object sender, EventArgs e)
        {
            // The snapshot folder is opened only if it exists.
            if (System.IO.Directory.Exists(ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.SnapShotDir))
            {
                System.Diagnostics.Process.Start("explorer.exe",
                    ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.SnapShotDir);
            }
        }

        private void CaptureBtn_Click(object sender, EventArgs e)
        {
            // Capture is ignored while the player is idle.
            if (VideoPlay.VideoPlayer.PlayState != VideoPlay.PlayerState.Default)
            {
                VideoPlay.VideoPlayer.ClipPicture();
            }
        }
        /// <summary>
        /// 复制音频流
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="targetData"></param>
        private void CopyAudioStreams(StructDLL.MediaInfo sourceData, ref StructDLL.MediaInfo targetData)
        {
            // This gives the target its own array, so later edits to one item's audio streams do
            // not change the other item's.
            targetData.m_AudioStreamInfo = new StructDLL.AudioStremInfo[sourceData.m_AudioStreamInfo.Length];
            for (int i = 0; i < sourceData.m_AudioStreamInfo.Length; i++)
            {
                targetData.m_AudioStreamInfo[i] = sourceData.m_AudioStreamInfo[i];
            }
        }

        /// <summary>
        /// Copies size bytes from src to dest through a managed buffer of the same size.
        /// </summary>
        private void CopyIntptr(IntPtr dest, IntPtr src, int size)
        {
            byte[] bytes = new byte[size];
            Marshal.Copy(src, bytes, 0, size);
            Marshal.Copy(bytes, 0, dest, size);
        }

        /// <summary>
        /// Opens the trim dialog over the whole list and applies the spans it returns. Each
        /// top-level item either stays a single visible entry or is hidden and shown as one
        /// sub-item per saved span. index comes back as the span the dialog had selected and is
        /// adjusted as spans are dropped.
        /// </summary>
        private void TrimBtn_Click(object sender, EventArgs e)
        {
            StopBtn_Click(null, null);
            // The high-resolution preview warning may appear before the dialog.
            Check_Resolution();
            var orgItem = playListView.SelectedItem;
            int index = -1;
            if (_trimForm == null)
            {
                _trimForm = new TrimForm();
            }
            List<TrimInfo> clipItems = _trimForm.ShowDialog(playListView.ItemsList, ref index);
            this.Update();

            // A null result means the dialog was cancelled: only the original selection is
            // restored.
            if (clipItems != null)
            {
                // clipItems has one entry per top-level item, and parentNum counts the sub-items
                // passed so far. For [A, A1, B], B at index 2 maps to clipItems[1].
                int parentNum = 0;
                for (int index1 = 0; index1 < playListView.ItemsList.Count; index1++)
                {
                    if (playListView.ItemsList[index1].GroupParentItem != null)
                    {
                        parentNum++;
                        continue;
                    }
                    playListView.ItemsList[index1].IsMerge = clipItems[index1 - parentNum].IsMerge;
                    List<VideoTimespan> times = clipItems[index1 - parentNum].ItemTimespans;
                    int count = 0;
                    // Counts the spans the user chose to keep.
                    foreach (var timeSpan in times)
                    {
                        if (timeSpan.IsSave)
                        {
                            count++;
                        }
                    }
                    // The item stays a single entry when merge is on with more than one saved
                    // span, or when one span is saved and the first span equals the file's start
                    // and end positions. Every other case, including one shorter span or none
                    // saved, hides the item and uses sub-items.
                    if ((playListView.ItemsList[index1].IsMerge && count > 1) ||
                        (count == 1 && times[0].StartTime == playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo.MediaStartPos &&
                         times[0].EndTime == playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo.MediaEndPos))
                    {
                        playListView.ClearSubItemsByItem(playListView.ItemsList[index1]);
                        playListView.ItemsList[index1].GroupSubItems.Clear();
                        // Removing while walking forward steps the index back; otherwise the span
                        // after each removed one would be skipped.
                        for (int indexTemp = 0; indexTemp < times.Count; indexTemp++)
                        {
                            if (!times[indexTemp].IsSave)
                            {
                                times.RemoveAt(indexTemp);
                                indexTemp--;
                            }
                        }
                        playListView.ItemsList[index1].Visible = true;
                    }
                    else
                    {
                        playListView.ItemsList[index1].Visible = false;
                        orgItem = playListView.SelectedItem;
                        // Existing sub-items line up with the first groupSubItemsCount spans;
                        // spans beyond them create new sub-items.
                        int groupSubItemsCount = playListView.ItemsList[index1].GroupSubItems.Count;
                        for (int indexNum = groupSubItemsCount; indexNum < times.Count; indexNum++)
                        {
                            if (times[indexNum].IsSave)
                            {
                                PlayListItem tempItem = new PlayListItem();
                                var info = playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo;
                                // The copied media info gets its own audio stream array before it
                                // goes into the new sub-item.
                                StructDLL.MediaInfo audioInfo = info.Info;
                                CopyAudioStreams(playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo.Info,
                                    ref audioInfo);
                                info.Info = audioInfo;
                                // A new sub-item starts at the parent's start plus the span's
                                // start and ends at the span's end: parent start 10 and span 5 to
                                // 20 give 15 to 20.
                                info.MediaStartPos += clipItems[index1 - parentNum].ItemTimespans[indexNum].StartTime;
                                info.MediaEndPos = clipItems[index1 - parentNum].ItemTimespans[indexNum].EndTime;
                                tempItem.ItemConfigInfo.MediaItemInfo = info;
                                tempItem.ItemConfigInfo.WatermarkSelect = playListView.ItemsList[index1].ItemConfigInfo.WatermarkSelect;
                                tempItem.VideoOutName = clipItems[index1 - parentNum].ItemTimespans[indexNum].OutName;
                                tempItem.GroupParentItem = playListView.ItemsList[index1];
                                tempItem.ItemConfigInfo.MetaDatInfo = playListView.ItemsList[index1].ItemConfigInfo.MetaDatInfo;
                                tempItem.ItemConfigInfo.IsLoadMetaInfo = playListView.ItemsList[index1].ItemConfigInfo.IsLoadMetaInfo;
                                playListView.ItemsList[index1].GroupSubItems.Add(tempItem);
                                tempItem.ConverterTypeId = playListView.ItemsList[index1].ConverterTypeId;

                                string newImage = null;
                                var myInfo = playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo;
                                // A fresh thumbnail is taken only for video sources. If that fails
                                // or the source is not video, the parent's thumbnail is reused.
                                if (VideoPlay.IsVideo(myInfo.FileName))
                                {
                                    newImage = GetNewImage(tempItem);
                                }
                                if (newImage == null)
                                {
                                    newImage = playListView.ItemsList[index1].ThumbnailImagePath;
                                }
                                tempItem.ThumbnailImagePath = newImage;
                                // The new sub-item is inserted right after its parent.
                                playListView.AddItem(tempItem, index1 + 1);

                                tempItem.ItemConfigInfo.ConvertOptionInfo = playListView.ItemsList[index1].ItemConfigInfo.ConvertOptionInfo;
                                tempItem.ItemConfigInfo.FrameRateSected = playListView.ItemsList[index1].ItemConfigInfo.FrameRateSected;
                            }
                            else
                            {
                                // Unsaved spans beyond the existing sub-items are dropped. The
                                // selected span index moves down when the dropped span came before
                                // it, so index 3 becomes 2 when span 1 is removed.
                                times.RemoveAt(indexNum);
                                if (index > indexNum)
                                {
                                    index--;
                                }
                                indexNum--;
                            }
                        }
                        // Existing sub-items take their span's start and end as given and get a
                        // new thumbnail. A sub-item whose span is no longer saved is deleted along
                        // with its span, and the loop bound shrinks to match.
                        for (int indexNum = 0; indexNum < groupSubItemsCount; indexNum++)
                        {
                            if (times[indexNum].IsSave)
                            {
                                var info = playListView.ItemsList[index1].GroupSubItems[indexNum].ItemConfigInfo.MediaItemInfo;
                                info.MediaStartPos = times[indexNum].StartTime;
                                info.MediaEndPos = times[indexNum].EndTime;
                                playListView.ItemsList[index1].GroupSubItems[indexNum].ItemConfigInfo.MediaItemInfo = info;
                                string newImage = null;
                                if (VideoPlay.IsVideo(playListView.ItemsList[index1].ItemConfigInfo.MediaItemInfo.FileName))
                                {
                                    newImage = GetNewImage(playListView.ItemsList[index1].GroupSubItems[indexNum]);
                                }
                                if (newImage == null)
                                {
                                    newImage = playListView.ItemsList[index1].GroupSubItems[indexNum].ThumbnailImagePath;
                                }
                                playListView.ItemsList[index1].GroupSubItems[indexNum].ThumbnailImagePath = newImage;
                            }
                            else
                            {
                                times.RemoveAt(indexNum);
                                playListView.DeleteItem(playListView.ItemsList[index1].GroupSubItems[indexNum]);
                                if (index > indexNum)
                                {
                                    index--;
                                }
                                groupSubItemsCount--;
                                indexNum--;
                            }
                        }

                        // The earlier selection is restored. If this item is the selected one and
                        // index names an existing sub-item, that sub-item is selected as well.
                        orgItem.Selected = true;
                        if (playListView.ItemsList[index1].Selected && index >= 0 &&
                            index < playListView.ItemsList[index1].GroupSubItems.Count)
                        {
                            playListView.ItemsList[index1].GroupSubItems[index].Selected = true;
                        }
                    }
                    // The item keeps the span list as edited above.
                    playListView.ItemsList[index1].MediaTimespans = times;
                }
            }
            else if (orgItem != null)
            {
                orgItem.Selected = true;
            }
            // Resorting puts parents and sub-items in list order before the selection is scrolled
            // into view.
            playListView.SortItems(null);
            playListView.ShowSelectedItem(playListView.SelectedItem);
        }

        /// <summary>
        /// Asks the native layer for a frame 1000000 units past the item's start, written to a new
        /// timestamped .bmp under TempFileDir. Returns that path on a 0 result and null otherwise,
        /// and callers then keep the old thumbnail.
        /// </summary>
        private string GetNewImage(PlayListItem item)
        {
            string tempfolder = ProjectInfoManager.SysSetInfo.SysUserSetInfo.TempFileDir + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".bmp";
            IntPtr ptr = IntPtr.Zero;
            var mediaInfo = item.ItemConfigInfo.MediaItemInfo;
            string str = mediaInfo.FileName;
            IntPtr fileNameIntPtr = Marshal.StringToHGlobalUni(str);
            IntPtr infoIntPtr = Marshal.StringToHGlobalUni(tempfolder);
            int ret = FuncDLL.GetMediaInfoImg(fileNameIntPtr, infoIntPtr, out ptr,
                item.ItemConfigInfo.MediaItemInfo.MediaStartPos + 1000000);
            Marshal.FreeHGlobal(fileNameIntPtr);
            Marshal.FreeHGlobal(infoIntPtr);
            if (ret == 0)
            {
                return tempfolder;
            }
            return null;
        }

        private void SplitBtn_Click(object sender, EventArgs e)
        {
            // Preview stops, then the shared split form works on the whole list.
            StopBtn_Click(null, null);
            if (_splitForm == null)
            {
                _splitForm = new SplitForm();
            }
            _splitForm.ShowDialog(playListView.ItemsList);
            playListView.ShowSelectedItem(playListView.SelectedItem);
            this.Update();
        }

        private void btn_download_Click(object sender, EventArgs e)
        {
            StopBtn_Click(null, null);
            if (_frmDownload == null)
            {
                // Created once. CanImport reflects the converting state at creation,
                // ConverterManager_ConvertStateChanged2 keeps it current, and imported files come
                // back through StartAddFilesForOther.
                _frmDownload = new FrmVideoDownload
                {
                    CanImport = !ConverterManager.IsConverting,
                    ImportFiles = StartAddFilesForOther,
                };
            }
            _frmDownload.ShowDialog();
        }

        private void ConverterManager_ConvertStateChanged2(object sender, EventArgs e)
        {
            // Before the download form is first opened there is nothing to update.
            if (_frmDownload != null)
            {
                _frmDownload.CanImport = !ConverterManager.IsConverting;
            }
        }
        private void EditBtn_Click(object sender, EventArgs e)
        {
            ShowEdit();
        }
        private void btn_3dEdit_Click(object sender, EventArgs e)
        {
            ShowEdit(true);
        }

        /// <summary>
        /// The edit and 3D buttons share one AdjustmentForm, and is3D selects its mode. Preview
        /// stops first and the high-resolution warning may show.
        /// </summary>
        private void ShowEdit(bool is3D = false)
        {
            StopBtn_Click(null, null);
            Check_Resolution();
            if (_editform == null)
            {
                _editform = new AdjustmentForm();
            }
            _editform.ShowDialog(playListView.ItemsList, is3D);
            playListView.ShowSelectedItem(playListView.SelectedItem);
            this.Update();
        }

        private void prepertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The properties form gets a reference back to this form; its menu entry is hidden in
            // the designer.
            PropertForm frm = new PropertForm();
            frm.mainForm = this;
            frm.ShowDialog();
        }
        private void ConverterTypeBtn_MouseClick(object sender, MouseEventArgs e)
        {
            // Places the box so that its bottom edge meets the button's converted top: a button at
            // screen y 600 with a box 250 high puts the box at y 350.
            Point p = this.PointToScreen(this.ConverterTypeBtn.Location);
            ConverterManager.ConvertProFile.Show(new Point(p.X, p.Y - ConverterManager.ConvertProFile.ProfileBoxSize.Height), playListView.SelectedItem.ConverterTypeId);
        }
        private void OptionBtn_Click(object sender, EventArgs e)
        {
            // Settings for the selected item; on OK the change is propagated and the caption
            // refreshed.
            SettingForm frm = new SettingForm(this.playListView.SelectedItem);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                LastConvertOptionChanged();
            }
        }

        private void playListView_ThumImageChange(object sender, EventArgs e)
        {
            // Stores the sender's profile as the default for files added later.
            PlayListItem selItem = (PlayListItem)sender;
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.VideTypeId = selItem.ConverterTypeId;
        }

        #endregion
        #region 转换
        private void Check_Resolution()
        {
            bool hasHD = false;
            foreach (PlayListItem item in this.playListView.ItemsList)
            {
                StructDLL.MediaItem info = item.ItemConfigInfo.MediaItemInfo;
                // An item counts as high resolution when width times height exceeds 1024 x 768 =
                // 786432 pixels. 1280 x 720 (921600) qualifies, while 1024 x 768 itself does not.
                if (info.Info.m_Width * item.ItemConfigInfo.MediaItemInfo.Info.m_Height > 1024 * 768)
                {
                    hasHD = true;
                    break;
                }
            }
            if (hasHD && ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsShowMessageNext)
            {
                // This branch runs only while IsShowMessageNext is true, so the box's checkbox
                // starts unchecked. Its state after closing is saved inverted, and ticking it
                // suppresses later warnings.
                ShowMessage.MsgBox.IsChecked = !ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsShowMessageNext;
                ShowMessage.MsgBox.Show("Information",
                    "When preview, sometimes audio and video may do not sync, however, this will not affect the whole output quality. This occurs because the hardware performance is not qualified.",
                    ShowMessage.PicType.error, MessageBoxButtons.OK, true);
                ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsShowMessageNext = !ShowMessage.MsgBox.IsChecked;
            }
        }
        private void StartConverterBtn_Click(object sender, EventArgs e)
        {
            try
            {
                bool isChecked = false;
                bool isH265 = false;
                // Only visible entries count, so a trimmed item hidden behind its sub-items is not
                // checked itself.
                foreach (PlayListItem item in playListView.Controls)
                {
                    if (item.Visible)
                    {
                        // outfile is compared whole, in lower case, against ".wma" and ".wmv".
                        // Only items with loaded metadata and a non-empty cover image path trigger
                        // the warning.
                        var name = item.ItemConfigInfo.ConvertOptionInfo.outfile.ToLower();
                        if (name == ".wma" || name == ".wmv")
                        {
                            if (item.ItemConfigInfo.IsLoadMetaInfo)
                            {
                                StructDLL.MetaData data = item.ItemConfigInfo.MetaDatInfo;
                                if (data.ImagePath != "" && data.ImagePath != null)
                                {
                                    isChecked = true;
                                }
                            }
                        }
                        // Any codec name containing "265" marks H.265 output.
                        if (item.ItemConfigInfo.ConvertOptionInfo.vcodec != null && item.ItemConfigInfo.ConvertOptionInfo.vcodec.Contains("265"))
                        {
                            isH265 = true;
                        }
                    }
                }
                if (isH265)
                {
                    System.OperatingSystem os = System.Environment.OSVersion;
                    Version vs = os.Version;
                    // A major OS version below 6 stops here, before any conversion state changes.
                    if (int.Parse(vs.Major.ToString()) < 6)
                    {
                        ShowMessage.MsgBox.Show("Infomation", "Your current operation system does not support encoding H.265!", ShowMessage.PicType.error, MessageBoxButtons.OK, false);
                        return;
                    }
                }
                if (isChecked)
                {

                    DialogResult dr = ShowMessage.MsgBox.Show("Information",
                        "The WMV/WMA file you're converting cannot be imported to the early version of Windows Movie Maker because it includes an album cover. Click \"Yes\" to continue converting, or \"No\" to stop.",
                        ShowMessage.PicType.question, MessageBoxButtons.YesNo, false);
                    if (dr == DialogResult.No)
                    {
                        return;
                    }
                }
                // IsConverting is set here before the worker starts, so a second click during a
                // run does nothing.
                if (!ConverterManager.IsConverting)
                {
                    // An unregistered copy sees the registration dialog, but conversion proceeds
                    // whatever it returns.
                    if (ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsRegist != 0)
                    {
                        registToolStripMenuItem_Click(registToolStripMenuItem, new EventArgs());
                    }
                    ConverterManager.IsConverting = true;
                    ConverterManager cm = new ConverterManager(this);
                    cm.CanConvert();
                    // The converter runs on its own thread and reports back through
                    // ConvertStateChanged.
                    Thread th = new Thread(cm.StartConvert);
                    th.Start();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        private void ConverterManager_ConvertStateChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, so the handler reposts itself with
            // BeginInvoke and all control changes happen on the UI thread.
            if (this.InvokeRequired)
            {
                var at = new Action<object, EventArgs>(ConverterManager_ConvertStateChanged);
                this.BeginInvoke(at, new object[] { sender, e });
                return;
            }
            if (ConverterManager.IsConverting)
            {
                // Merge mode swaps the list's controls for a single "Merge Video" placeholder that
                // uses the first item's profile. The real items wait in ItemsTempConverter until
                // the run ends.
                if (ConverterManager.IsMergeFiles)
                {
                    ItemsTempConverter = playListView.ItemsList;
                    playListView.Controls.Clear();
                    PlayListItem pl = new PlayListItem();
                    // The placeholder takes the first row's position, offset by the current
                    // scroll.
                    int virAxis = (playListView.ElementLineSpacing - playListView.VerticalScroll.Value);
                    pl.IsShowMetaBtn = playListView.isShowMetaBtn;
                    pl.Location = new System.Drawing.Point(playListView.ElementColumnSpancing, virAxis);
                    pl.Width = playListView.Width - playListView.ElementColumnSpancing * 2;
                    pl.VideoOutName = "Merge Video";
                    pl.ConverterTypeId = ItemsTempConverter[0].ConverterTypeId;
                    playListView.Controls.Add(pl);
                    pl.ConvertState = ConvertStates.ALLOWCONVERT;
                }
                // Everything that could change the list, its options or the output path is locked
                // while converting.
                registToolStripMenuItem.Enabled
                    = Regist_Btn.Enabled
                    = false;
                this.SelPahtBtn.Enabled = false;
                this.StartConverterBtn.Enabled = false;
                this.addFIlesToolStripMenuItem.Enabled
                    = this.AddFileBtn.Enabled
                    = false;
                this.TrimBtn.Enabled
                    = this.ClipMenuItem.Enabled
                    = trimToolStripMenuItem.Enabled
                    = false;
                SplitBtn.Enabled
                    = SplitMenuItem.Enabled
                    = splitToolStripMenuItem.Enabled
                    = false;
                editToolStripMenuItem1.Enabled
                    = EditMenuItem.Enabled
                    = EditMenuItem_3d.Enabled
                    = EditBtn.Enabled
                    = btn_3dEdit.Enabled
                    = false;
                this.editToolStripMenuItem.Enabled = false;
                mergeFilesCheck.Visible = false;
                applyToAllCheck.Enabled = false;
                deleteAllToolStripMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = false;
                StopConvertAllBtn.Visible = true;
                // The selection is remembered and cleared for the run, and every visible item is
                // marked ALLOWCONVERT.
                pliConvert = playListView.SelectedItem;
                playListView.SelectedItem = null;
                foreach (PlayListItem item in playListView.ItemsList)
                {
                    if (item.Visible)
                    {
                        item.ConvertState = ConvertStates.ALLOWCONVERT;
                    }
                }
            }
            else
            {
                // End of a merge run: the placeholder, the first PlayListItem in Controls, is
                // reset to DEFAULT, then the saved items are put back and the holding list is
                // released.
                if ((ConverterManager.IsMergeFiles && ItemsTempConverter != null &&
                    ItemsTempConverter.Count > 0))
                {
                    foreach (var item in playListView.Controls)
                    {
                        PlayListItem pi = item as PlayListItem;
                        if (pi != null)
                        {
                            pi.ConvertState = ConvertStates.DEFAULT;
                            break;
                        }
                    }
                    playListView.Controls.Clear();
                    playListView.Controls.AddRange(ItemsTempConverter.ToArray());
                    ItemsTempConverter = null;
                }
                foreach (var item in playListView.ItemsList)
                {
                    if (item.Visible)
                    {
                        // Each visible item is reset to DEFAULT; a failure is logged and does not
                        // stop the others.
                        try
                        {
                            item.ConvertState = ConvertStates.DEFAULT;
                        }
                        catch (Exception ex)
                        {
                            DRM.MessagePro.LogManager.WriteLineError(
                                "Failed to change ListItem state to default, error:" + ex.Message + ".");
                        }
                    }
                }
                this.SelPahtBtn.Enabled = true;

                registToolStripMenuItem.Enabled
                    = Regist_Btn.Enabled
                    = true;
                this.editToolStripMenuItem.Enabled = true;
                mergeFilesCheck.Visible = true;
                this.addFIlesToolStripMenuItem.Enabled = this.AddFileBtn.Enabled = true;
                StopConvertAllBtn.Visible = false;
                // Restores the remembered selection, then re-derives the enabled states from the
                // list, which turns trim, split, edit and start back on.
                playListView.SelectedItem = pliConvert;
                playListView_ControlChanged(playListView, null);
                // After a successful run the user may open the output folder.
                if (ConverterManager.IsSuccess)
                {
                    if (ShowMessage.MsgBox.Show("Information", "Conversion finished! Open the folder now?", ShowMessage.PicType.error,
                        MessageBoxButtons.YesNo, false) == DialogResult.Yes)
                    {
                        OpenPathBtn_Click(OpenOutPathBtn, new EventArgs());
                    }

                }
            }
            // Repaints the list after the state changes.
            playListView.Refresh();
        }

        public void LastConvertOptionChanged()
        {
            // With no selected item, nothing changes.
            if (playListView.SelectedItem != null)
            {
                // With apply-to-all on, every other item takes the selected item's profile, frame
                // rate and convert options but keeps its own outfile and m_SplitTime.
                if (applyToAllCheck.Checked)
                {
                    foreach (PlayListItem item in playListView.ItemsList)
                    {
                        if (item != playListView.SelectedItem)
                        {

                            item.ConverterTypeId = playListView.SelectedItem.ConverterTypeId;

                            StructDLL.ConvertOption convertInfo = playListView.SelectedItem.ItemConfigInfo.ConvertOptionInfo;
                            convertInfo.outfile = item.ItemConfigInfo.ConvertOptionInfo.outfile;
                            convertInfo.m_SplitTime = item.ItemConfigInfo.ConvertOptionInfo.m_SplitTime;
                            item.ItemConfigInfo.FrameRateSected = playListView.SelectedItem.ItemConfigInfo.FrameRateSected;
                            item.ItemConfigInfo.ConvertOptionInfo = convertInfo;
                        }
                    }
                }
                var pri = ConverterManager.ConvertProFile.GetProfileInfo(playListView.SelectedItem.ConverterTypeId);
                // The caption joins the profile's display name and extension, so a display name
                // "X" and extension "y" give "X(*.y)"; the icon changes only when icons are shown
                // and a thumbnail exists.
                ConverterTypeBtn.Caption = pri.DisplayName + "(*." + pri.ExtName + ")";
                if (ConverterTypeBtn.ShowIcon)
                {
                    Image img = ConverterManager.ConvertProFile.GetThumbnails(pri.IconName);
                    if (img != null)
                    {
                        ConverterTypeBtn.ButtonIcon = (Bitmap)img;
                    }
                }
                // ConverterManager is told which item holds the latest options.
                ConverterManager.LastOptionItem = playListView.SelectedItem;
                this.ConverterTypeBtn.Invalidate();
            }
        }
        /// <summary>
        /// Real list items held aside during a merge run; null otherwise.
        /// </summary>
        public List<PlayListItem> ItemsTempConverter;
        private void mergeFilesCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Merging forces apply-to-all on and locks it, so all merged items share the same
            // options. Unchecking merge unlocks the box but leaves it checked.
            if (mergeFilesCheck.Checked)
            {
                applyToAllCheck.Checked = true;
            }
            applyToAllCheck.Enabled = !mergeFilesCheck.Checked;
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsMergeFiles = this.mergeFilesCheck.Checked;
            ConverterManager.IsMergeFiles = mergeFilesCheck.Checked;
        }

        private void applyToAllCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is stored and reapplied at once to the current selection.
            ConverterManager.IsApplyToAll = applyToAllCheck.Checked;
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsApplyToAll = applyToAllCheck.Checked;
            LastConvertOptionChanged();
        }

        private void StopConvertAllBtn_Click(object sender, EventArgs e)
        {
            // Only OK sets FunctionIdens to 1 on ConverterManager; Cancel leaves the run going.
            if (ShowMessage.MsgBox.Show("Information", "Are you sure you want to stop all the conversion?", ShowMessage.PicType.error,
                  MessageBoxButtons.OKCancel, false) == DialogResult.OK)
            {
                ConverterManager.FunctionIdens = 1;
            }
        }
        #endregion
        private void OutPahtTextLab_TextChanged(object sender, EventArgs e)
        {
            // Shortens the path until it, plus 20 pixels, fits the label. Each pass keeps all but
            // the last five characters and appends "...", a net loss of two, so a 16-character
            // path becomes 14. Assigning the shortened text raises this handler once more, and
            // that pass finds it fitting.
            string str = OutPahtTextLab.Text;
            Graphics g = this.CreateGraphics();
            SizeF sizeF = g.MeasureString(str, this.OutPahtTextLab.Font);
            while (sizeF.Width + 20 >= this.OutPahtTextLab.Width)
            {
                str = str.Remove(str.Length - 5) + "...";
                sizeF = g.MeasureString(str, this.OutPahtTextLab.Font);
            }
            g.Dispose();
            OutPahtTextLab.Text = str;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // IsRegist 0 is the registered state, so the purchase and register entries are hidden.
            // Otherwise the title gets the suffix that registration strips later, and the
            // registration dialog opens at once.
            if (ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsRegist == 0)
            {
                this.registToolStripMenuItem.Visible = false;
                this.toolStripSeparator1.Visible = false;
                Regist_Btn.Visible = false;
                Purchase_Btn.Visible = false;
            }
            else
            {
                string strTitle = string.Format("{0} {1} - Unregistered", ProjectInfoManager.ReleaseInfo.CompanyName, ProjectInfoManager.ReleaseInfo.ProductName);
                TitleLab.Text = strTitle;
                registToolStripMenuItem_Click(registToolStripMenuItem, new EventArgs());
            }
            // An update check starts on every launch.
            this.UpdateNew();
        }

        private void UpdateNew()
        {
            // isChecked is cleared before the worker starts, so the new timer cannot act on an
            // earlier result. Each call creates its own timer, which checks every 2 seconds.
            Thread threadObj = new Thread(new ThreadStart(AutoUpdateStart));
            isChecked = false;
            threadObj.Start();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = 2000;
            timer.Start();
        }

        private static string ArgValue(object value)
        {
            // Null becomes empty and double quotes are removed, so a value cannot close its quoted
            // argument early.
            return value == null ? "" : value.ToString().Replace("\"", "");
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Nothing happens until AutoUpdateStart has finished; then this timer stops and
            // disposes itself.
            if (isChecked)
            {
                System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                if (this.canUpdate)
                {
                    // The updater must sit beside the application executable.
                    string strDrmUpdate = Application.StartupPath + @"\DRM.Update.exe";
                    if (!File.Exists(strDrmUpdate))
                    {
                        ShowMessage.MsgBox.Show("Information", "File not found, file name is \"DRM.Update.exe\".", ShowMessage.PicType.error,
                            MessageBoxButtons.OK, false);
                        return;
                    }
                    string strThisVersion = VideoConVerterApp.Public.AutoUpdate.UpInfo.Version;
                    // The updater receives Name=" value " pairs separated by spaces, built from
                    // settings, release info and the server update info.
                    string arguments = "DownloadFilePath=\" " + ArgValue(ProjectInfoManager.SysSetInfo.SysUserSetInfo.FileDownloadsDir) + " \" "
                        + "ReleaseURL=\" " + ArgValue(ProjectInfoManager.ReleaseInfo.ReleaseURL) + " \" "
                        + "UpgradeURL=\" " + ArgValue(ProjectInfoManager.ReleaseInfo.UpgradeURL) + " \" "
                        + "Version=\" " + ArgValue(ProjectInfoManager.ReleaseInfo.Version) + "\" "
                        + "ServerVersion=\" " + ArgValue(strThisVersion) + " \" "
                        + "IsAbsolutePath=\" " + ArgValue(VideoConVerterApp.Public.AutoUpdate.UpInfo.IsAbsolutePath) + " \" "
                        + "ServerFileName=\" " + ArgValue(VideoConVerterApp.Public.AutoUpdate.UpInfo.FilesName) + " \" "
                        + "ServerFileMD5=\" " + ArgValue(VideoConVerterApp.Public.AutoUpdate.UpInfo.MD5) + " \"";
                    try
                    {
                        Process.Start(new ProcessStartInfo { FileName = strDrmUpdate, Arguments = arguments });
                    }
                    catch (Exception ex)
                    {
                        ShowMessage.MsgBox.Show("Information", "Failed to run DRM.Update.exe, error info:" + ex.Message, ShowMessage.PicType.error,
                            MessageBoxButtons.OK, false);
                    }
                }
                else if (!this.isAutoUpdate)
                {
                    // Only a manual check reports a negative result, showing msg when the check
                    // failed and a no-update notice otherwise.
                    ShowMessage.MsgBox.Show("Information", string.IsNullOrEmpty(msg) ? "No new version available." : msg, ShowMessage.PicType.error,
                        MessageBoxButtons.OK, false);
                }
            }
        }
        /// <summary>
        /// Cleared by the Update Product menu item. The timer reads canUpdate and msg, written by
        /// the worker, only after isChecked is set.
        /// </summary>
        private bool isAutoUpdate = true;
        private bool isChecked = false;
        private bool canUpdate;
        private string msg;
        /// <summary>
        /// Any failure leaves canUpdate unchanged and its text in msg, which a manual check shows.
        /// The finally block always sets isChecked so the polling timer stops.
        /// </summary>
        private void AutoUpdateStart()
        {
            msg = string.Empty;
            try
            {
                canUpdate = VideoConVerterApp.Public.AutoUpdate.CheckUpdate();
            }
            catch (WebException)
            {
                msg = "network anomaly";
            }
            catch (FileNotFoundException)
            {
                msg = "UpdateList.xml FileNotFoundException";
            }
            catch (XmlException)
            {
                msg = "The file \"UpdateList.xml\" anomaly";
            }
            catch (XPathException)
            {
                msg = "The \"UpdateList.xml\" file content is abnormal";
            }
            catch
            {
                msg = "Unknown exception";
            }
            finally
            {
                isChecked = true;
            }
        }

        private void updateProductToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The menu item runs the same check, marked manual so its result is always reported.
            isAutoUpdate = false;
            UpdateNew();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The base sets the bounds first; then the native window is adjusted directly.
            base.SetBoundsCore(x, y, width, height, specified);

            // Before the window handle exists, only the stored bounds are updated.
            if (!this.IsHandleCreated)
            {
                this.UpdateBounds(x, y, width, height);
            }
            else
            {
                // With a handle, SetWindowPos moves and sizes the window without changing its Z
                // order or activating it. One extra flag is added when the position is unchanged
                // and another when the size is unchanged.
                const int SWP_NOZORDER = 0x04, SWP_NOACTIVATE = 0x10;
                int flags = SWP_NOZORDER | SWP_NOACTIVATE;
                if (this.Location.X == x && this.Location.Y == y) flags |= 0x02;
                if (this.Width == width && this.Height == height) flags |= 0x01;
                FuncDLL.SetWindowPos(new HandleRef(this, this.Handle), new HandleRef(null, IntPtr.Zero), x, y, width, height, flags);
            }
        }

        private static Action cs;
    }
}
