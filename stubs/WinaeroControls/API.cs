// Stand-in for the system helpers of the WinaeroControls library (namespace WinaeroControls.API):
// the Windows version, the update check, the scheduled tasks of the stand-in machine, and plain
// stand-ins for what this machine does not have (ACLs and privileges, imageres.dll's icons).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using WinaeroControls.Classes;

namespace WinaeroControls.API
{
    public static class AppManager
    {
        public enum WindowsVersion { Unknown, WindowsXP, WindowsVista, Windows7, Windows8, Windows81 }

        /// <summary>The Windows version that the system records in the registry.</summary>
        public static WindowsVersion OSVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                switch (key?.GetValue("CurrentVersion") as string)
                {
                    case "5.1": return WindowsVersion.WindowsXP;
                    case "6.0": return WindowsVersion.WindowsVista;
                    case "6.1": return WindowsVersion.Windows7;
                    case "6.2": return WindowsVersion.Windows8;
                    case "6.3": return WindowsVersion.Windows81;
                    default: return WindowsVersion.Unknown;
                }
            }
        }

        public static bool is64BitOperatingSystem => Environment.Is64BitOperatingSystem;

        public static bool is64BitProcess => Environment.Is64BitProcess;

        /// <summary>
        /// In the background, fetches the latest version's number (through the system's proxy) and,
        /// when it is newer than this program's, asks whether to open the page that tells of it.
        /// Without an answer from the server nothing is shown.
        /// </summary>
        public static void CheckForUpdates(string versionUrl, string pageUrl)
        {
            new Thread(() =>
            {
                try
                {
                    string latest;
                    using (WebClient client = new WebClient())
                        latest = client.DownloadString(versionUrl).Trim();
                    if (new Version(latest) <= new Version(Application.ProductVersion))
                        return;
                    string question = string.Format(Translator.TranslateMessage("new_version", "{0} {1} is available. Do you want to read about it?"), Application.ProductName, latest);
                    if (MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        Process.Start(pageUrl);
                }
                catch { }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>This machine has no ACLs and no privileges to take: nothing to change, nothing to fail.</summary>
    public static class Permissions
    {
        public static void EnableOwnershipPriveleges() { }

        public static RegistrySecurity RetrieveRegistryRights(string path, out RegistrySecurity old)
        {
            old = null;
            return null;
        }

        public static void RestoreRegistryRights(string path, RegistrySecurity rights) { }

        public static void RetrieveFSRights(string path, out FileSystemSecurity old)
        {
            old = null;
        }

        public static void RestoreFSRights(string path, FileSystemSecurity rights) { }
    }

    public static class LoadResources
    {
        /// <summary>
        /// The icon at "file,index". This machine has no imageres.dll: a blank placeholder of the
        /// asked size.
        /// </summary>
        public static Icon ExtractIcon(string fileAndIndex, bool large)
        {
            int size = large ? 32 : 16;
            using (Bitmap blank = new Bitmap(size, size))
                return Icon.FromHandle(blank.GetHicon());
        }
    }

    /// <summary>
    /// The stand-in machine's task store: one XML file a task in %windir%\System32\Tasks, holding its
    /// triggers and command. No scheduler runs them.
    /// </summary>
    public static class SchTasks
    {
        private static string TaskFile(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("windir"), "System32", "Tasks", name);
        }

        public static bool CheckTaskExistance(string name)
        {
            return File.Exists(TaskFile(name));
        }

        public static void CreateElevatedTask(string name, string command, string arguments, string workingDirectory, bool hidden, string triggers)
        {
            new XElement("Task",
                XElement.Parse(triggers),
                new XElement("Principals", new XElement("Principal", new XElement("RunLevel", "HighestAvailable"))),
                new XElement("Settings", new XElement("Hidden", hidden)),
                new XElement("Actions", new XElement("Exec",
                    new XElement("Command", command),
                    new XElement("Arguments", arguments),
                    new XElement("WorkingDirectory", workingDirectory)))).Save(TaskFile(name));
        }

        public static void DeleteElevatedTask(string name)
        {
            File.Delete(TaskFile(name));
        }
    }
}
