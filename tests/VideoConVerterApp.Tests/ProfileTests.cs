/*
 * Profile choice, the recent list, the Customize dialog and the settings form are tested through
 * ConverterManager.ConvertProFile and the global SysUserSetInfo. Open sets the recent list and the
 * new-row profile before the window is built, then adds one row. Done puts those settings back and
 * unchecks apply-to-all, since they outlive each test. Box and BoxTree read the manager's private
 * popup and its tree, whose groups are Recent, Video and Audio in that order. Dialog answers run
 * inside Guard, so a failed assert cancels the modal dialog and is reported by an Assert.Null
 * after it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProFile.Controls;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J4 output profile (profile box, Customize), J5 conversion settings, and the rules they rest on.
    /// </summary>
    public class ProfileTests
    {
        /// <summary>
        /// A main window with one row, started with the given recent list and new-row profile.
        /// </summary>
        private static MainForm Open(int rowProfile, params int[] recent)
        {
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList = new List<int>(recent);
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.VideTypeId = rowProfile;
            MainForm form = TestUi.OpenMainForm();
            TestUi.AddFiles(form, TestUi.Clip("profile.mp4", 1));
            return form;
        }

        /// <summary>
        /// Puts back the settings the other tests start from, and closes the window.
        /// </summary>
        private static void Done(MainForm form)
        {
            TestUi.Field<CheckBox>(form, "applyToAllCheck").Checked = false;
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList = new List<int>();
            // Resets to 101, the MP4 profile.
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.VideTypeId = 101;
            TestUi.Close(form);
        }

        private static Form Box()
        {
            return TestUi.Field<Form>(ConverterManager.ConvertProFile, "_box");
        }

        private static TreeView BoxTree()
        {
            return TestUi.Field<TreeView>(ConverterManager.ConvertProFile, "_tree");
        }

        /// <summary>
        /// Opens the box as the profile button does.
        /// </summary>
        private static void OpenBox(MainForm form)
        {
            TestUi.Call(form, "ConverterTypeBtn_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(Box().Visible);
        }

        /// <summary>
        /// Clicks the profile in the box (outside the recent group).
        /// </summary>
        private static void Pick(int id)
        {
            // Skip(1) passes over the Recent group, so the node is taken from its own Video or
            // Audio group. First throws if the id is no longer shown there, for example after
            // Customize hides it.
            TreeNode node = BoxTree().Nodes.Cast<TreeNode>().Skip(1).SelectMany(g => g.Nodes.Cast<TreeNode>())
                .First(n => ((ProfileInfo)n.Tag).Id == id);
            // Clicking 2 pixels inside the node's bounds hits its text.
            TestUi.Call(ConverterManager.ConvertProFile, "Tree_NodeMouseClick", BoxTree(),
                new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2));
        }

        /// <summary>
        /// Opens Customize from the box's button; answer handles the dialog.
        /// </summary>
        private static void Customize(MainForm form, Action<Customize> answer)
        {
            Exception error = null;
            // Registered before the click because Customize opens modally from the box. error
            // stays null unless the answer failed.
            TestUi.Answer<Customize>(c => Guard(c, () => answer(c), e => error = e));
            OpenBox(form);
            // Single also fails if the box has no button, or several buttons, captioned Customize.
            Box().Controls.OfType<Button>().Single(b => b.Text == "Customize").PerformClick();
            Application.DoEvents();
            Assert.Null(error);
        }

        /// <summary>
        /// Runs a dialog's answer; a failed check is kept and the dialog cancelled.
        /// </summary>
        private static void Guard(Form dialog, Action answer, Action<Exception> failed)
        {
            try
            {
                answer();
            }
            catch (Exception ex)
            {
                failed(ex);
                // Cancelling closes the modal dialog, so the test goes on to report the failure
                // instead of hanging.
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Opens the settings of the selected row as the Settings button does and changes one list.
        /// </summary>
        private static void Settings(MainForm form, string box, string was, string choose)
        {
            Exception error = null;
            TestUi.Answer<SettingForm>(f => Guard(f, () =>
            {
                ComboBox list = TestUi.Field<ComboBox>(f, box);
                Assert.Equal(was, list.Text);
                // FindStringExact gives -1 for a missing text, so a wrong choice leaves the list
                // unselected rather than picking another entry.
                list.SelectedIndex = list.FindStringExact(choose);
                ((Button)f.AcceptButton).PerformClick();
            }, e => error = e));
            TestUi.Call(form, "OptionBtn_Click", null, EventArgs.Empty);
            Assert.Null(error);
        }

        private static void Click(Customize dialog, TreeNode node, int x = -1)
        {
            // By default the click is 2 pixels inside the node. An explicit x clicks elsewhere;
            // the tests expect 1 on the Audio group to tick it.
            TestUi.Call(dialog, "TreeView1_NodeMouseClick", dialog.treeView1,
                new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, x < 0 ? node.Bounds.X + 2 : x, node.Bounds.Y + 2));
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void PickingAProfileChangesTheRowCaptionAndRecentListAndCustomizeHidesAnUncheckedOne()
        {
            TestUi.Run(() =>
            {
                MainForm form = Open(101);
                PlayListItem row = form.playListView.SelectedItem;
                OpenBox(form);
                Control button = TestUi.Field<Control>(form, "ConverterTypeBtn");
                // The box opens above the profile button, with its bottom on the button's top edge
                // in screen coordinates.
                Assert.Equal(button.PointToScreen(Point.Empty).Y, Box().Bottom);
                Assert.Equal(new[] { "Recent", "Video", "Audio" }, Texts(BoxTree().Nodes));
                Assert.Equal(new[] { "MP4 Video (*.mp4)", "AVI Video (*.avi)", "WMV Video (*.wmv)", "MKV Video (*.mkv)" }, Texts(BoxTree().Nodes[1].Nodes));
                Assert.Equal(101, ((ProfileInfo)BoxTree().SelectedNode.Tag).Id);

                // Picking MP3 closes the box and switches the row to an mp3 file with libmp3lame
                // and no video codec. The button caption lacks the space that the tree text has,
                // and 201 becomes the only recent entry.
                Pick(201);
                Assert.False(Box().Visible);
                Assert.Equal(201, row.ConverterTypeId);
                Assert.Equal(".mp3", row.ItemConfigInfo.ConvertOptionInfo.outfile);
                Assert.Equal("libmp3lame", row.ItemConfigInfo.ConvertOptionInfo.acodec);
                Assert.Equal("", row.ItemConfigInfo.ConvertOptionInfo.vcodec);
                Assert.Equal("MP3 Audio(*.mp3)", ((XuImageButton)button).Caption);
                Assert.Equal(new[] { 201 }, ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList);
                Assert.Equal(new[] { "MP3 Audio (*.mp3)" }, Texts(BoxTree().Nodes[0].Nodes));

                Customize(form, c =>
                {
                    // Customize's tree has no Recent group, so Nodes[1] is Audio. Clicking its
                    // second profile unticks it, and OK leaves three audio profiles in the box.
                    Click(c, c.treeView1.Nodes[1].Nodes[1]);
                    c.DialogResult = DialogResult.OK;
                });
                Assert.False(Box().Visible);
                Assert.Equal(new[] { "MP3 Audio (*.mp3)", "WMA Audio (*.wma)", "M4A Audio (*.m4a)" }, Texts(BoxTree().Nodes[2].Nodes));
                Done(form);
            });
        }

        [Fact]
        public void SettingsChangeTheRowsBitrateApplyToAllCopiesItAndTheFilesHaveIt()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("settings");
                MainForm form = Open(101);
                TestUi.AddFiles(form, TestUi.Clip("settings.mkv", 1));
                var rows = form.playListView.ItemsList;
                form.playListView.SelectedItem = rows[0];
                // Without apply-to-all, only the selected first row gets 64 kbps; the second row
                // keeps 128.
                Settings(form, "_audioBitrateBox", "128 kbps", "64 kbps");
                Assert.Equal(64, rows[0].ItemConfigInfo.ConvertOptionInfo.audioBitrate);
                Assert.Equal(128, rows[1].ItemConfigInfo.ConvertOptionInfo.audioBitrate);

                TestUi.Field<CheckBox>(form, "applyToAllCheck").Checked = true;
                // With apply-to-all the whole settings are copied, so both rows end with video 768
                // and the earlier audio 64, and the second row keeps its mp4 output.
                Settings(form, "_videoBitrateBox", "1500 kbps", "768 kbps");
                Assert.All(rows, r => Assert.Equal(new[] { 768, 64 }, new[] { r.ItemConfigInfo.ConvertOptionInfo.videoBitrate, r.ItemConfigInfo.ConvertOptionInfo.audioBitrate }));
                Assert.Equal(".mp4", rows[1].ItemConfigInfo.ConvertOptionInfo.outfile);

                ConvertTests.Convert(form);
                foreach (string name in new[] { "profile.mp4", "settings.mp4" })
                {
                    // The first audio stream of each file must be near 64 kbps, within 56000 to
                    // 72000 bits per second.
                    Assert.InRange(int.Parse(TestUi.Probe(Path.Combine(output, name), "stream=bit_rate", "a:0")), 56000, 72000);
                }
                Done(form);
            });
        }

        [Fact]
        public void TheRecentListKeepsTheLastSevenNewestFirstWithoutRepeats()
        {
            TestUi.Run(() =>
            {
                MainForm form = Open(101);
                // Eight picks go into a list capped at seven: 102 falls off the end, and the
                // newest pick, 101, is first.
                foreach (int id in new[] { 102, 103, 104, 201, 202, 203, 204, 101 })
                {
                    Pick(id);
                }
                Assert.Equal(new[] { 101, 204, 203, 202, 201, 104, 103 }, ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList);
                // 101 is already first, so picking it changes nothing. 103 moves from the end to
                // the front, which leaves 104 last.
                Pick(101);
                Pick(103);
                Assert.Equal(new[] { 103, 101, 204, 203, 202, 201, 104 }, ProjectInfoManager.SysSetInfo.SysUserSetInfo.RecentList);
                Assert.Equal("Recent", BoxTree().Nodes[0].Text);
                // The Recent group lists the same ids in the same order.
                Assert.Equal(new[] { 103, 101, 204, 203, 202, 201, 104 }, BoxTree().Nodes[0].Nodes.Cast<TreeNode>().Select(n => ((ProfileInfo)n.Tag).Id));
                Done(form);
            });
        }

        [Fact]
        public void CustomizeTicksFollowTheChildrenAndKeepsRecentFirstAndProfilesInUseOrRecent()
        {
            TestUi.Run(() =>
            {
                // Row profile 204 and recent entry 103 are the profiles Customize must keep,
                // however the ticks are set.
                MainForm form = Open(204, 103);
                Customize(form, c =>
                {
                    TreeNode video = c.treeView1.Nodes[0], audio = c.treeView1.Nodes[1];
                    Assert.Equal(new[] { "Video", "Audio" }, Texts(c.treeView1.Nodes));
                    // StateImageIndex 0 means unticked, 1 ticked and 2 partly ticked. Video starts
                    // all ticked, and unticking one child makes it partial and not Checked.
                    Assert.Equal(1, video.StateImageIndex);
                    Click(c, video.Nodes[2]);
                    Assert.Equal(new[] { 2, 1, 0 }, new[] { video.StateImageIndex, video.Nodes[0].StateImageIndex, video.Nodes[2].StateImageIndex });
                    Assert.False(video.Checked);
                    // Clicking a parent ticks all its children, and clicking it again unticks them
                    // all.
                    Click(c, video);
                    Assert.True(video.Nodes.Cast<TreeNode>().All(n => n.Checked && n.StateImageIndex == 1) && video.Checked);
                    Click(c, video);
                    Assert.True(video.Nodes.Cast<TreeNode>().All(n => !n.Checked && n.StateImageIndex == 0) && video.StateImageIndex == 0);
                    Click(c, audio, 1);
                    Assert.Equal(1, audio.StateImageIndex);
                    Click(c, audio);
                    // Audio is ticked by a click at its left edge and then clicked again. Ticking
                    // the first video profile afterwards leaves Video partial.
                    Click(c, video.Nodes[0]);
                    Assert.Equal(2, video.StateImageIndex);
                    c.DialogResult = DialogResult.OK;
                });
                ProfileManager manager = ConverterManager.ConvertProFile;
                // After OK, group 1000 (the Recent group) comes first. Only 101, which is ticked,
                // 103, which is recent, and 204, which is in use, remain shown.
                Assert.Equal(new[] { 1000, 1, 2 }, manager.ProfileGroup_Display.Select(g => g.id));
                Assert.Equal(new[] { 101, 103, 204 }, manager.ProfileInfos_Display.Select(i => i.Id));
                Assert.Equal(new[] { "Recent", "Video", "Audio" }, Texts(BoxTree().Nodes));
                // So 103 shows under Recent and 204 shows under Audio.
                Assert.Equal(new[] { "WMV Video (*.wmv)" }, Texts(BoxTree().Nodes[0].Nodes));
                Assert.Equal(new[] { "M4A Audio (*.m4a)" }, Texts(BoxTree().Nodes[2].Nodes));

                Customize(form, c =>
                {
                    // When the dialog reopens, 103 comes back ticked beside 101 because it stays
                    // shown, so Video shows partial. A click on Video followed by Cancel must
                    // leave the display as it was.
                    Assert.Equal(new[] { 2, 1, 0, 1, 0 }, new[] { c.treeView1.Nodes[0].StateImageIndex }
                        .Concat(c.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.StateImageIndex)));
                    Click(c, c.treeView1.Nodes[0]);
                    c.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(new[] { 101, 103, 204 }, manager.ProfileInfos_Display.Select(i => i.Id));
                Done(form);
            });
        }
    }
}
