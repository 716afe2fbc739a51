/*
 * Tests the download window opened from MainForm against a local HttpListener that serves one
 * clip. Serve starts that server on a free loopback port. Download registers a repeating answer
 * that passes the window and a tick count to the test's step, and closes the window once the step
 * returns true. Clicks are posted with BeginInvoke so they run after the answer returns, which
 * lets any message box they open be answered too. The cases are a download followed by an import,
 * a blank URL followed by a 404, and import being blocked while a conversion is running.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using VideoConVerterApp.Convercer;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J17 download video: FrmVideoDownload from MainForm's download button, a local HTTP server.
    /// </summary>
    public class DownloadTests
    {
        /// <summary>
        /// Serves file at /clip.mp4 on 127.0.0.1 at a free port (404 for any other path) and
        /// returns the server's base URL.
        /// </summary>
        private static string Serve(string file, out HttpListener listener)
        {
            // Binding to port 0 lets the system pick a free port; the probe is stopped at once so
            // the listener's prefix can use that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            listener = server;
            // One request is served at a time on a background thread, so the thread does not keep
            // the test process alive. Any error is swallowed, and the loop ends once IsListening
            // turns false after Stop.
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = server.GetContext();
                        // Only /clip.mp4 gets the file's bytes; any other path gets an empty body,
                        // which the next line turns into 404.
                        byte[] body = context.Request.Url.AbsolutePath == "/clip.mp4" ? File.ReadAllBytes(file) : new byte[0];
                        context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            return url;
        }

        /// <summary>
        /// Opens the download form from MainForm's button; step is called on each answer tick with
        /// the form and the tick number (0 first) and returns true once the form may close.
        /// </summary>
        private static void Download(MainForm form, Func<FrmVideoDownload, int, bool> step)
        {
            int tick = 0;
            TestUi.Answer<FrmVideoDownload>(f =>
            {
                // The post-increment gives 0 to the first call and counts up on each later one.
                if (step(f, tick++))
                {
                    f.Close();
                }
            });
            TestUi.Call(form, "btn_download_Click", null, EventArgs.Empty);
            // Handles pending messages once more before the caller starts its assertions.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the button after the answer returns (the answer timer does not tick inside itself,
        /// so a message box opened by the click is answered).
        /// </summary>
        private static void Click(Form f, string button, string url = null)
        {
            if (url != null)
            {
                // The URL is set at once, but the click is only posted, so it runs after the
                // current answer has returned.
                TestUi.Field<TextBox>(f, "_urlBox").Text = url;
            }
            f.BeginInvoke(new Action(() => TestUi.Field<Button>(f, button).PerformClick()));
        }

        [Fact]
        public void ADownloadedClipLandsInTheDownloadsFolderAndIsImportedAsARow()
        {
            TestUi.Run(() =>
            {
                HttpListener server;
                string url = Serve(TestUi.Clip("web.mp4", 1), out server);
                // The file should be saved under its URL name in the downloads folder; deleting it
                // first stops an earlier run from satisfying the checks.
                string saved = Path.Combine(ProjectInfoManager.SysSetInfo.SysUserSetInfo.FileDownloadsDir, "clip.mp4");
                File.Delete(saved);
                MainForm form = TestUi.OpenMainForm();
                string[] listed = null;
                // Tick 0 starts the download. On a later tick, once the list shows an entry, its
                // text is captured and Import is clicked, only once. Past tick 600 the window
                // closes anyway.
                Download(form, (f, tick) =>
                {
                    CheckedListBox files = TestUi.Field<CheckedListBox>(f, "_filesList");
                    if (tick == 0)
                    {
                        Click(f, "_downloadBtn", url + "clip.mp4");
                    }
                    else if (files.Items.Count > 0 && listed == null)
                    {
                        listed = new[] { (string)files.Items[0] };
                        Click(f, "_importBtn");
                    }
                    return tick > 600;
                });
                server.Stop();

                // The list shows the full saved path, the bytes match the served clip, and import
                // adds one row named after the file.
                Assert.Equal(new[] { saved }, listed);
                Assert.Equal(File.ReadAllBytes(TestUi.Clip("web.mp4", 1)), File.ReadAllBytes(saved));
                Assert.Single(form.playListView.ItemsList);
                Assert.Equal("clip", form.playListView.ItemsList[0].VideoOutName);
                Assert.Equal(saved, form.playListView.ItemsList[0].ItemConfigInfo.MediaItemInfo.FileName);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void AnEmptyUrlAndAServerErrorGiveAMessageAndLeaveTheFormUsable()
        {
            TestUi.Run(() =>
            {
                HttpListener server;
                string url = Serve(TestUi.Clip("web.mp4", 1), out server);
                MainForm form = TestUi.OpenMainForm();
                string said = null;
                TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.OK; });
                string[] messages = new string[2];
                bool usable = true;
                // Three phases: a blank URL; after its message, a URL the server answers with 404;
                // after the second message, the controls are read and the window closes at once.
                Download(form, (f, tick) =>
                {
                    if (tick == 0)
                    {
                        // Whitespace alone must get the invalid-URL message.
                        Click(f, "_downloadBtn", "  ");
                    }
                    else if (said != null && messages[0] == null)
                    {
                        messages[0] = said;
                        // Clearing said lets the second message be told apart from the first.
                        said = null;
                        Click(f, "_downloadBtn", url + "missing.mp4");
                    }
                    else if (said != null)
                    {
                        messages[1] = said;
                        usable = TestUi.Field<Button>(f, "_downloadBtn").Enabled && TestUi.Field<TextBox>(f, "_urlBox").Enabled;
                        return true;
                    }
                    return tick > 600;
                });
                server.Stop();

                Assert.Equal("Please enter a valid http or https URL.", messages[0]);
                Assert.StartsWith("The download failed: ", messages[1]);
                Assert.Contains("404", messages[1]);
                Assert.True(usable);
                // A failed download leaves no file in the downloads folder and imports nothing.
                Assert.False(File.Exists(Path.Combine(ProjectInfoManager.SysSetInfo.SysUserSetInfo.FileDownloadsDir, "missing.mp4")));
                Assert.Empty(form.playListView.ItemsList);
                TestUi.Close(form);
            });
        }

        [Fact]
        public void WhileConvertingTheImportIsDisabledAndImportsNothing()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                string file = Path.Combine(ProjectInfoManager.SysSetInfo.SysUserSetInfo.FileDownloadsDir, "kept.mp4");
                File.Copy(TestUi.Clip("web.mp4", 1), file, true);
                bool[] enabled = new bool[2];
                // This opening closes at once; after it closes, MainForm still holds the window in
                // _frmDownload, and its list is filled here by hand.
                Download(form, (f, tick) => true);
                FrmVideoDownload download = TestUi.Field<FrmVideoDownload>(form, "_frmDownload");
                TestUi.Field<CheckedListBox>(download, "_filesList").Items.Add(file, true);
                // Simulates a running conversion and raises the state handler directly; the
                // finally clears the shared flag even when a check fails, so it cannot affect
                // later tests.
                ConverterManager.IsConverting = true;
                try
                {
                    TestUi.Call(form, "ConverterManager_ConvertStateChanged2", null, EventArgs.Empty);
                    Download(form, (f, tick) =>
                    {
                        enabled[0] = TestUi.Field<Button>(f, "_importBtn").Enabled;
                        // Import is called directly despite the disabled button, and it must still
                        // add no row.
                        TestUi.Call(f, "ImportBtn_Click", null, EventArgs.Empty);
                        return true;
                    });
                }
                finally
                {
                    ConverterManager.IsConverting = false;
                }
                Assert.False(enabled[0]);
                Assert.Empty(form.playListView.ItemsList);

                // Once the flag is cleared, the same handler enables import again.
                TestUi.Call(form, "ConverterManager_ConvertStateChanged2", null, EventArgs.Empty);
                Download(form, (f, tick) => { enabled[1] = TestUi.Field<Button>(f, "_importBtn").Enabled; return true; });
                Assert.True(enabled[1]);
                TestUi.Close(form);
            });
        }
    }
}
