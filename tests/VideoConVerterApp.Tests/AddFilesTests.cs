/*
 * Drives MainForm's add, delete and properties paths and checks what the play list, buttons and
 * dialogs show afterwards. Each test runs its body inside TestUi.Run and opens the form. It builds
 * real media files with the TestUi helpers. It answers any dialog it expects by registering a
 * TestUi.Answer callback before the action that opens it. The last test calls the form's private
 * checks by name to pin the acceptance rules: at least half a second long, and either a video
 * stream or a default audio stream whose slot is marked as audio.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J2 add files, J3 remove files, J6 properties, and the rules adding rests on.
    /// </summary>
    public class AddFilesTests
    {
        [Fact]
        public void AddingListsGoodFilesWithThumbnailAndDurationAndReportsABadOne()
        {
            TestUi.Run(() =>
            {
                string clip = TestUi.Clip("add.mp4", 3);
                string song = TestUi.Media("add.mp3", "-f lavfi -i sine=frequency=330:duration=2 -c:a libmp3lame");
                string bad = Path.Combine(TestUi.Root, "broken.mp4");
                // Plain text under a video extension, so this file is named in the failure message
                // while the other two paths are still listed.
                File.WriteAllText(bad, "this is not a video");
                MainForm form = TestUi.OpenMainForm();
                string said = null;
                // Registered before AddFiles because the failure box opens during the add; it
                // records the box's text and answers OK.
                TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.OK; });
                TestUi.AddFiles(form, clip, bad, song);

                // Only two of the three paths become rows, kept in the order they were given.
                Assert.Equal("File add fail:\r\n" + bad, said);
                var rows = form.playListView.ItemsList;
                Assert.Equal(2, rows.Count);
                Assert.Equal("add", rows[0].VideoOutName);
                // MediaEndPos counts about 1,000,000 per second, so the 3 s clip must read between
                // 2,900,000 and 3,100,000.
                Assert.InRange(rows[0].ItemConfigInfo.MediaItemInfo.MediaEndPos, 2900000, 3100000);
                Assert.Equal(320, rows[0].ItemConfigInfo.MediaItemInfo.CropW);
                Assert.True(File.Exists(rows[0].ThumbnailImagePath));
                // The mp3 has no video, so its row is flagged VideoDisable, yet it still takes the
                // current profile's .mp4 output.
                Assert.Equal(1, rows[1].ItemConfigInfo.MediaItemInfo.VideoDisable);
                Assert.Equal(".mp4", rows[1].ItemConfigInfo.ConvertOptionInfo.outfile);
                Assert.True(TestUi.Field<Control>(form, "StartConverterBtn").Enabled);
                Assert.False(TestUi.Field<Control>(form, "TutorialImg").Visible);
                // The last added row ends up selected, and the profile button shows that profile's
                // caption.
                Assert.Same(rows[1], form.playListView.SelectedItem);
                Assert.Equal("MP4 Video(*.mp4)", TestUi.Field<XuImageButton>(form, "ConverterTypeBtn").Caption);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void DeleteAndDeleteAllFromTheRowMenuRemoveRowsAndTheButtonsFollow()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("del1.mp4", 1), TestUi.Clip("del2.mp4", 1), TestUi.Clip("del3.mp4", 1));
                ContextMenuStrip menu = TestUi.Field<ContextMenuStrip>(form, "EditConMenu");
                // Each row carries the form's edit menu, so the menu handlers act on whichever row
                // is selected.
                Assert.Same(menu, form.playListView.ItemsList[0].ContextMenuStrip);

                // Selecting the middle row decides which one delete removes; del1 and del3 keep
                // their order.
                form.playListView.SelectedItem = form.playListView.ItemsList[1];
                TestUi.Call(form, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "del1", "del3" }, new[] { form.playListView.ItemsList[0].VideoOutName, form.playListView.ItemsList[1].VideoOutName });
                Assert.True(TestUi.Field<Control>(form, "mergeFilesCheck").Enabled);

                // Delete all puts the form back in its empty state: tutorial shown, and convert
                // and delete-all disabled.
                TestUi.Call(form, "deleteAllToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(form.playListView.ItemsList);
                Assert.True(TestUi.Field<Control>(form, "TutorialImg").Visible);
                Assert.False(TestUi.Field<Control>(form, "StartConverterBtn").Enabled);
                Assert.False(TestUi.Field<ToolStripMenuItem>(form, "deleteAllToolStripMenuItem").Enabled);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void PropertiesShowTheSelectedFilesMediaFacts()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                string clip = TestUi.Clip("props.mp4", 2);
                TestUi.AddFiles(form, clip);
                string shown = null;
                // The answer joins the dialog's text with the cell text of any list view inside
                // it, then closes the dialog so the menu click can return.
                TestUi.Answer<PropertForm>(f => { shown = TestUi.AllText(f) + ListViewText(f); f.Close(); });
                TestUi.Call(form, "prepertiesToolStripMenuItem_Click", null, EventArgs.Empty);
                // The dialog must show the file name, its 320 x 240 frame and its h264 and aac
                // codecs.
                Assert.Contains("props.mp4", shown);
                Assert.Contains("320", shown);
                Assert.Contains("240", shown);
                Assert.Contains("h264", shown);
                Assert.Contains("aac", shown);
                TestUi.Close(form);
            });
        }

        /// <summary>
        /// Walks the control tree depth first and appends every list view sub-item's text with a
        /// leading space; a tree without list views gives an empty string.
        /// </summary>
        private static string ListViewText(Control control)
        {
            string text = "";
            ListView list = control as ListView;
            if (list != null)
            {
                foreach (ListViewItem item in list.Items)
                {
                    foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    {
                        text += " " + sub.Text;
                    }
                }
            }
            foreach (Control child in control.Controls)
            {
                text += ListViewText(child);
            }
            return text;
        }

        [Fact]
        public void OnlyMediaOfHalfASecondWithVideoOrAValidDefaultAudioStreamIsAccepted()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                // The starting case sits at exactly 500000, the half-second bound, with video and
                // no default audio (-1). The eight-slot audio array must exist because a later
                // step writes slot 0.
                StructDLL.MediaInfo info = new StructDLL.MediaInfo
                {
                    m_Duration = 500000,
                    m_bVideoStream = 1,
                    m_defaultAudioStream = -1,
                    m_AudioStreamInfo = new StructDLL.AudioStremInfo[8],
                };
                Assert.True((bool)TestUi.Call(form, "CheckMediaInfo", info));
                // One below the bound is refused, so 500000 itself is the smallest accepted
                // duration.
                info.m_Duration = 499999;
                Assert.False((bool)TestUi.Call(form, "CheckMediaInfo", info));
                info.m_Duration = 2000000;
                // Without video, a default audio index of -1 is refused, and so is 8, one past the
                // last of the eight slots.
                info.m_bVideoStream = 0;
                Assert.False((bool)TestUi.Call(form, "CheckMediaInfo", info));
                info.m_defaultAudioStream = 8;
                Assert.False((bool)TestUi.Call(form, "CheckMediaInfo", info));
                // Once slot 0 is marked as an audio stream, the audio-only case is accepted.
                info.m_defaultAudioStream = 0;
                info.m_AudioStreamInfo[0].m_bAudioStream = 1;
                Assert.True((bool)TestUi.Call(form, "CheckMediaInfo", info));

                // The list is accepted when a name ends in a media extension, even in upper case
                // as in B.MKV; .txt and a name without an extension do not count.
                Assert.True((bool)TestUi.Call(form, "IsContains", new object[] { new[] { "a.txt", "B.MKV" } }));
                Assert.False((bool)TestUi.Call(form, "IsContains", new object[] { new[] { "a.txt", "b" } }));

                // The native call takes wide-string pointers; a missing path must come back as
                // FileNotFound with a non-empty error text.
                IntPtr name = Marshal.StringToHGlobalUni(Path.Combine(TestUi.Root, "missing.mp4"));
                IntPtr thumb = Marshal.StringToHGlobalUni(Path.Combine(TestUi.Root, "missing.bmp"));
                IntPtr result;
                int code = FuncDLL.GetMediaInfo(name, thumb, out result, 0);
                Assert.Equal(StructDLL.ResultCode.FileNotFound, (StructDLL.ResultCode)code);
                Assert.False(string.IsNullOrEmpty(StructDLL.GetErrorString((StructDLL.ResultCode)code)));
                TestUi.Close(form);
            });
        }
    }
}
