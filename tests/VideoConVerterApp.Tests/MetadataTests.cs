/*
 * Per-row metadata is set by clicking the row's metadata button and answering the MediaDataSet
 * dialog. The conversion then runs, and TestUi.Probe reads the title, artist and cover stream back
 * from the output. OK stores the values on the row's ItemConfigInfo and Cancel leaves them as they
 * were. A row never given metadata gets no tags or cover.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VideoConVerterApp.Convercer;
using VideoConVerterApp.CustContrls;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J7 metadata: the row's metadata button, MediaDataSet, and the tags and cover the conversion writes.
    /// </summary>
    public class MetadataTests
    {
        /// <summary>
        /// Clicks the row's metadata button as a user does; the dialog gets the title, artist and
        /// cover (null leaves them) and is closed with result.
        /// </summary>
        private static void EditMetadata(MainForm form, PlayListItem row, string title, string artist, string cover, DialogResult result)
        {
            // The answer is registered before the click because the dialog opens modally. A null
            // title leaves both text boxes alone. A null cover skips SetCover, but an empty one is
            // passed on.
            TestUi.Answer<MediaDataSet>(d =>
            {
                if (title != null)
                {
                    TestUi.Field<TextBox>(d, "_titleBox").Text = title;
                    TestUi.Field<TextBox>(d, "_artistBox").Text = artist;
                }
                if (cover != null)
                {
                    TestUi.Call(d, "SetCover", cover);
                }
                d.DialogResult = result;
            });
            // The click lands 20 pixels from the row's right edge, where the metadata button sits.
            // It goes through OnMouseDown and then OnMouseClick, as a real click would.
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, row.Width - 20, 10, 0);
            TestUi.Call(row, "OnMouseDown", click);
            TestUi.Call(row, "OnMouseClick", click);
            Application.DoEvents();
        }

        private static string Cover()
        {
            // Makes a single 64x64 red frame. Tests compare the row's ImagePath with another call,
            // so each call must give the same path.
            return TestUi.Media("cover.png", "-f lavfi -i color=c=red:s=64x64 -frames:v 1");
        }

        [Fact]
        public void MetadataFromTheRowsButtonIsWrittenIntoTheMp3WithItsCover()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("meta");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("meta.mp4", 1));
                PlayListItem row = form.playListView.ItemsList[0];
                // Profile 201 is the MP3 profile, so the output is meta.mp3.
                row.ConverterTypeId = 201;

                EditMetadata(form, row, "Song Title", "Some Artist", Cover(), DialogResult.OK);
                Assert.True(row.ItemConfigInfo.IsLoadMetaInfo);
                Assert.Equal(Cover(), row.ItemConfigInfo.MetaDatInfo.ImagePath);

                ConvertTests.Convert(form);
                string mp3 = Path.Combine(output, "meta.mp3");
                Assert.Equal("Song Title", TestUi.Probe(mp3, "format_tags=title"));
                Assert.Equal("Some Artist", TestUi.Probe(mp3, "format_tags=artist"));
                // The cover is expected as a png video stream flagged as an attached picture.
                Assert.Equal("png", TestUi.Probe(mp3, "stream=codec_name", "v"));
                Assert.Equal("1", TestUi.Probe(mp3, "stream_disposition=attached_pic", "v"));
                TestUi.Close(form);
            });
        }

        [Fact]
        public void CancelKeepsTheRowAndARowWithoutMetadataWritesNone()
        {
            TestUi.Run(() =>
            {
                string output = ConvertTests.NewOutput("meta-rules");
                MainForm form = TestUi.OpenMainForm();
                TestUi.AddFiles(form, TestUi.Clip("tagged.mp4", 1), TestUi.Clip("plain.mkv", 1));
                PlayListItem tagged = form.playListView.ItemsList[0], plain = form.playListView.ItemsList[1];

                // Cancel on a row that was never edited leaves no flag and a null title.
                EditMetadata(form, plain, "Dropped", "Nobody", Cover(), DialogResult.Cancel);
                Assert.False(plain.ItemConfigInfo.IsLoadMetaInfo);
                Assert.Null(plain.ItemConfigInfo.MetaDatInfo.Title);

                EditMetadata(form, tagged, "Kept", "Someone", Cover(), DialogResult.OK);
                // The second edit passes an empty cover and cancels, and must not replace the
                // values kept by the first edit.
                EditMetadata(form, tagged, "Changed", "Other", "", DialogResult.Cancel);
                Assert.Equal("Kept", tagged.ItemConfigInfo.MetaDatInfo.Title);
                Assert.Equal(Cover(), tagged.ItemConfigInfo.MetaDatInfo.ImagePath);
                // The dialog is kept by the main window: the next row shows its own (empty) values.
                string shown = null;
                // The title and the private image path are joined with a bar, so a lone bar means
                // both were empty for the plain row.
                TestUi.Answer<MediaDataSet>(d => { shown = TestUi.Field<TextBox>(d, "_titleBox").Text + "|" + TestUi.Field<string>(d, "_imagePath"); d.DialogResult = DialogResult.Cancel; });
                TestUi.Call(form, "playListView_MetaInfoClicks", plain, EventArgs.Empty);
                Assert.Equal("|", shown);
                Assert.False(plain.ItemConfigInfo.IsLoadMetaInfo);

                ConvertTests.Convert(form);
                string mp4 = Path.Combine(output, "tagged.mp4"), other = Path.Combine(output, "plain.mp4");
                Assert.Equal("Kept", TestUi.Probe(mp4, "format_tags=title"));
                // The mp4 holds the h264 video plus the png cover, and only the second stream is
                // flagged as attached. Carriage returns are stripped so the comparison works with
                // either line ending.
                Assert.Equal("h264\npng", TestUi.Probe(mp4, "stream=codec_name", "v").Replace("\r", ""));
                Assert.Equal("0\n1", TestUi.Probe(mp4, "stream_disposition=attached_pic", "v").Replace("\r", ""));
                // plain.mkv under the default profile becomes plain.mp4, with empty tags and only
                // its h264 stream.
                Assert.Equal("", TestUi.Probe(other, "format_tags=title"));
                Assert.Equal("", TestUi.Probe(other, "format_tags=artist"));
                Assert.Equal("h264", TestUi.Probe(other, "stream=codec_name", "v"));
                TestUi.Close(form);
            });
        }
    }
}
