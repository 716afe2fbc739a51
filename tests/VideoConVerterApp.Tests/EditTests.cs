/*
 * Checks the edit dialog opened from MainForm. Values set in it are stored on the row's media item
 * when OK is pressed, Exit leaves the rows unchanged, and a conversion applies the stored edits to
 * the output. Edit registers an answer that acts on the first showing only, and then clicks the
 * button that runs the modal dialog. Ctl and Click reach private controls and their click handlers
 * by name. Results are measured with ffmpeg: frame size through TestUi.Probe, single pixels with
 * Pixel, and loudness with MeanVolume.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J11 edit: AdjustmentForm's edits, stored on OK and applied by the conversion.
    /// </summary>
    public class EditTests
    {
        /// <summary>The mean volume in dB, from ffmpeg's volumedetect.</summary>
        private static double MeanVolume(string path)
        {
            // volumedetect reports on standard error, so that stream is read to the end before
            // waiting, and the mean_volume figure is parsed with the invariant culture.
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-nostdin -i \"" + path + "\" -af volumedetect -f null -")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process p = Process.Start(info))
            {
                string log = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return double.Parse(Regex.Match(log, @"mean_volume: (-?[0-9.]+) dB").Groups[1].Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The red, green and blue of one pixel of the frame at half a second.</summary>
        private static byte[] Pixel(string path, int x, int y)
        {
            // Seeks to 0.5 s, converts one frame to rgb24 and crops a 1 x 1 box at x, y, so the
            // raw output is three bytes: red, green, blue.
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-nostdin -v error -ss 0.5 -i \"" + path + "\" -frames:v 1 -vf format=rgb24,crop=1:1:" + x + ":" + y + " -f rawvideo -pix_fmt rgb24 -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(info))
            {
                MemoryStream pixel = new MemoryStream();
                p.StandardOutput.BaseStream.CopyTo(pixel);
                p.WaitForExit();
                return pixel.ToArray();
            }
        }

        /// <summary>Opens the edit dialog as the Edit button does; edit runs on the shown dialog.</summary>
        private static void Edit(MainForm form, Action<AdjustmentForm> edit)
        {
            bool shown = false;
            // Acting only on the first call keeps a repeating answer from editing the dialog again
            // while it closes.
            TestUi.Answer<AdjustmentForm>(f => { if (!shown) { shown = true; edit(f); } });
            TestUi.Call(form, "EditBtn_Click", null, EventArgs.Empty);
            Assert.True(shown);
        }

        private static T Ctl<T>(AdjustmentForm f, string name)
        {
            return TestUi.Field<T>(f, name);
        }

        private static void Click(AdjustmentForm f, string button)
        {
            // Handlers are found by the pattern button + "_Click", and the control itself is
            // passed as sender.
            TestUi.Call(f, button + "_Click", Ctl<object>(f, button), EventArgs.Empty);
        }

        [Fact]
        public void EditCropsRotatesLowersTheVolumeAndMarksTheConversion()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("edit");
                MainForm form = TestUi.OpenMainForm();
                // Left half white, right half black: a turn to the right brings the white to the top.
                string clip = TestUi.Media("edit.mp4", "-f lavfi -i color=white:s=320x240:r=25:d=2,drawbox=x=160:w=160:h=240:c=black:t=fill" +
                    " -f lavfi -i sine=frequency=440:duration=2 -shortest -c:v libx264 -pix_fmt yuv420p -c:a aac");
                TestUi.AddFiles(form, clip);
                int pages = 0;
                bool glasses = false;

                Edit(form, f =>
                {
                    // Taking 20 off each side of 320 x 240 leaves a crop of 280 x 200 at 20, 20.
                    foreach (string side in new[] { "LeftNum", "RightNum", "TopNum", "BottomNum" })
                    {
                        Ctl<NumericUpDown>(f, side).Value = 20;
                    }
                    // A right turn is stored as ROTATE_ANGLE_270 and makes the output 200 wide and
                    // 280 high.
                    Click(f, "ClockwiseVideoBtn");
                    Ctl<PlayProgressBar>(f, "Volume_Track").Value = 50;
                    NewRadioButton text = Ctl<NewRadioButton>(f, "rbTextType");
                    text.Checked = true;
                    // Checking the text radio and running its click handler selects a text
                    // watermark.
                    TestUi.Call(f, "rbNone_Click", text, EventArgs.Empty);
                    Ctl<TextBox>(f, "WaterText").Text = "brileDex";
                    // Every tab shows its page in the one place, in front.
                    Panel crop = Ctl<Panel>(f, "TabCropPanel");
                    // Each entry is a button name, or button:panel when the two differ. A page
                    // counts when it is visible, at the crop page's location and first in its
                    // parent's control order, so all six must count.
                    foreach (string tab in new[] { "Effect", "3DEffect", "AudioEffect", "Watermark", "Tran:Transition", "Crop" })
                    {
                        Click(f, "Tab" + tab.Split(':')[0] + "Btn");
                        Panel page = Ctl<Panel>(f, "Tab" + tab.Substring(tab.IndexOf(':') + 1) + "Panel");
                        pages += page.Visible && page.Location == crop.Location && page.Parent.Controls.GetChildIndex(page) == 0 ? 1 : 0;
                    }
                    glasses = Ctl<NewCombobox>(f, "EffectBox_3d").ShowImage;
                    Click(f, "OkBtn");
                });
                Assert.Equal(6, pages);
                Assert.True(glasses);
                StructDLL.MediaItem item = form.playListView.ItemsList[0].ItemConfigInfo.MediaItemInfo;
                Assert.Equal(new[] { 20, 20, 280, 200 }, new[] { item.CropX, item.CropY, item.CropW, item.CropH });
                Assert.Equal(StructDLL.RotateAngles.ROTATE_ANGLE_270, item.RotateAngle);
                // A volume bar value of 50 is stored as 0.5.
                Assert.Equal(0.5f, item.Volume);
                Assert.Equal(StructDLL.Water_Type.WATERMARK_TYPE_TEXT, item.WaterMarkInfo.watermartType);
                Assert.Equal("brileDex", item.WaterMarkInfo.waterText);

                ConvertTests.Convert(form);
                string mp4 = Path.Combine(output, "edit.mp4");
                Assert.Equal("200\n280", TestUi.Probe(mp4, "stream=width,height", "v:0").Replace("\r", ""));
                // White at (100, 60) and black at (100, 220) of the 200 x 280 output show that the
                // white left half turned to the top.
                Assert.Equal(new[] { true, false }, new[] { Pixel(mp4, 100, 60)[0] > 128, Pixel(mp4, 100, 220)[0] > 128 });
                // Half volume is 6 dB less; the mono tone spread over the profile's two channels
                // loses another 3 dB.
                Assert.InRange(MeanVolume(clip) - MeanVolume(mp4), 8.0, 10.0);
                // The last engine log line that names the output is the command that was run, and
                // it must carry the watermark text.
                string command = Array.FindLast(File.ReadAllLines("/tmp/VideoEngine.log"), l => l.Contains(mp4));
                Assert.Contains(":text=brileDex:", command);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void OkRoundsOddCropsCapsFadesAndScalesTheWatermarkToAllWhileCancelKeepsTheRows()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("rules1.mp4", 2), TestUi.Clip("rules2.mkv", 2));
                var rows = form.playListView.ItemsList;
                form.playListView.SelectedItem = rows[0];

                Edit(form, f =>
                {
                    // With right and bottom left at 0, the crop is 320 − 21 = 299 by 240 − 11 =
                    // 229, which OK rounds down to the even 298 x 228.
                    Ctl<NumericUpDown>(f, "LeftNum").Value = 21;
                    Ctl<NumericUpDown>(f, "TopNum").Value = 11;
                    NewRadioButton text = Ctl<NewRadioButton>(f, "rbTextType");
                    text.Checked = true;
                    TestUi.Call(f, "rbNone_Click", text, EventArgs.Empty);
                    Ctl<TextBox>(f, "WaterText").Text = " brileDex ";
                    // The preview reports the mark's box: left 100, top 50, 60 x 30.
                    TestUi.Call(f, "SetWatermarkInfoByDll", (100 << 16) | 50, (60 << 16) | 30);
                    // Apply to all copies the watermark, but not the crop, to the second row.
                    Click(f, "ApplytoallBtn");
                    // These bar values are not stored as given; for the 2 s clip they become 2, 0,
                    // 1 and 1.
                    Ctl<PlayProgressBar>(f, "VolumeFadeIn_Track").Value = 500;
                    Ctl<PlayProgressBar>(f, "VolumeFadeOut_Track").Value = 300;
                    Ctl<PlayProgressBar>(f, "TranFadeIn_Track").Value = 100;
                    Ctl<PlayProgressBar>(f, "TranFadeOut_Track").Value = 900;
                    Click(f, "OkBtn");
                });
                StructDLL.MediaItem first = rows[0].ItemConfigInfo.MediaItemInfo, second = rows[1].ItemConfigInfo.MediaItemInfo;
                Assert.Equal(new[] { 21, 11, 298, 228 }, new[] { first.CropX, first.CropY, first.CropW, first.CropH });
                Assert.Equal(new long[] { 2, 0, 1, 1 }, new long[] { first.FadeIn_length, first.FadeOut_length, first.Video_FadeIn_len, first.Video_FadeOut_len });
                // The box keeps its place and size relative to each row's crop (299 x 229 at 21,11 here, all of 320 x 240 there).
                StructDLL.WatermarkInfo mark = second.WaterMarkInfo;
                // In the first crop the box sits at 79, 39 of 299 x 229; scaled to 320 x 240 and
                // truncated, 79·320/299 gives 84, 39·240/229 gives 40, 60·320/299 gives 64 and
                // 30·240/229 gives 31.
                Assert.Equal(new[] { 84, 40, 64, 31 }, new[] { mark.water_X, mark.water_Y, mark.water_W, mark.water_H });
                // The surrounding spaces of the typed text are trimmed.
                Assert.Equal("brileDex", mark.waterText);
                Assert.Equal(2, rows[1].ItemConfigInfo.WatermarkSelect);
                Assert.Equal(new[] { 0, 0, 320, 240 }, new[] { second.CropX, second.CropY, second.CropW, second.CropH });

                decimal shownLeft = 0;
                int barHandlers = 0;
                Edit(form, f =>
                {
                    // The second opening must show the stored left crop, and the bar's
                    // ValueChanged must hold a single handler.
                    shownLeft = Ctl<NumericUpDown>(f, "LeftNum").Value;
                    // The first opening's handler went with its close: the bar is heard once.
                    barHandlers = TestUi.Field<EventHandler>(Ctl<PlayProgressBar>(f, "VideoTrack_TBar"), "ValueChanged").GetInvocationList().Length;
                    Click(f, "ClockwiseVideoBtn");
                    Ctl<PlayProgressBar>(f, "Volume_Track").Value = 200;
                    Ctl<NumericUpDown>(f, "LeftNum").Value = 41;
                    // After these changes, Exit must leave both rows' items equal to the values
                    // stored before.
                    Click(f, "ExitBtn");
                });
                Assert.Equal(21, shownLeft);
                Assert.Equal(1, barHandlers);
                Assert.Equal(first, rows[0].ItemConfigInfo.MediaItemInfo);
                Assert.Equal(second, rows[1].ItemConfigInfo.MediaItemInfo);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void AnOpaqueImageWatermarkLandsOnItsBoxInsideTheCrop()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("mark");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Media("black.mp4", "-f lavfi -i color=black:s=320x240:r=25:d=1 -f lavfi -i sine=duration=1 -shortest -c:v libx264 -pix_fmt yuv420p -c:a aac"));
                StructDLL.MediaItem item = form.playListView.ItemsList[0].ItemConfigInfo.MediaItemInfo;
                StructDLL.WatermarkInfo mark = item.WaterMarkInfo;
                // A red 40 x 20 image is set on the row before editing, so the image watermark has
                // a file to use.
                mark.imagePath = TestUi.Media("mark.png", "-f lavfi -i color=red:s=40x20 -frames:v 1");
                item.WaterMarkInfo = mark;
                form.playListView.ItemsList[0].ItemConfigInfo.MediaItemInfo = item;

                Edit(form, f =>
                {
                    // Cropping 60 from the left and 40 from the top leaves a picture of 260 x 200.
                    Ctl<NumericUpDown>(f, "LeftNum").Value = 60;
                    Ctl<NumericUpDown>(f, "TopNum").Value = 40;
                    NewRadioButton image = Ctl<NewRadioButton>(f, "rbImageType");
                    image.Checked = true;
                    TestUi.Call(f, "rbNone_Click", image, EventArgs.Empty);
                    // Full transparency value 255 keeps the mark opaque, so its pixels stay red.
                    Ctl<PlayProgressBar>(f, "Transparency_Track").Value = 255;
                    TestUi.Call(f, "SetWatermarkInfoByDll", (100 << 16) | 50, (40 << 16) | 20);
                    Click(f, "OkBtn");
                });
                ConvertTests.Convert(form);
                // The box (100, 50) of the source is (40, 10) of the 260 x 200 picture.
                string mp4 = Path.Combine(output, "black.mp4");
                Assert.Equal("260\n200", TestUi.Probe(mp4, "stream=width,height", "v:0").Replace("\r", ""));
                // (60, 20) lies inside the mark's box, which spans 40 to 80 across and 10 to 30
                // down, so red is high; (120, 60) is black background, so red stays low.
                Assert.InRange(Pixel(mp4, 60, 20)[0], 200, 255);
                Assert.InRange(Pixel(mp4, 120, 60)[0], 0, 40);
                TestUi.Close(form);
            });
        }
    }
}
