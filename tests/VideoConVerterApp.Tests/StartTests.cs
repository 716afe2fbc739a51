/*
 * Checks how the main window starts and how settings carry over between runs, with each test run
 * on the shared UI thread through TestUi.Run. The first test shows the main window and cancels the
 * register dialog through a registered answer. It then checks the title, the skin layout and the
 * disabled buttons, and answers No to the quit question before closing. The second test saves
 * settings, adds an IsRegist element to the written file and loads a fresh SysSetInfo to see which
 * values carry over.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ProjectInfoManger;
using Xunit;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// J1: start, skin, title, exit question and settings kept between runs.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsSkinnedUnregisteredAndAsksBeforeQuitting()
        {
            TestUi.Run(() =>
            {
                bool registShown = false;
                MainForm form = new MainForm();
                // The answer is registered before Show, so the UI timer that polls open modal
                // dialogs can cancel the register dialog as soon as it appears.
                TestUi.Answer<Regist>(r => { registShown = true; r.DialogResult = DialogResult.Cancel; });
                form.Show();
                Assert.True(TestUi.WaitFor(() => registShown));
                Assert.Equal("brileDex Video Converter", form.Text);
                Assert.Equal("brileDex Video Converter - Unregistered", TestUi.Field<Label>(form, "TitleLab").Text);
                PictureBox skin = TestUi.Field<PictureBox>(form, "MainImage");
                Assert.Equal(form.ClientSize, skin.Size);
                Assert.Same(skin, TestUi.Field<Control>(form, "ExitBtn").Parent);
                // Profiles load in the background into static converter state, so the test waits
                // until three display groups exist.
                Assert.True(TestUi.WaitFor(() => Convercer.ConverterManager.ConvertProFile.ProfileGroup_Display.Count == 3));
                // The list is empty: nothing that needs a row, a selection or a running preview is enabled.
                foreach (string button in new[] { "TrimBtn", "EditBtn", "StartConverterBtn", "OptionBtn", "StopBtn" })
                {
                    Assert.False(TestUi.Field<Control>(form, button).Enabled, button);
                }

                string asked = null;
                // Answering No must leave the window open, which the IsDisposed check below
                // confirms; only TestUi.Close answers Yes.
                TestUi.Answer<ShowMessage.MsgBox>(b => { asked = b.Controls["TextLab"].Text; b.DialogResult = DialogResult.No; });
                TestUi.Call(form, "ExitBtn_Click", null, EventArgs.Empty);
                Assert.Equal("Do you want to quit the program?", asked);
                Assert.False(form.IsDisposed);
                TestUi.Close(form);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void SettingsWrittenAtExitAreReadAtTheNextStartButNeverTheRegistration()
        {
            TestUi.Run(() =>
            {
                SysSetInfo first = ProjectInfoManager.SysSetInfo;
                first.SysUserSetInfo.IsMergeFiles = true;
                first.SysUserSetInfo.RecentList = new System.Collections.Generic.List<int> { 201, 101 };
                first.Save();
                // An IsRegist of 0 is put inside SysUserSetInfo in the saved file, so the load
                // below can show that registration is not taken from the file.
                File.WriteAllText(first.SettingsFile, File.ReadAllText(first.SettingsFile)
                    .Replace("</SysUserSetInfo>", "<IsRegist>0</IsRegist></SysUserSetInfo>"));

                SysSetInfo next = new SysSetInfo();
                next.Load(ProjectInfoManager.ReleaseInfo);
                Assert.True(next.SysUserSetInfo.IsMergeFiles);
                Assert.Equal(new[] { 201, 101 }, next.SysUserSetInfo.RecentList.ToArray());
                // Still 1 despite the 0 written into the file.
                Assert.Equal(1, next.SysUserSetInfo.IsRegist);
                Assert.True(Directory.Exists(next.SysUserSetInfo.TempFileDir));
                Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), next.SysUserSetInfo.TempFileDir);
                // Resets the flag on the shared static settings object, which other tests in this
                // process also read.
                first.SysUserSetInfo.IsMergeFiles = false;
            });
        }
    }
}
