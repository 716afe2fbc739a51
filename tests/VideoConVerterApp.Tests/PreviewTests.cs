/*
 * Preview is driven through the main window's XuImageButton controls. It is checked on the shared
 * static VideoPlay.VideoPlayer, the play_Bar progress bar and the time label. Positions are in
 * microseconds, so a 3-second clip gives a MaxValue near 3,000,000. A capture is found by listing
 * SnapShotDir before and after the click. Because the player outlives each form, handlers added to
 * it are removed in finally, and every test closes its window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J8 preview: play, pause, stop, progress, loop, capture and the snapshot folder.
    /// </summary>
    public class PreviewTests
    {
        private static VideoPlay.Player Player
        {
            get { return VideoPlay.VideoPlayer; }
        }

        /// <summary>
        /// Clicks a button as the user does (a toggle flips its state first).
        /// </summary>
        private static void Click(object form, string button)
        {
            // The button is found by its private field name, and OnClick is called directly so the
            // button's own click handling runs.
            TestUi.Call(TestUi.Field<XuImageButton>(form, button), "OnClick", EventArgs.Empty);
        }

        [Fact]
        public void PlayMovesTheProgressCaptureWritesAFrameAndStopResets()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("preview.mp4", 3));
                PlayProgressBar bar = TestUi.Field<PlayProgressBar>(form, "play_Bar");
                Control time = TestUi.Field<Control>(form, "PlayerTimeLab");
                string snapshots = ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.SnapShotDir;
                // Existing files are listed first so the new snapshot can be told apart from
                // earlier ones.
                List<string> before = new List<string>(Directory.GetFiles(snapshots));

                Click(form, "PlayBtn");
                Assert.Equal(VideoPlay.PlayerState.IsPlaying, Player.PlayState);
                Assert.True(TestUi.Field<XuImageButton>(form, "PlayBtn").BtnState);
                Assert.True(TestUi.Field<Control>(form, "CaptureBtn").Enabled);
                // Waits up to 5 s for playback to pass 1 s of the 3-second clip.
                Assert.True(TestUi.WaitFor(() => bar.Value > 1000000, 5000));
                Assert.InRange(bar.MaxValue, 2900000, 3100000);
                // The label reads elapsed/total as hh:mm:ss. Past one second the elapsed part
                // reads 01 or 02, and the text must fit within the label's width.
                Assert.Matches("^00:00:0[12]/00:00:03$", time.Text);
                Assert.InRange(time.PreferredSize.Width, 1, time.Width);

                Click(form, "CaptureBtn");
                // There is no waiting here: the snapshot file is expected to exist as soon as the
                // capture click returns.
                string[] shots = Directory.GetFiles(snapshots);
                Assert.Equal(before.Count + 1, shots.Length);
                string shot = Array.Find(shots, f => !before.Contains(f));
                Assert.Equal("320\n240", TestUi.Probe(shot, "stream=width,height"));

                Click(form, "StopBtn");
                Assert.Equal(VideoPlay.PlayerState.Default, Player.PlayState);
                Assert.Equal(0, bar.Value);
                Assert.Equal("00:00:00/00:00:00", time.Text);
                Assert.False(TestUi.Field<XuImageButton>(form, "PlayBtn").BtnState);
                Assert.False(TestUi.Field<Control>(form, "CaptureBtn").Enabled);

                string log = Path.Combine(TestUi.Root, "VideoConVerterApp-stubs.log");
                File.Delete(log);
                // Opening the snapshot folder is expected to appear in the stub log as an explorer
                // launch on that folder.
                Click(form, "OpenPicBtn");
                Assert.True(TestUi.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("explorer.exe " + snapshots)));
                TestUi.Close(form);
            });
        }

        [Fact]
        public void PauseKeepsThePositionAndTheEndRestartsThePreview()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("loop.mp4", 2));
                PlayProgressBar bar = TestUi.Field<PlayProgressBar>(form, "play_Bar");
                List<VideoPlay.PlayerState> states = new List<VideoPlay.PlayerState>();
                // The handler is added after the first play, so states holds only later
                // transitions. It is removed in finally because the static player would otherwise
                // keep it into later tests.
                EventHandler record = (s, e) => states.Add(Player.PlayState);
                try
                {
                    Click(form, "PlayBtn");
                    Player.PlayStateChanged += record;
                    Assert.True(TestUi.WaitFor(() => bar.Value > 300000, 5000));
                    Click(form, "PlayBtn");
                    Assert.Equal(VideoPlay.PlayerState.IsPausing, Player.PlayState);
                    long paused = Player.GetCurrentTime(), shown = bar.Value;
                    // The condition never holds, so this waits the full 500 ms. Neither the player
                    // position nor the bar may move while paused.
                    TestUi.WaitFor(() => false, 500);
                    Assert.Equal(paused, Player.GetCurrentTime());
                    Assert.Equal(shown, bar.Value);

                    Click(form, "PlayBtn");
                    Assert.Equal(VideoPlay.PlayerState.IsPlaying, Player.PlayState);
                    // Resuming continues within 0.2 s of the paused position instead of
                    // restarting.
                    Assert.InRange(Player.GetCurrentTime(), paused, paused + 200000);

                    // At the end of the 2-second clip a Finished state must be seen, after which
                    // the preview restarts. The last recorded state is IsPlaying, the position is
                    // back within the first second, and the bar moves again.
                    Assert.True(TestUi.WaitFor(() => states.Contains(VideoPlay.PlayerState.Finished), 5000));
                    Assert.Equal(VideoPlay.PlayerState.IsPlaying, Player.PlayState);
                    Assert.Equal(VideoPlay.PlayerState.IsPlaying, states[states.Count - 1]);
                    Assert.InRange(Player.GetCurrentTime(), 0, 1000000);
                    Assert.True(TestUi.Field<XuImageButton>(form, "PlayBtn").BtnState);
                    Assert.True(TestUi.WaitFor(() => bar.Value > 200000, 5000));
                }
                finally
                {
                    Player.PlayStateChanged -= record;
                }
                TestUi.Close(form);
            });
        }

        [Fact]
        public void AMergedRowPlaysItsKeptSegmentsAndADragSeeksWhereCaptureTakesTheFrame()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                string clip = TestUi.Clip("merged.mp4", 4);
                TestUi.AddFiles(form, clip);
                PlayListItem row = form.playListView.ItemsList[0];
                StructDLL.MediaItem info = row.ItemConfigInfo.MediaItemInfo;
                // The fade lengths are set on a local value that is then written back to the row.
                info.FadeIn_length = 1;
                info.FadeOut_length = 2;
                row.ItemConfigInfo.MediaItemInfo = info;
                row.IsMerge = true;
                // There are three 1-second segments and the middle one is not kept, so the merged
                // preview plays a then c and MaxValue is 2,000,000. The fade-in stays on the first
                // item, the fade-out moves to the last, and the second item starts at 2,000,000 in
                // the source.
                row.MediaTimespans = new List<VideoTimespan>
                {
                    new VideoTimespan(0, 1000000, "a"), new VideoTimespan(1000000, 2000000, "b") { IsSave = false },
                    new VideoTimespan(2000000, 3000000, "c"),
                };
                PlayProgressBar bar = TestUi.Field<PlayProgressBar>(form, "play_Bar");

                Click(form, "PlayBtn");
                Assert.Equal(2000000, bar.MaxValue);
                Assert.Equal(new[] { 1, 0 }, new[] { Player.getItem(0).FadeIn_length, Player.getItem(0).FadeOut_length });
                Assert.Equal(new[] { 0, 2 }, new[] { Player.getItem(1).FadeIn_length, Player.getItem(1).FadeOut_length });
                Assert.Equal(2000000, Player.getItem(1).MediaStartPos);

                Click(form, "PlayBtn");
                Assert.Equal(VideoPlay.PlayerState.IsPausing, Player.PlayState);
                // Pressing and releasing at three quarters of the bar seeks to about 0.75 ×
                // 2,000,000 = 1,500,000. The range allows for pixel rounding, and the player must
                // land on the bar's value.
                TestUi.Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, bar.ElementOffset_X + bar.ProgressWidth * 3 / 4, 5, 0));
                TestUi.Call(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, bar.ElementOffset_X + bar.ProgressWidth * 3 / 4, 5, 0));
                Assert.InRange(bar.Value, 1300000, 1700000);
                Assert.Equal(bar.Value, Player.GetCurrentTime());

                string snapshots = ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.SnapShotDir;
                List<string> before = new List<string>(Directory.GetFiles(snapshots));
                Click(form, "CaptureBtn");
                string shot = Array.Find(Directory.GetFiles(snapshots), f => !before.Contains(f));
                // That merged time falls in segment c, which starts at 1,000,000 in the preview
                // but at 2,000,000 in the source. The source time is therefore the value plus
                // 1,000,000: 1,500,000 gives 2.500000 seconds, expected as the -ss argument in the
                // engine log line that names the snapshot.
                string at = ((bar.Value + 1000000) / 1e6).ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture);
                Assert.Contains("'-ss' '" + at + "' '-i' '" + clip + "'", Array.Find(File.ReadAllLines("/tmp/VideoEngine.log"), l => l.Contains(shot)));
                TestUi.Close(form);
            });
        }

        [Fact]
        public void TheEditDialogTakesThePlayerItsPreviewLoopsAndTheMainWindowPlaysAgainAfter()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("handover.mp4", 1));
                PlayProgressBar bar = TestUi.Field<PlayProgressBar>(form, "play_Bar");
                Click(form, "PlayBtn");
                bool answered = false, looped = false, playing = false;
                VideoPlay.PlayerState atOpen = VideoPlay.PlayerState.Default;
                TestUi.Answer<AdjustmentForm>(f =>
                {
                    // The flag makes the answer run only once, even if another edit dialog is
                    // offered to it.
                    if (answered)
                    {
                        return;
                    }
                    answered = true;
                    // The state counts only if the player's progress bar is the dialog's track
                    // bar, showing that the dialog took the player over. Otherwise Default makes
                    // the later assert fail.
                    atOpen = Player.PlayProgress == TestUi.Field<PlayProgressBar>(f, "VideoTrack_TBar") ? Player.PlayState : VideoPlay.PlayerState.Default;
                    PlayProgressBar track = TestUi.Field<PlayProgressBar>(f, "VideoTrack_TBar");
                    long last = 0;
                    // A drop in the track value below the previous one marks a loop back to the
                    // start.
                    EventHandler record = (s, e) => { looped |= track.Value < last; last = track.Value; };
                    track.ValueChanged += record;
                    TestUi.WaitFor(() => looped, 5000);
                    track.ValueChanged -= record;
                    playing = Player.PlayState == VideoPlay.PlayerState.IsPlaying && TestUi.Field<XuImageButton>(f, "PlayBtn").BtnState;
                    f.DialogResult = DialogResult.Cancel;
                });
                // After the dialog is cancelled, the player is left stopped and unbound, and the
                // next Play binds it to the main bar again.
                TestUi.Call(form, "EditBtn_Click", null, EventArgs.Empty);

                Assert.True(answered);
                Assert.Equal(VideoPlay.PlayerState.IsPlaying, atOpen);
                Assert.True(looped);
                Assert.True(playing);
                Assert.Equal(VideoPlay.PlayerState.Default, Player.PlayState);
                Assert.Null(Player.PlayProgress);
                Click(form, "PlayBtn");
                Assert.Same(bar, Player.PlayProgress);
                Assert.True(TestUi.WaitFor(() => bar.Value > 200000, 5000));
                TestUi.Close(form);
            });
        }

        [Fact]
        public void AnUnplayableFileResetsThePlayButtonWithTheEnginesMessage()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                string gone = Path.Combine(TestUi.Root, "gone-preview.mp4");
                // The file is copied and then deleted, so the row is added for an existing file
                // that is gone by the time Play is pressed. The toggle must then be reset.
                File.Copy(TestUi.Clip("unplayable.mp4", 1), gone, true);
                TestUi.AddFiles(form, gone);
                File.Delete(gone);
                string said = null;
                TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.OK; });

                Click(form, "PlayBtn");
                Assert.Equal("The file does not exist.", said);
                Assert.False(TestUi.Field<XuImageButton>(form, "PlayBtn").BtnState);
                Assert.Equal(VideoPlay.PlayerState.Default, Player.PlayState);
                TestUi.Close(form);
            });
        }
    }
}
