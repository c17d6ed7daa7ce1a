using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LockScreenCustomizer.Tests
{
    /// <summary>
    /// A stand-in Windows 8 machine of its own (a machine folder and a home folder), on which the
    /// programs run as a user starts them: through stubs/start.
    /// </summary>
    public sealed class Machine
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Sid = WinaeroControls.Classes.UserManager.GetCurrentUserSid();
        public readonly string Root, Home;

        /// <summary>A new machine, laid out by a run of LockScreenImage without an action.</summary>
        public Machine()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lsc-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(dir, "windows8");
            Home = Path.Combine(dir, "home");
            Directory.CreateDirectory(Home);
            Start("LockScreenImage");
        }

        /// <summary>The machine of a script's own process.</summary>
        private Machine(string root, string home)
        {
            Root = root;
            Home = home;
        }

        internal static Machine Current => new Machine(Environment.GetEnvironmentVariable("WINDOWS8_ROOT"), Environment.GetEnvironmentVariable("HOME"));

        public string Windir => Path.Combine(Root, "Windows");

        public string Pictures => Path.Combine(Home, "Pictures");

        /// <summary>The files of a profile's lock screen folder, by name.</summary>
        public string[] LockScreenFiles(string sid)
        {
            string dir = Path.Combine(Root, "ProgramData", "Microsoft", "Windows", "SystemData", sid, "ReadOnly");
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(x => x).ToArray() : new string[0];
        }

        /// <summary>The size of a profile's lock screen picture, read from its file names.</summary>
        public string PictureSize(string sid)
        {
            return string.Join(" ", LockScreenFiles(sid).Select(x => x.Replace("LockScreen___", "").Replace(".jpg", "")));
        }

        /// <summary>Every file of the machine and the home folder with its size and time, but Mono's own.</summary>
        public string[] Snapshot()
        {
            return new[] { Root, Home }.SelectMany(x => Directory.GetFiles(x, "*", SearchOption.AllDirectories))
                .Where(x => Path.GetFileName(x) != "last-btime").Select(x => x + " " + new FileInfo(x).Length + " " + File.GetLastWriteTimeUtc(x).Ticks).OrderBy(x => x).ToArray();
        }

        public static void Picture(string path, int width, int height)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap picture = new Bitmap(width, height))
                picture.Save(path, path.EndsWith(".png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        /// <summary>Runs a program of the output folder on this machine and returns what it wrote.</summary>
        public string Start(string program, params string[] args)
        {
            return Run(program, args, null);
        }

        /// <summary>
        /// Runs LockScreenCustomizer with these arguments while the script drives it in the
        /// program's process. A script captures nothing: it gets the machine and more through ui.
        /// </summary>
        public void Customizer(Action<Ui> script, params string[] args)
        {
            Run("LockScreenCustomizer.Tests", args, script.Method.DeclaringType.FullName + ":" + script.Method.Name);
        }

        private string Run(string program, string[] args, string script)
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", string.Join(" ", new[] { Path.Combine(Bin, "..", "stubs", "start"), program }.Concat(args).Select(x => "\"" + x + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["WINDOWS8_ROOT"] = Root;
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables["LSC_SCRIPT"] = script;
            StringBuilder output = new StringBuilder();
            using (Process process = Process.Start(start))
            {
                process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                bool exited = process.WaitForExit(120000);
                if (!exited)
                    process.Kill();
                Thread.Sleep(200);
                lock (output)
                {
                    Assert.True(exited && process.ExitCode == 0, program + " failed:\n" + output);
                    return output.ToString();
                }
            }
        }
    }

    /// <summary>
    /// The entry of this exe: runs LockScreenCustomizer.exe in an application domain of its own,
    /// with this process's arguments, while the script named in LSC_SCRIPT drives its windows.
    /// </summary>
    public static class Launcher
    {
        [STAThread]
        public static int Main(string[] args)
        {
            AppDomain program = AppDomain.CreateDomain("LockScreenCustomizer", null, new AppDomainSetup { ApplicationBase = Machine.Bin });
            program.DoCallBack(Ui.Begin);
            if ((bool)program.GetData("start"))
                program.ExecuteAssembly(Path.Combine(Machine.Bin, "LockScreenCustomizer.exe"), args);
            program.DoCallBack(Ui.End);
            return 0;
        }
    }

    /// <summary>What a script drives the program with; a failing script ends the process with 1.</summary>
    public sealed class Ui
    {
        private const int Timeout = 60000;
        private static Ui current;
        private readonly ManualResetEvent started = new ManualResetEvent(false), exited = new ManualResetEvent(false);
        private bool programStarted;
        private Thread thread;

        public Machine Machine { get; } = Machine.Current;

        /// <summary>The arguments that the program was started with.</summary>
        public string[] Args => Environment.GetCommandLineArgs().Skip(1).ToArray();

        internal static void Begin()
        {
            string[] name = Environment.GetEnvironmentVariable("LSC_SCRIPT").Split(':');
            Type type = typeof(Ui).Assembly.GetType(name[0], true);
            MethodInfo script = type.GetMethod(name[1], BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            current = new Ui();
            current.thread = new Thread(() =>
            {
                try
                {
                    script.Invoke(script.IsStatic ? null : Activator.CreateInstance(type, true), new object[] { current });
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.InnerException ?? e);
                    Environment.Exit(1);
                }
                current.started.Set();
            }) { IsBackground = true };
            current.thread.Start();
            current.started.WaitOne();
            AppDomain.CurrentDomain.SetData("start", current.programStarted);
        }

        internal static void End()
        {
            current.exited.Set();
            if (!current.thread.Join(Timeout))
            {
                Console.Error.WriteLine("The script did not end.");
                Environment.Exit(1);
            }
        }

        /// <summary>Starts the program; what the script did before is the machine's setup.</summary>
        public void Start()
        {
            programStarted = true;
            started.Set();
        }

        public T Start<T>() where T : Form
        {
            Start();
            return WaitForm<T>(x => true);
        }

        public void WaitForExit()
        {
            Assert.True(exited.WaitOne(Timeout), "The program did not end.");
        }

        /// <summary>Waits for a shown form that matches, and for its thread to be idle: its Load has run.</summary>
        public T WaitForm<T>(Func<T, bool> match) where T : Form
        {
            Stopwatch time = Stopwatch.StartNew();
            while (time.ElapsedMilliseconds < Timeout)
            {
                T form = null;
                try
                {
                    form = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.IsHandleCreated && x.Visible && match(x));
                }
                catch (InvalidOperationException) { }
                if (form != null)
                {
                    ManualResetEvent idle = new ManualResetEvent(false);
                    EventHandler handler = null;
                    handler = (sender, e) => { Application.Idle -= handler; idle.Set(); };
                    form.BeginInvoke((Action)(() => Application.Idle += handler));
                    Assert.True(idle.WaitOne(Timeout), "The window's thread stayed busy.");
                    return form;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No window of " + typeof(T).Name + " came.");
        }

        public Form WaitForm(string title)
        {
            return WaitForm<Form>(x => x.Text == title);
        }

        /// <summary>Answers a message box with its button of that text and returns the box's text.</summary>
        public string Answer(string button)
        {
            Form box = WaitForm<Form>(x => x.GetType().Name == "MessageBoxForm" && Find<Button>(x, b => b.Text == button) != null);
            Click(box, button);
            return Field<string>(box, "msgbox_text");
        }

        /// <summary>Waits until the condition holds, such as a click's effect.</summary>
        public void Until(Func<bool> condition, string what)
        {
            Stopwatch time = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(time.ElapsedMilliseconds < Timeout, "Never came: " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>Runs the action on the control's thread.</summary>
        public T Do<T>(Control control, Func<T> action)
        {
            IAsyncResult done = control.BeginInvoke(action);
            Assert.True(done.AsyncWaitHandle.WaitOne(Timeout), "The window's thread stayed busy.");
            return (T)control.EndInvoke(done);
        }

        public void Do(Control control, Action action)
        {
            Do(control, () => { action(); return true; });
        }

        /// <summary>Clicks the control as a user would; a dialog that the click opens may stay open.</summary>
        public void Click(Control control)
        {
            control.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty })));
        }

        public void Click(Form form, string button)
        {
            Click(Find<ButtonBase>(form, x => x.Text == button));
        }

        /// <summary>Clicks a dialog's button and waits for the dialog to close.</summary>
        public void Dismiss(Form dialog, string button)
        {
            Click(dialog, button);
            Until(() => !dialog.Visible, dialog.Text + " closing");
        }

        public void Close(Form form)
        {
            form.BeginInvoke((Action)form.Close);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            return parent.Controls.Cast<Control>().Select(x => x is T && match((T)x) ? (T)x : Find(x, match)).FirstOrDefault(x => x != null);
        }

        /// <summary>A private field of a form, such as one of its controls.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
