// Stand-in for the helper classes of the WinaeroControls library (namespace WinaeroControls.Classes):
// translations, the accounts of this machine, the freeware licence agreement, a folder picker and
// a file search.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WinaeroControls.Classes
{
    /// <summary>
    /// Texts in the interface language. A translation is a file "&lt;language&gt;.lng" beside the
    /// program with a line "id=text" for each text; English is the texts in the code.
    /// </summary>
    public static class Translator
    {
        public const string English = "English";

        public static string Language { get; set; } = English;

        /// <summary>The key of the program's settings for the current user.</summary>
        internal static string SettingsKey => @"Software\Winaero.com\" + Application.ProductName;

        public static string GetLanguageFromSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
                return key?.GetValue("Language") as string ?? English;
        }

        public static void SaveLanguageToSettings(string language)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                key.SetValue("Language", language);
        }

        /// <summary>English and the languages whose translation file is installed.</summary>
        public static string[] GetInstalledLanguages()
        {
            return new[] { English }.Concat(Directory.GetFiles(Application.StartupPath, "*.lng").Select(Path.GetFileNameWithoutExtension)).ToArray();
        }

        public static string TranslateMessage(string id, string text)
        {
            string file = Path.Combine(Application.StartupPath, Language + ".lng");
            if (!File.Exists(file))
                return text;
            string translation = File.ReadLines(file).FirstOrDefault(line => line.StartsWith(id + "=", StringComparison.Ordinal));
            return translation == null ? text : translation.Substring(id.Length + 1).Replace("\\n", "\n");
        }
    }

    /// <summary>The accounts of this machine. A Unix account's SID in a Windows network is S-1-22-1-uid.</summary>
    public static class UserManager
    {
        public class UserInfo
        {
            public string Name { get; set; }
            public string SID { get; set; }
        }

        public static List<UserInfo> GetUserList()
        {
            return File.ReadAllLines("/etc/passwd").Select(line => line.Split(':')).Where(fields => fields.Length > 2)
                .Select(fields => new UserInfo { Name = fields[0], SID = "S-1-22-1-" + fields[2] }).ToList();
        }

        public static string GetCurrentUserSid()
        {
            return GetUserList().First(user => user.Name == Environment.UserName).SID;
        }
    }

    /// <summary>The freeware licence agreement; its acceptance is kept in the user's settings.</summary>
    public static class Euals
    {
        private const string Accepted = "FreewareEULAAccepted";

        public static bool isFreewareEULAAccepted()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Translator.SettingsKey))
                return key != null && Equals(key.GetValue(Accepted), 1);
        }

        public static void AcceptFreewareEULA()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Translator.SettingsKey))
                key.SetValue(Accepted, 1, RegistryValueKind.DWord);
        }

        /// <summary>Shows the agreement; true when the user accepts it.</summary>
        public static bool ShowFreewareEULA()
        {
            using (Form form = new Form())
            {
                Button accept = new Button { Text = "I Agree", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 120 };
                Button decline = new Button { Text = "I Do Not Agree", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 120 };
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
                buttons.Controls.AddRange(new Control[] { accept, decline });
                TextBox text = new TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    TabStop = false,
                    Dock = DockStyle.Fill,
                    ScrollBars = ScrollBars.Vertical,
                    Text = string.Format("{0} is freeware: you may use it and give copies of it to others at no charge, as long as it is "
                        + "not changed, sold or bundled with another product.\r\n\r\n{0} comes as it is, without warranty of any kind. "
                        + "Its author is not liable for any damage or loss of data that its use may cause.\r\n\r\n"
                        + "Choose \"I Agree\" to accept these terms and use {0}.", Application.ProductName)
                };
                form.Text = "License Agreement";
                form.ClientSize = new System.Drawing.Size(440, 220);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MaximizeBox = form.MinimizeBox = false;
                form.AcceptButton = accept;
                form.CancelButton = decline;
                form.Controls.AddRange(new Control[] { text, buttons });
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }

    /// <summary>Picks a folder, starting in the user's Pictures.</summary>
    public class OpenFolderDialog
    {
        public string Folder { get; private set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = Folder })
            {
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    Folder = dialog.SelectedPath;
                return result;
            }
        }
    }

    public static class FileTools
    {
        /// <summary>Adds the files of dir and of all its subfolders that match any of the patterns.</summary>
        public static void GetFilesFromDirAndSubdirs(ref List<string> files, string dir, string[] patterns)
        {
            foreach (string pattern in patterns)
                files.AddRange(Directory.GetFiles(dir, pattern, SearchOption.AllDirectories));
        }
    }
}
