/*
 * Runs whole conversions from MainForm and checks the written files by probing them. NewOutput
 * points the shared user options at a fresh folder. Convert presses the Convert button and waits
 * up to 120000 ms until the manager is idle and the button is enabled again. It then gives the
 * finish question one more second to be answered. The tests cover one file per row in each row's
 * own profile, a merge into a single file, and a stopped run followed by a run with one vanished
 * source.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J13 convert (merge, stop, a failing row) and J12 the output folder.
    /// </summary>
    public class ConvertTests
    {
        /// <summary>
        /// A fresh output folder for the test.
        /// </summary>
        public static string NewOutput(string name)
        {
            string dir = Path.Combine(TestUi.Root, "out-" + name);
            Directory.CreateDirectory(dir);
            // The option is shared by every later conversion in the process, so each test sets its
            // own folder before converting.
            ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath = dir;
            return dir;
        }

        /// <summary>
        /// Starts the conversion as the Convert button does and waits for its end; returns what
        /// the finish question said, or null when it was not asked.
        /// </summary>
        public static string Convert(MainForm form, DialogResult answer = DialogResult.No)
        {
            string said = null;
            // Registered before the click because the finish question only opens when the run
            // ends; the answer records the text and replies with answer.
            TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = answer; });
            TestUi.Call(form, "StartConverterBtn_Click", null, EventArgs.Empty);
            // Fails the test unless, within 120000 ms, the manager reports idle and the Convert
            // button is usable again.
            Assert.True(TestUi.WaitFor(() => !ConverterManager.IsConverting && TestUi.Field<Control>(form, "StartConverterBtn").Enabled, 120000));
            // A short extra wait: when no question is asked, said stays null and null is returned,
            // which the stop test checks.
            TestUi.WaitFor(() => said != null, 1000);
            return said;
        }

        public static double Seconds(string path)
        {
            // The probe gives the duration as text with a dot decimal, so it is parsed with the
            // invariant culture.
            return double.Parse(TestUi.Probe(path, "format=duration"), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ConvertingWritesEachRowInItsProfileAndOffersTheFolder()
        {
            TestUi.Run(() =>
            {
                string output = NewOutput("each");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("conv1.mov", 2), TestUi.Clip("conv2.mkv", 3));
                // Profile 201 makes the second row an mp3, so the run writes conv1.mp4 and
                // conv2.mp3.
                form.playListView.ItemsList[1].ConverterTypeId = 201;
                // Deleting the log first means the later wait can only see an entry written by
                // this run.
                File.Delete(Path.Combine(TestUi.Root, "VideoConVerterApp-stubs.log"));

                // Answering Yes must open the output folder, which appears as an explorer.exe line
                // in the log.
                Assert.Equal("Conversion finished! Open the folder now?", Convert(form, DialogResult.Yes));
                string mp4 = Path.Combine(output, "conv1.mp4"), mp3 = Path.Combine(output, "conv2.mp3");
                Assert.Equal("h264", TestUi.Probe(mp4, "stream=codec_name", "v:0"));
                Assert.InRange(Seconds(mp4), 1.8, 2.3);
                Assert.Equal("mp3", TestUi.Probe(mp3, "stream=codec_name", "a:0"));
                // An empty probe of the v streams shows that the mp3 carries no video.
                Assert.Equal("", TestUi.Probe(mp3, "stream=codec_name", "v"));
                Assert.InRange(Seconds(mp3), 2.8, 3.3);
                Assert.All(form.playListView.ItemsList, row => Assert.Equal(ConvertStates.DEFAULT, row.ConvertState));
                Assert.True(TestUi.WaitFor(() => File.Exists(Path.Combine(TestUi.Root, "VideoConVerterApp-stubs.log"))));
                Assert.Contains("explorer.exe " + output, File.ReadAllText(Path.Combine(TestUi.Root, "VideoConVerterApp-stubs.log")));
                TestUi.Close(form);
            });
        }

        [Fact]
        public void MergingWritesOneFileOfAllRowsAndPutsTheRowsBack()
        {
            TestUi.Run(() =>
            {
                string output = NewOutput("merge");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("merge1.mp4", 2), TestUi.Clip("merge2.mp4", 3));
                // Checking merge must also check apply-to-all.
                TestUi.Field<CheckBox>(form, "mergeFilesCheck").Checked = true;
                Assert.True(TestUi.Field<CheckBox>(form, "applyToAllCheck").Checked);

                Convert(form);
                // The folder holds only the merged file, about 2 + 3 s long (4.8 to 5.4 s), and
                // the list keeps both rows.
                Assert.Equal(new[] { Path.Combine(output, "Merge Video.mp4") }, Directory.GetFiles(output));
                Assert.InRange(Seconds(Path.Combine(output, "Merge Video.mp4")), 4.8, 5.4);
                Assert.Equal(2, form.playListView.ItemsList.Count);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void StopEndsTheRunAndAFailingRowLeavesTheOthersConverted()
        {
            TestUi.Run(() =>
            {
                string output = NewOutput("stop");
                MainForm form = TestUi.OpenMainForm();
                string missing = Path.Combine(TestUi.Root, "gone.mp4");
                // gone.mp4 is a real clip while it is added and is deleted afterwards, so it
                // passes the add check and fails only at conversion.
                File.Copy(TestUi.Clip("stop1.mp4", 2), missing, true);
                // The 40 s first clip keeps the run busy long enough for the stop to land while
                // that row is CONVERTING.
                TestUi.AddFiles(form, TestUi.Clip("long.mp4", 40), TestUi.Clip("stop2.mp4", 2), missing, TestUi.Clip("stop3.mp4", 2));
                File.Delete(missing);

                TestUi.Answer<ShowMessage.MsgBox>(b => b.DialogResult = DialogResult.OK);
                TestUi.Call(form, "StartConverterBtn_Click", null, EventArgs.Empty);
                PlayListItem first = form.playListView.ItemsList[0];
                Assert.True(TestUi.WaitFor(() => first.ConvertState == ConvertStates.CONVERTING));
                TestUi.Call(form, "StopConvertAllBtn_Click", null, EventArgs.Empty);
                Assert.True(TestUi.WaitFor(() => !ConverterManager.IsConverting, 60000));
                // A stopped run is not a success and never reaches stop2.
                Assert.False(ConverterManager.IsSuccess);
                Assert.False(File.Exists(Path.Combine(output, "stop2.mp4")));

                // With the long row removed, the second run converts stop2 and stop3 around the
                // missing file. No finish question is asked, and the run still counts as failed.
                form.playListView.SelectedItem = first;
                TestUi.Call(form, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Null(Convert(form));
                Assert.False(ConverterManager.IsSuccess);
                Assert.True(File.Exists(Path.Combine(output, "stop2.mp4")));
                Assert.False(File.Exists(Path.Combine(output, "gone.mp4")));
                Assert.True(File.Exists(Path.Combine(output, "stop3.mp4")));
                TestUi.Close(form);
            });
        }
    }
}
