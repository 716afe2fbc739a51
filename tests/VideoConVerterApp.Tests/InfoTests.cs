using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using VideoConVerterApp.Public;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J14 register and purchase, J15 help links and about, J16 update check.
    /// </summary>
    public class InfoTests
    {
        /// <summary>
        /// The same path is built in PreviewTests; tests delete the file before acting so they read
        /// only their own lines.
        /// </summary>
        private static string StubLog
        {
            get { return Path.Combine(TestUi.Root, "VideoConVerterApp-stubs.log"); }
        }

        [Fact]
        public void RegisterRefusesAnEmptyFieldAndEveryCodeAndStaysUnregistered()
        {
            TestUi.Run(() =>
            {
                Regist regist = new Regist();
                string said = null;
                // The callback copies the message label and closes the box with OK. said holds the
                // latest message, so each assert reads the one raised by the click just before it.
                TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.OK; });
                TestUi.Field<TextBox>(regist, "_nameBox").Text = "user@example.com";
                TestUi.Call(regist, "RegistBtn_Click", null, EventArgs.Empty);
                Assert.Equal("Please enter the registration code.", said);
                // With both fields filled, the test expects the code itself to be rejected, the
                // form not to close with OK, and IsRegist to stay at 1.
                TestUi.Field<TextBox>(regist, "_codeBox").Text = "ABCD-1234-EFGH-5678";
                TestUi.Call(regist, "RegistBtn_Click", null, EventArgs.Empty);
                Assert.Equal("The registration code is invalid.", said);
                Assert.NotEqual(DialogResult.OK, regist.DialogResult);
                Assert.Equal(1, ProjectInfoManager.SysSetInfo.SysUserSetInfo.IsRegist);
                regist.Dispose();
            });
        }

        [Fact]
        public void PurchaseHelpSupportAndHomepageGoToTheBrowserAndAboutShowsTheRelease()
        {
            TestUi.Run(() =>
            {
                MainForm form = TestUi.OpenMainForm();
                File.Delete(StubLog);
                TestUi.Call(form, "toolStripMenuItem8_Click", null, EventArgs.Empty);
                TestUi.Call(form, "helpToolStripMenuItem1_Click", null, EventArgs.Empty);
                TestUi.Call(form, "supportToolStripMenuItem1_Click", null, EventArgs.Empty);
                TestUi.Call(form, "homepageToolStripMenuItem_Click", null, EventArgs.Empty);
                // Polling tolerates launches that are logged after the handlers return. Exactly
                // four lines means one per menu click.
                Assert.True(TestUi.WaitFor(() => File.Exists(StubLog) && File.ReadAllLines(StubLog).Length == 4));
                string log = File.ReadAllText(StubLog);
                // The trailing newline pins the purchase link as the whole argument. Help, support
                // and homepage carry the #from=vc suffix.
                Assert.Contains("iexplore.exe " + ProjectInfoManager.ReleaseInfo.BuyNowURL + "\n", log);
                Assert.Contains("iexplore.exe " + ProjectInfoManager.ReleaseInfo.ProductHelp + "#from=vc", log);
                Assert.Contains("iexplore.exe " + ProjectInfoManager.ReleaseInfo.SupportURL + "#from=vc", log);
                Assert.Contains("iexplore.exe " + ProjectInfoManager.ReleaseInfo.ProductPage + "#from=vc", log);
                // With true, getBuyNowUrl is expected to give RegnowURL rather than BuyNowURL.
                Assert.Equal(ProjectInfoManager.ReleaseInfo.RegnowURL, ProjectInfoManager.BuyInfo.getBuyNowUrl(true));

                string about = null;
                // AllText gathers every caption in the about box before it closes, so the product
                // name, publisher text and version can all be checked.
                TestUi.Answer<About>(a => { about = TestUi.AllText(a); a.Close(); });
                TestUi.Call(form, "aboutToolStripMenuItem1_Click", null, EventArgs.Empty);
                Assert.Contains("Video Converter", about);
                Assert.Contains("brileDex", about);
                Assert.Contains("1.0.0.0", about);
                TestUi.Close(form);
            });
        }

        /// <summary>
        /// Serves the body at the release information's update address while the action runs.
        /// </summary>
        private static void Serve(string body, Action action)
        {
            Uri url = new Uri(ProjectInfoManager.ReleaseInfo.UpgradeURL);
            HttpListener listener = new HttpListener();
            // Only the scheme, host and port are bound, with the trailing slash that HttpListener
            // requires on a prefix. The path is checked per request instead.
            listener.Prefixes.Add(url.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            // GetContext blocks until a request arrives. Once the finally block closes the
            // listener, GetContext throws, the empty catch ends the loop, and IsBackground keeps
            // the thread from holding the process open.
            Thread server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        // Every request gets the body, but only the exact update path gets status
                        // 200; any other path gets 404.
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == url.AbsolutePath ? 200 : 404;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                action();
            }
            finally
            {
                // Closing in finally frees the prefix even when an assert in the action fails, so
                // the next Serve can bind it again.
                listener.Close();
            }
        }

        /// <summary>
        /// A minimal update list with the given version, an absolute-path flag, file Setup.exe and
        /// MD5 abc. The start-up test reads these back from AutoUpdate.UpInfo.
        /// </summary>
        private static string List(string version)
        {
            return "<UpdateList><Version>" + version + "</Version><IsAbsolutePath>true</IsAbsolutePath>" +
                "<FilesName>Setup.exe</FilesName><MD5>abc</MD5></UpdateList>";
        }

        [Fact]
        public void StartLaunchesTheUpdaterWhenTheServerHasANewerVersion()
        {
            TestUi.Run(() => Serve(List("1.2.0.0"), () =>
            {
                // The log is deleted before the window opens because the check runs at start-up
                // with no menu click. The updater's logged arguments carry the server version, the
                // server file name and the local version.
                File.Delete(StubLog);
                MainForm form = TestUi.OpenMainForm();
                Assert.True(TestUi.WaitFor(() => File.Exists(StubLog) && File.ReadAllText(StubLog).Contains("DRM.Update.exe")));
                string log = File.ReadAllText(StubLog);
                Assert.Contains("ServerVersion= 1.2.0.0 ", log);
                Assert.Contains("ServerFileName= Setup.exe ", log);
                Assert.Contains(" Version= 1.0.0.0 ", log);
                Assert.Equal("abc", AutoUpdate.UpInfo.MD5);
                Assert.True(AutoUpdate.UpInfo.IsAbsolutePath);
                TestUi.Close(form);
            }));
        }

        [Fact]
        public void ManualCheckSaysNoNewVersionWhenTheServerHasTheSameVersion()
        {
            TestUi.Run(() => Serve(List("1.0.0.0"), () =>
            {
                MainForm form = TestUi.OpenMainForm();
                string said = null;
                TestUi.Answer<ShowMessage.MsgBox>(b => { said = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.OK; });
                TestUi.Call(form, "updateProductToolStripMenuItem1_Click", null, EventArgs.Empty);
                Assert.True(TestUi.WaitFor(() => said != null));
                Assert.Equal("No new version available.", said);
                Assert.False(AutoUpdate.CheckUpdate());
                TestUi.Close(form);
            }));
        }

        [Fact]
        public void UpdateCheckRaisesWhatTheMainWindowCatches()
        {
            TestUi.Run(() =>
            {
                // No listener is running yet, so the request is expected to fail with
                // WebException. A truncated document gives XmlException, and a root without a
                // Version element gives XPathException.
                Assert.Throws<WebException>(() => AutoUpdate.CheckUpdate());
                Serve("<UpdateList><Version>1.1", () => Assert.Throws<XmlException>(() => AutoUpdate.CheckUpdate()));
                Serve("<UpdateList/>", () => Assert.Throws<XPathException>(() => AutoUpdate.CheckUpdate()));
            });
        }
    }
}
