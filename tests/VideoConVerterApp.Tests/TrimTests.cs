/*
 * Drives the trim and split dialogs of a main window opened by TestUi, then checks the rows and
 * the files that conversion writes. The dialogs are modal, so each test registers a TestUi.Answer
 * before calling the button handler by reflection. That answer makes the edits and sets
 * DialogResult to close the dialog. Output folders and conversion come from ConvertTests, and
 * durations measured with ffprobe are checked against a tolerance around the expected seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using XuControlsLib;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J9 trim (TrimForm segments become sub-rows or one merged row) and J10 split, with the
    /// segment rules they rest on.
    /// </summary>
    public class TrimTests
    {
        /// <summary>
        /// Calls a private handler by name with a null sender, once per press.
        /// </summary>
        private static void Click(TrimForm f, string handler, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                TestUi.Call(f, handler, null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the trim dialog through the main window's Trim button; body edits it, and OK closes it.
        /// </summary>
        private static void Trim(MainForm form, Action<TrimForm> body)
        {
            Exception error = null;
            bool done = false;
            // The polling timer can meet the dialog again before it closes, so done lets body run
            // only on the first pass, while OK is set on every pass.
            TestUi.Answer<TrimForm>(f =>
            {
                try
                {
                    if (!done)
                    {
                        done = true;
                        body(f);
                    }
                }
                catch (Exception ex)
                {
                    // Stored rather than thrown so the dialog still gets OK and closes; the first
                    // failure is rethrown, wrapped, after TrimBtn_Click returns.
                    error = error ?? ex;
                }
                f.DialogResult = DialogResult.OK;
            });
            TestUi.Call(form, "TrimBtn_Click", null, EventArgs.Empty);
            if (error != null)
            {
                throw new Exception("in the trim dialog", error);
            }
        }

        /// <summary>
        /// Types into the split length box as a user does; returns what it showed before.
        /// </summary>
        private static string Type(SplitForm f, string text)
        {
            // Goes through the TextBox inside the form's single NumericUpDown, so the length
            // arrives as typed text rather than through Value.
            TextBox box = f.Controls.OfType<NumericUpDown>().Single().Controls.OfType<TextBox>().Single();
            string shown = box.Text;
            box.Text = text;
            return shown;
        }

        [Fact]
        public void KeptSegmentsBecomeSubRowsThatConvertToTheirSpansAndMergeMakesOneFile()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("trim");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("trim.mp4", 6));
                PlayListItem parent = form.playListView.ItemsList[0];

                Trim(form, f =>
                {
                    Assert.Equal(1, f.TrimItemsListView.Count);
                    // The duration checks below show these steps leave a first segment of about 2
                    // s and a second of about 3 s from the 6 s clip.
                    Click(f, "SetEndTimeDownBtn_Click", 4);
                    Click(f, "SetEndTimeOkBtn_Click");
                    Click(f, "AddClipBtn_Click");
                    Click(f, "SetStartTimeUpBtn_Click", 3);
                    Click(f, "SetStartTimeOkBtn_Click");
                    Assert.Equal(2, f.TrimItemsListView.Count);
                });
                List<PlayListItem> rows = form.playListView.ItemsList;
                Assert.Equal(3, rows.Count);
                // Trimming hides the source row and adds one sub-row per segment, each linked back
                // through GroupParentItem.
                Assert.False(parent.Visible);
                Assert.Equal(new[] { "trim_segment01", "trim_segment02" }, rows.Skip(1).Select(r => r.VideoOutName).ToArray());
                Assert.All(rows.Skip(1), r => Assert.Same(parent, r.GroupParentItem));

                ConvertTests.Convert(form);
                // Each sub-row converts to its own file covering only its span.
                Assert.Equal(2, Directory.GetFiles(output).Length);
                Assert.InRange(ConvertTests.Seconds(Path.Combine(output, "trim_segment01.mp4")), 1.8, 2.3);
                Assert.InRange(ConvertTests.Seconds(Path.Combine(output, "trim_segment02.mp4")), 2.8, 3.3);

                output = ConvertTests.NewOutput("trim-merge");
                Trim(form, f =>
                {
                    Assert.Equal(2, f.TrimItemsListView.Count);
                    // With merge checked, the sub-rows go away and the parent row itself, flagged
                    // IsMerge, converts to one file named after the source.
                    TestUi.Field<CheckBox>(f, "mergeFilesCheck").Checked = true;
                });
                Assert.Single(form.playListView.ItemsList);
                Assert.True(parent.Visible && parent.IsMerge);
                ConvertTests.Convert(form);
                Assert.Equal(new[] { Path.Combine(output, "trim.mp4") }, Directory.GetFiles(output));
                // About 5 s: the 2 s and 3 s segments joined.
                Assert.InRange(ConvertTests.Seconds(Path.Combine(output, "trim.mp4")), 4.8, 5.4);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void SplitWritesPiecesOfTheTypedLengthAndZeroClearsIt()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("split");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("split.mp4", 6));
                TestUi.Answer<SplitForm>(f =>
                {
                    Type(f, "2");
                    f.DialogResult = DialogResult.OK;
                });
                TestUi.Call(form, "SplitBtn_Click", null, EventArgs.Empty);
                // The typed length is stored in m_SplitTime, here 2.
                Assert.Equal(2, form.playListView.ItemsList[0].ItemConfigInfo.ConvertOptionInfo.m_SplitTime);

                ConvertTests.Convert(form);
                string[] files = Directory.GetFiles(output).OrderBy(p => p).ToArray();
                // A 6 s clip cut every 2 s gives three pieces numbered from 001.
                Assert.Equal(new[] { "split_001.mp4", "split_002.mp4", "split_003.mp4" }, files.Select(Path.GetFileName).ToArray());
                Assert.All(files, p => Assert.InRange(ConvertTests.Seconds(p), 1.8, 2.3));
                // Converting again into the same folder keeps the first pieces and writes a second
                // set with a (1) suffix, six files in all.
                ConvertTests.Convert(form);
                Assert.Equal(6, Directory.GetFiles(output).Length);
                Assert.True(File.Exists(Path.Combine(output, "split(1)_003.mp4")));

                // A cancelled dialog must not apply the typed 5; the next dialog still shows 2.
                TestUi.Answer<SplitForm>(f =>
                {
                    Type(f, "5");
                    f.DialogResult = DialogResult.Cancel;
                });
                TestUi.Call(form, "SplitBtn_Click", null, EventArgs.Empty);
                string shown = null;
                TestUi.Answer<SplitForm>(f =>
                {
                    // Type returns the text shown before typing, which is the stored length.
                    shown = Type(f, "0");
                    f.DialogResult = DialogResult.OK;
                });
                TestUi.Call(form, "SplitBtn_Click", null, EventArgs.Empty);
                Assert.Equal("2", shown);
                // Typing zero and pressing OK clears the split.
                Assert.Equal(0, form.playListView.ItemsList[0].ItemConfigInfo.ConvertOptionInfo.m_SplitTime);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void SegmentsKeepAMinimumLengthWithinTheClipTakeFreshNamesAndTheLastOneResetsToTheWholeClip()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("rules.mp4", 6));
                PlayListItem parent = form.playListView.ItemsList[0];
                // Segment times use the same units as MediaEndPos.
                long end = parent.ItemConfigInfo.MediaItemInfo.MediaEndPos;

                Trim(form, f =>
                {
                    TrimListView list = f.TrimItemsListView;
                    Assert.Equal(end, list.MediaLength);
                    // An end past the clip is clamped to the clip length while the start is kept.
                    TestUi.Call(f, "SetTimespan", 1000000L, end + 5000000L);
                    Assert.Equal(new[] { 1000000L, end }, new[] { list.SelectedItem.StartTime, list.SelectedItem.EndTime });
                    // Moving the start to just before the end is refused, so the start stays
                    // 1000000.
                    TestUi.Call(f, "SetTimespan", end - 1000000L, -1L);
                    Assert.Equal(1000000L, list.SelectedItem.StartTime);
                    Click(f, "SetStartTimeDownBtn_Click", 3);
                    // Stepping the start down stops at zero.
                    Assert.Equal(0, f.StartTimeForSetTemp);
                    Click(f, "SetEndTimeDownBtn_Click", 9);
                    // Nine steps down leave the end at 2000000 rather than reaching the start.
                    Assert.Equal(2000000, f.EndTimeForSetTemp);

                    Click(f, "AddClipBtn_Click", 2);
                    // Segment names are not reused: after segment03 is deleted, the next one added
                    // is segment04.
                    Assert.Equal("rules_segment03", list.SelectedItem.ItemName);
                    Click(f, "DelClipBtn_Click");
                    Click(f, "AddClipBtn_Click");
                    Assert.Equal("rules_segment04", list.SelectedItem.ItemName);
                    Assert.Equal(3, list.Count);

                    // Deleting every segment leaves a single segment01 that spans the whole clip
                    // again.
                    Click(f, "DelClipBtn_Click", 3);
                    Assert.Equal(1, list.Count);
                    Assert.Equal("rules_segment01", list.SelectedItem.ItemName);
                    Assert.Equal(new[] { 0L, end }, new[] { list.SelectedItem.StartTime, list.SelectedItem.EndTime });
                    // With no segment selected, the clip button does nothing.
                    list.SelectedItem = null;
                    Click(f, "PlayClipBtn_Click");
                });
                // Keeping only the whole-clip segment leaves the parent row visible, with one
                // timespan ending at the clip end.
                Assert.Single(form.playListView.ItemsList);
                Assert.True(parent.Visible);
                VideoTimespan kept = Assert.Single(parent.MediaTimespans);
                Assert.Equal(end, kept.EndTime);
                TestUi.Close(form);
            });
        }
    }
}
