using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace VideoConVerterApp.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread, answers modal dialogs, reaches private members and makes
    /// test media with ffmpeg.
    /// </summary>
    public static class TestUi
    {
        private static Control _invoker;
        private static readonly List<KeyValuePair<Type, Action<Form>>> _answers = new List<KeyValuePair<Type, Action<Form>>>();
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "vcapp-tests-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// Runs the body on the UI thread with fresh dialog answers; the program's settings live
        /// under a temporary home.
        /// </summary>
        public static void Run(Action body)
        {
            Start();
            Exception error = null;
            _invoker.Invoke(new Action(() =>
            {
                _answers.Clear();
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        form.Hide();
                    }
                }
            }));
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private static void Start()
        {
            if (_invoker != null)
            {
                return;
            }
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, ".config"));
            Environment.SetEnvironmentVariable("TMPDIR", Root);
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Application.StartupPath, "../../../../stubs/bin")) + ":" + Environment.GetEnvironmentVariable("PATH"));
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                _invoker = new Control();
                _invoker.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                ProjectInfoManager.Load(Application.StartupPath);
                ProjectInfoManger.SysUserSetInfo user = ProjectInfoManager.SysSetInfo.SysUserSetInfo;
                user.Options.SnapShotDir = Directory.CreateDirectory(Path.Combine(Root, "Snapshot")).FullName;
                user.FileDownloadsDir = Directory.CreateDirectory(Path.Combine(Root, "Downloads")).FullName + "/";
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        /// <summary>
        /// From now on, each visible dialog of type T is handed to answer (which closes it).
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            _answers.RemoveAll(a => a.Key == typeof(T));
            _answers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => answer((T)f)));
        }

        private static void AnswerDialogs()
        {
            foreach (Form form in OpenForms())
            {
                foreach (KeyValuePair<Type, Action<Form>> answer in _answers.ToArray())
                {
                    if (form.Visible && form.Modal && answer.Key.IsInstanceOfType(form))
                    {
                        answer.Value(form);
                    }
                }
            }
        }

        private static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        /// <summary>
        /// Pumps the UI until the condition holds; false after the time-out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
                MethodInfo info = Array.TrueForAll(args, a => a != null)
                    ? target.GetType().GetMethod(method, flags, null, Array.ConvertAll(args, a => a.GetType()), null)
                    : null;
                return (info ?? target.GetType().GetMethod(method, flags)).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// A main window as the program starts it, with the register dialog cancelled and the
        /// profiles loaded.
        /// </summary>
        public static MainForm OpenMainForm()
        {
            Answer<Regist>(r => r.DialogResult = DialogResult.Cancel);
            MainForm form = new MainForm();
            form.Show();
            WaitFor(() => Convercer.ConverterManager.ConvertProFile.GetProfileInfo(101) != null && !form.Modal);
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Adds the files the way the Add Files button does, waiting behind the progress dialog.
        /// </summary>
        public static void AddFiles(MainForm form, params string[] files)
        {
            Call(form, "StartAddFiles", files, true);
            Application.DoEvents();
        }

        /// <summary>
        /// The text of the control and all its children.
        /// </summary>
        public static string AllText(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
            {
                text += " " + AllText(child);
            }
            return text;
        }

        /// <summary>
        /// Closes the window without asking.
        /// </summary>
        public static void Close(MainForm form)
        {
            Answer<ShowMessage.MsgBox>(b => b.DialogResult = DialogResult.Yes);
            form.Close();
            Application.DoEvents();
            // The program has one main window; the next test's window alone hears the converter
            // and the player, which are static.
            VideoPlay.Display();
            typeof(Convercer.ConverterManager).GetField("ConvertStateChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// Makes a media file with ffmpeg (arguments before the output path), once per run.
        /// </summary>
        public static string Media(string name, string ffmpegArgs)
        {
            string path = Path.Combine(Root, name);
            if (!File.Exists(path))
            {
                Ffmpeg("ffmpeg", "-v error -y " + ffmpegArgs + " \"" + path + "\"");
            }
            return path;
        }

        /// <summary>
        /// A video of the given seconds, 320x240 with a tone.
        /// </summary>
        public static string Clip(string name, int seconds)
        {
            return Media(name, "-f lavfi -i testsrc=size=320x240:rate=25:duration=" + seconds +
                " -f lavfi -i sine=frequency=440:duration=" + seconds + " -shortest -c:v libx264 -pix_fmt yuv420p -c:a aac");
        }

        /// <summary>
        /// Runs ffprobe/ffmpeg and returns its standard output.
        /// </summary>
        public static string Ffmpeg(string program, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// One value of a file's streams or format, as ffprobe gives it (e.g. "format=duration").
        /// </summary>
        public static string Probe(string path, string entries, string streams = null)
        {
            return Ffmpeg("ffprobe", "-v error " + (streams == null ? "" : "-select_streams " + streams + " ") +
                "-show_entries " + entries + " -of default=nw=1:nk=1 \"" + path + "\"").Trim();
        }
    }
}
