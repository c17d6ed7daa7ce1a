/*
 * Edits the lock screen settings of one user account, whose SID arrives on the command line, and
 * can copy them to the defaults shown at sign-out. MainForm_Load checks the SID against the user
 * list. It then looks for Group Policy values and protected registry entries that override the
 * lock screen and offers to delete them, fills the color combo, and calls ReadSettings to load
 * color set, locale, time format and background into the controls and preview. Each control's
 * change handler writes its value straight to the registry and redraws the preview, while the
 * Loading flag, held true during ReadSettings, stops those handlers from writing back values that
 * are only being displayed. CurrentUserSID is shared by every method and must be set before
 * ReadSettings or any handler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LockScreenCustomizer
{
    public partial class MainForm : WinaeroControls.FormEx
    {
        /// <summary>
        /// Filled in MainForm_Load from the user list entry matching the command-line SID; every
        /// registry path built below depends on it, so it stays empty until that check passes.
        /// </summary>
        public static string CurrentUserSID = "";
        /// <summary>
        /// Registry paths relative to a hive root, placed under the product's own key; being public
        /// static, other classes can build on them.
        /// </summary>
        public static string SLIDESHOW_KEY = @"Software\Winaero.com\" + Application.ProductName + @"\LockScreenSlideshow";
        public static string SLIDESHOW_FOLDERS_KEY = @"Software\Winaero.com\" + Application.ProductName + @"\LockScreenSlideshow\Folders";
        public static string TASK_GUID = "{9d323022-8238-4770-b4fe-94d198425234}";

        /// <summary>
        /// Sets the caption from product name and version, pins the minimum size to the designed
        /// size, and loads the settings button image from a system icon resource.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.Text = Application.ProductName + " " + Application.ProductVersion;
            this.MinimumSize = this.Size;
            // The ",109" suffix selects an icon inside imageres.dll by its index in that file.
            btnSettings.Image = WinaeroControls.API.LoadResources.ExtractIcon(Environment.ExpandEnvironmentVariables(@"%windir%\system32\imageres.dll,109"),true).ToBitmap();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            #region Check for CurrentUserSID
            // Args[0] is the executable path, so a length of one means no SID was passed and the
            // form closes without showing anything.
            if (Environment.GetCommandLineArgs().Length==1)
            {
                Application.Exit();
                return;
            }
            bool setDefault = false;
            string[] args = Environment.GetCommandLineArgs();
            // Expected call shape: program.exe <SID> [ep]; the third argument is compared in lower
            // case, so "EP" also turns on setDefault.
            string cmdLineSID = args[1];
            if (args.Length>2)
            {
                setDefault = (args[2].ToLower() == "ep");
            }

            List<WinaeroControls.Classes.UserManager.UserInfo> usrs = WinaeroControls.Classes.UserManager.GetUserList();
            // The SID match ignores case, and exactly one user must match; zero matches or several
            // lead to the error box and exit.
            usrs = usrs.Where(x => x.SID.ToLower() == cmdLineSID.ToLower()).ToList();
            if (usrs.Count != 1)
            {
                MessageBox.Show("Failed to retrive current user SID", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            // The SID is taken from the user list entry rather than args[1], so its casing follows
            // the system's list.
            CurrentUserSID = usrs[0].SID;
            #endregion

            //Check for Group Policy interferrence
            bool brokenLockScreen = true;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\Personalization");
                if (key!=null)
                {
                    // A nonzero NoChangingLockScreen or a non-empty LockScreenImage policy value
                    // marks interference; absent values default to 0 and "", which pass.
                    int pol_nochange = (int)key.GetValue("NoChangingLockScreen",0);
                    string pol_imagepath = key.GetValue("LockScreenImage","").ToString();
                    if (pol_nochange!=0 || pol_imagepath.Length>0)
                    {
                        brokenLockScreen = false;
                    }
                    key.Close();
                }
            }
            catch { }
            try
            {
                System.Security.AccessControl.RegistrySecurity old = null;
                // The security object returned here is what RestoreRegistryRights receives once
                // the key is closed, so every access to the protected LockScreen keys is bracketed
                // by a retrieve/restore pair; the out value is not used.
                System.Security.AccessControl.RegistrySecurity perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen", out old);
                // S-1-5-18 is the LocalSystem account; its copy of the LockScreen data is checked
                // before the user's own copy.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen",true);
                if (key!=null)
                {
                    string[] n = key.GetValueNames();
                    key.Close();
                    for(int i=0;i<n.Length;i++)
                    {
                        // Any value name containing "gpimagepath", in any case, counts as a
                        // policy-supplied image.
                        if (n[i].ToLower().Contains("gpimagepath"))
                        {
                            brokenLockScreen = false;
                            break;
                        }
                    }
                }
                WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen", perf);
                // Same check repeated for the current user's protected LockScreen key.
                perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", out old);
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", true);
                if (key!=null)
                {
                    string[] n = key.GetValueNames();
                    key.Close();
                    for (int i = 0; i < n.Length; i++)
                    {
                        if (n[i].ToLower().Contains("gpimagepath"))
                        {
                            brokenLockScreen = false;
                            break;
                        }
                    }
                }
                WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", perf);
            }
            catch { }
            // Both answers end in Application.Exit: Yes after trying the cleanup and asking for a
            // restart, No immediately, so the form never opens while interference is present.
            if (!brokenLockScreen)
            {
                DialogResult res = MessageBox.Show(WinaeroControls.Classes.Translator.TranslateMessage("remove_group_pollicy", "Some Group Policy settings prevent this app from correctly working. Do you want to try to remove them?"), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res==DialogResult.Yes)
                {
                    try
                    {
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\Personalization", true);
                        // DeleteValue with false does not throw when the value is missing, so
                        // either policy value may already be gone.
                        key.DeleteValue("NoChangingLockScreen", false);
                        key.DeleteValue("LockScreenImage", false);
                        key.Close();
                    }
                    catch { }
                    try
                    {
                        System.Security.AccessControl.RegistrySecurity old;
                        System.Security.AccessControl.RegistrySecurity perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen", out old);
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen", true);
                        if (key!=null)
                        {
                            string[] n = key.GetValueNames();
                            // Every named value in the LocalSystem LockScreen key is removed; the
                            // empty name, which stands for the key's default value, is skipped.
                            for (int i = 0; i < n.Length; i++)
                                if (n[i].Length>0)
                                    key.DeleteValue(n[i]);
                            key.Close();
                        }
                        WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\S-1-5-18\AnyoneRead\LockScreen", perf);
                    }
                    catch { }
                    try
                    {                        
                        System.Security.AccessControl.RegistrySecurity old;
                        System.Security.AccessControl.RegistrySecurity perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", out old);
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", true);
                        if (key!=null)
                        { 
                            string[] n = key.GetValueNames();
                            // Same removal for the current user's protected LockScreen key.
                            for (int i = 0; i < n.Length; i++)
                                if (n[i].Length > 0)
                                    key.DeleteValue(n[i]);
                            key.Close();
                        }
                        WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LockScreen", perf);
                    }
                    catch { }
                    try
                    {
                        System.Security.AccessControl.FileSystemSecurity old, pathRights, dirRights;
                        // Cached lock screen images live under the per-SID ReadOnly folder below
                        // ProgramData.
                        string path = Environment.ExpandEnvironmentVariables(@"%SystemDrive%\ProgramData\Microsoft\Windows\SystemData\" + CurrentUserSID + @"\ReadOnly");
                        WinaeroControls.API.Permissions.RetrieveFSRights(path,out pathRights);
                        if (Directory.Exists(path))
                        {
                            try {
                                // The "?" wildcard matches exactly one character, so LockScreen_A
                                // matches while LockScreen or LockScreen_AB does not.
                                string[] dirs = Directory.GetDirectories(path, "LockScreen_?");
                                for (int i = 0; i < dirs.Length; i++)
                                {
                                    try
                                    {
                                        WinaeroControls.API.Permissions.RetrieveFSRights(dirs[i], out dirRights);
                                        string[] n = Directory.GetFiles(dirs[i], "*.jpg");
                                        for (int j = 0; j < n.Length; j++)
                                        {
                                            // Each file has its own try, so one locked or
                                            // protected image does not stop the rest from being
                                            // deleted.
                                            try
                                            {
                                                WinaeroControls.API.Permissions.RetrieveFSRights(n[j], out old);
                                                File.Delete(n[j]);
                                            }
                                            catch { }
                                        }
                                        // Folder rights are restored after its files are
                                        // processed, and the outer path rights after all folders.
                                        WinaeroControls.API.Permissions.RestoreFSRights(dirs[i], dirRights);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                        WinaeroControls.API.Permissions.RestoreFSRights(path, pathRights);
                    }
                    catch { }
                    MessageBox.Show(string.Format(WinaeroControls.Classes.Translator.TranslateMessage("restart_the_app", "Please restart {0}"), Application.ProductName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Application.Exit();
                    return;
                }
                else
                {
                    Application.Exit();
                    return;
                }
            }

            // Filling the combo must come before ReadSettings, because ReadSettings sets
            // SelectedIndex, which needs the items to exist.
            if (cmbMetroColors.ImageList != null && cmbMetroColors.ImageList.Images.Count > 0)
            {
                string colorset = WinaeroControls.Classes.Translator.TranslateMessage("color_set", "Color set");
                // One item for each of the 25 designer images, with item k labelled "Color set k+1".
                for (int i = 0; i < cmbMetroColors.ImageList.Images.Count; i++)
                {
                    cmbMetroColors.Items.Add(colorset + " " + (i + 1).ToString());
                }
            }
            // With the "ep" argument, the undimmed image of the default lock screen is written
            // into this user's profile before settings are read, so the preview shows it.
            if (setDefault)
            {
                string img = LockScreenBackground.GetNotDimmedImagePathForDefaultLockScreen();
                LockScreenBackground.SetLockScreenBackgroundForProfile(CurrentUserSID, img);
            }
            ReadSettings();
        }

        /// <summary>
        /// Loads color set, locale, time format and background for CurrentUserSID into the
        /// controls, with Loading true so the change handlers they raise write nothing back.
        /// </summary>
        public override void ReadSettings()
        {
            Loading = true;
            #region Colors
            //metro color
            int i = 9;
            try
            {
                // CreateSubKey opens the Accent key, creating it if it does not exist, under the
                // user's hive in HKEY_USERS.
                RegistryKey key = Registry.Users.CreateSubKey(CurrentUserSID + @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent");
                if (key != null)
                {
                    i = (int)key.GetValue("ColorSet_Version3", i);
                    key.Close();
                }
            }
            catch { }
            // SelectedIndex accepts only 0 to Items.Count - 1, which is 0 to 24 with the 25 images
            // in the designer.
            cmbMetroColors.SelectedIndex = i;
            cmbMetroColors.Refresh();
            #endregion
            #region Language and Culture
            // "en-US" serves when the LocaleInfo key or its LocaleName value is missing or cannot
            // be read.
            string locale = "en-US";
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo");
                if (key!=null)
                {
                    locale = key.GetValue("LocaleName", "en-US").ToString();
                    key.Close();
                }
            }
            catch { }
            localesCombo1.SelectedLocale = locale;
            // Called after the locale is set, because SetDatePreview formats with
            // localesCombo1.SelectedLocale.
            SetDatePreview();
            //Time settings
            string timeFormat = @"HH:mm";
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo");
                if (key != null)
                {
                    timeFormat = key.GetValue("TimeFormat", timeFormat).ToString();
                    key.Close();
                }
            }
            catch { }
            // The case-sensitive "H" test decides 24-hour mode: "HH:mm" checks 24 hours, while
            // "hh:mm" or "h:mm tt" checks 12 hours.
            rbDefault24hours.Checked = timeFormat.StartsWith("H", StringComparison.InvariantCulture);
            rbDefault12hours.Checked = !rbDefault24hours.Checked;
            SetTimePreview();
            #endregion

            #region Background image
            if (pbLockScreenBackground.BackgroundImage != null)
            {
                //Dispose
                pbLockScreenBackground.BackgroundImage.Dispose();
            }
            // The profile image is loaded again on the next line; when that copy exists, the first
            // one is disposed and replaced by a copy resized to the picture box.
            pbLockScreenBackground.BackgroundImage = LockScreenBackground.GetLockScreenBackgroundForProfile(CurrentUserSID);
            Image bg = LockScreenBackground.GetLockScreenBackgroundForProfile(CurrentUserSID);
            if (bg != null)
            {
                if (pbLockScreenBackground.BackgroundImage != null)
                    pbLockScreenBackground.BackgroundImage.Dispose();
                pbLockScreenBackground.BackgroundImage = LockScreenBackground.ResizeImage(bg, pbLockScreenBackground.Size);
                // The source image is disposed once its resized copy has been assigned, leaving
                // only the resized image held by the picture box.
                bg.Dispose();
            }
            #endregion

            Loading = false;
        }

        /// <summary>
        /// Shows a sample time in the chosen format and places the label over the background
        /// picture.
        /// </summary>
        private void SetTimePreview()
        {
            if (rbDefault24hours.Checked)
            {
                lblTimePreview.Text = "21:35";
            }
            else
            {
                lblTimePreview.Text = "09:35";
            }
            // Reparenting to the picture box lets Color.Transparent show the background image
            // instead of the group box behind it.
            lblTimePreview.Parent = pbLockScreenBackground;
            lblTimePreview.Left = 10;
            // With the designer's 164-pixel-high picture box, Top = 10 + 164 / 2 = 92; integer
            // division drops any half pixel.
            lblTimePreview.Top = 10 + (pbLockScreenBackground.Height) / 2;
            lblTimePreview.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Formats a fixed sample date in the selected culture and places it 40 pixels below the
        /// time label.
        /// </summary>
        private void SetDatePreview()
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(localesCombo1.SelectedLocale.ToString());
            // Produces the full weekday name, a two-digit day and the abbreviated month name in
            // the selected language, for example "Monday, 21 Jan" for en-US.
            string format = "dddd, dd MMM";
            DateTime converted = new DateTime(2013, 1, 21); //just test date
            lblDatePreview.Text = converted.ToString(format, ci);
            lblDatePreview.Parent = pbLockScreenBackground;
            lblDatePreview.Left = 10;
            // With the 164-pixel box, Top = 50 + 82 = 132, which is 40 below the time label's 92.
            lblDatePreview.Top = 50 + (pbLockScreenBackground.Height) / 2;
            lblDatePreview.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Saves the chosen color set index as a DWORD in the user's Accent key; there is no try
        /// block, so registry errors propagate to the caller.
        /// </summary>
        private void cmbMetroColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ReadSettings sets SelectedIndex while Loading is true; without this check, loading
            // would write the value it had just read.
            if (Loading)
                return;
            RegistryKey key = Registry.Users.CreateSubKey(CurrentUserSID + @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent");
            key.SetValue("ColorSet_Version3", cmbMetroColors.SelectedIndex);
            key.Close();
        }

        /// <summary>
        /// Writes the chosen locale name to both LocaleName and Language in the user's protected
        /// LocaleInfo key, then updates the date preview.
        /// </summary>
        private void localesCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Loading)
                return;
            try
            {
                string locale = localesCombo1.SelectedLocale.ToString();
                System.Security.AccessControl.RegistrySecurity old;
                System.Security.AccessControl.RegistrySecurity perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo", out old);
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo", true);
                // OpenSubKey does not create the key, so when LocaleInfo is missing nothing is
                // written, yet the preview still changes.
                if (key!=null)
                {
                    key.SetValue("LocaleName", locale, RegistryValueKind.String);
                    key.SetValue("Language", locale,RegistryValueKind.String);
                    key.Close();
                }
                WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo", perf);
            }
            catch { }
            // Runs after the catch, so the preview follows the combo even when the registry write
            // failed.
            SetDatePreview();
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch raises it for each; the value
        /// written depends only on rbDefault12hours.Checked, so both calls write the same string.
        /// </summary>
        private void RadioButtonEx_CheckedChanged(object sender, EventArgs e)
        {
            if (Loading)
                return;
            try
            {
                System.Security.AccessControl.RegistrySecurity old;
                System.Security.AccessControl.RegistrySecurity perf = WinaeroControls.API.Permissions.RetrieveRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo", out old);
                // CreateSubKey creates LocaleInfo if it is missing, unlike the locale handler,
                // which only writes to an existing key.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo");
                if (key != null)
                {
                    // "hh:mm" for 12 hours and "HH:mm" for 24, matching the "H" prefix test in
                    // ReadSettings.
                    key.SetValue("TimeFormat", rbDefault12hours.Checked?"hh:mm":"HH:mm");
                    key.Close();
                }
                WinaeroControls.API.Permissions.RestoreRegistryRights(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + CurrentUserSID + @"\AnyoneRead\LocaleInfo", perf);
            }
            catch { }
            SetTimePreview();
        }

        /// <summary>
        /// Lets the user pick a JPG or PNG file, stores it as this profile's lock screen image, and
        /// reloads every setting to refresh the preview.
        /// </summary>
        private void btnChangeBackground_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.FileName = "";
            // Filter pairs are description|pattern, giving two separate choices, one for *.jpg and
            // one for *.png.
            op.Filter = @"*.jpg|*.jpg|*.png|*.png";
            if (op.ShowDialog() == DialogResult.OK)
            {
                // The preview image is released before the profile image is replaced; ReadSettings
                // then loads the new one.
                if (pbLockScreenBackground.BackgroundImage != null)
                    pbLockScreenBackground.BackgroundImage.Dispose();
                LockScreenBackground.SetLockScreenBackgroundForProfile(CurrentUserSID, op.FileName);
                ReadSettings();
            }
            op.Dispose();
        }

        /// <summary>
        /// Restores the profile image to img100.png in the Windows screen folder and reloads the
        /// settings.
        /// </summary>
        private void btnRestoreSeattle_Click(object sender, EventArgs e)
        {
            if (pbLockScreenBackground.BackgroundImage != null)
                pbLockScreenBackground.BackgroundImage.Dispose();
            LockScreenBackground.SetLockScreenBackgroundForProfile(CurrentUserSID, Environment.ExpandEnvironmentVariables(@"%windir%\web\screen\img100.png"));
            ReadSettings();
        }

        /// <summary>
        /// Reached from the hidden btnSync and from the lnkSync link; after a Yes it copies this
        /// profile's image, color set, locale and time format to the machine-wide defaults.
        /// </summary>
        private void btnSync_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(WinaeroControls.Classes.Translator.TranslateMessage("set_as_default", "This will apply your customizations to the default Lock Screen that you see when you sign out. The following settings will be applied:\n- Colors\n- Background image\n- Time format\n- Date language\nAre you sure you want to continue?"), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            string img = LockScreenBackground.GetLockScreenBackgroundImagePathForProfile(CurrentUserSID);
            // The image is copied only when the profile's image path points to an existing file;
            // the other settings are written regardless.
            if (File.Exists(img))
                LockScreenBackground.SetDefaultLockScreenBackground(img);

            RegistryKey key = null;
            // Each default is written inside its own try, so a failure in one write does not skip
            // the ones after it.
            try
            {
                key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent");
                // The same combo index is stored machine-wide as DefaultColorSet, next to the
                // per-user ColorSet_Version3.
                key.SetValue("DefaultColorSet", cmbMetroColors.SelectedIndex);
                key.Close();
            }
            catch { }
            try
            {
                // .DEFAULT in HKEY_USERS holds the profile used while nobody is signed in, so this
                // locale reaches the sign-out screen.
                key = Registry.Users.CreateSubKey(@".DEFAULT\Control Panel\International");
                if (key != null)
                {
                    key.SetValue("LocaleName", localesCombo1.SelectedLocale.ToString(), RegistryValueKind.String);
                    key.Close();
                }
            }
            catch { }
            try
            {
                key = Registry.Users.CreateSubKey(@".DEFAULT\Control Panel\International");
                if (key != null)
                {
                    // Same format strings as the per-user TimeFormat value, written here as
                    // sShortTime.
                    key.SetValue("sShortTime", rbDefault12hours.Checked ? "hh:mm" : "HH:mm");
                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the logon behavior dialog modally, centered on this form, and disposes it after it
        /// closes.
        /// </summary>
        private void btnLogonBehavior_Click(object sender, EventArgs e)
        {
            FormLogonBehavior frm = new FormLogonBehavior();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Opens the slideshow dialog modally, centered on this form, and disposes it after it
        /// closes.
        /// </summary>
        private void btnRotateBackground_Click(object sender, EventArgs e)
        {
            FormRotator frm = new FormRotator();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Opens the settings dialog modally, centered on this form, and disposes it after it
        /// closes.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            FormSettings frm = new FormSettings();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog(this);
            frm.Dispose();
        }
    }
}
