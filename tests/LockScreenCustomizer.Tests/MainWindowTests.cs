/*
 * Drives MainForm and its dialogs through Ui scripts that run inside the customizer's own process,
 * and checks the registry values, lock screen files and task file that the clicks leave behind.
 * Each test builds a fresh Machine, sometimes with a picture already set through LockScreenImage,
 * then calls Customizer, mostly with the account's SID as its argument. Registry values written
 * before ui.Start are what the program finds when it starts. Controls are reached through the
 * forms' private field names, and reads and changes of controls go through ui.Do so that they run
 * on the window's thread. Assertions placed after Customizer returns see the machine as the
 * program left it on exit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LockScreenCustomizer.Tests
{
    /// <summary>The main window for "SID", driven as a user drives it.</summary>
    public class MainWindowTests
    {
        /// <summary>
        /// The {0} placeholder is filled with the account's SID by Value and SetValue; tests also
        /// swap the last part for LockScreen to reach the GPImagePath key.
        /// </summary>
        private const string LocaleInfo = @"SOFTWARE\Microsoft\Windows\CurrentVersion\SystemProtectedUserData\" + "{0}" + @"\AnyoneRead\LocaleInfo";
        private const string Personalization = @"SOFTWARE\Policies\Microsoft\Windows\Personalization";

        /// <summary>
        /// Returns null when the key is missing as well as when the value is, which is how tests
        /// check that a value was removed.
        /// </summary>
        private static object Value(RegistryKey hive, string key, string name)
        {
            using (RegistryKey opened = hive.OpenSubKey(string.Format(key, Machine.Sid)))
                return opened?.GetValue(name);
        }

        /// <summary>
        /// CreateSubKey opens or creates the key, so setup works even where none of these keys
        /// exist yet.
        /// </summary>
        private static void SetValue(RegistryKey hive, string key, string name, object value)
        {
            using (RegistryKey created = hive.CreateSubKey(string.Format(key, Machine.Sid)))
                created.SetValue(name, value);
        }

        /// <summary>
        /// Reads the form's private field of that name, so renaming a field in the form breaks
        /// every test that reads it.
        /// </summary>
        private static T Control<T>(Form form, string name) where T : Control
        {
            return Ui.Field<T>(form, name);
        }

        /// <summary>
        /// A fresh machine whose account already has a 640×480 lock screen picture, set through
        /// LockScreenImage before the customizer runs.
        /// </summary>
        private static Machine WithPicture(int width, int height)
        {
            Machine machine = new Machine();
            string picture = Path.Combine(machine.Home, "picture.png");
            Machine.Picture(picture, width, height);
            machine.Start("LockScreenImage", "set", picture);
            return machine;
        }

        [Fact]
        public void OpensOnlyForTheSidOfOneAccountInAnyCase()
        {
            Machine machine = new Machine();
            // The SID is passed in lower case, yet CurrentUserSID must equal the account's own
            // form, so the program matches it case-blind.
            machine.Customizer(ui =>
            {
                ui.Close(ui.Start<MainForm>());
                ui.WaitForExit();
                Assert.Equal(Machine.Sid, MainForm.CurrentUserSID);
            }, Machine.Sid.ToLower());
            machine.Customizer(ui =>
            {
                // No main window comes for an unknown SID, so the plain Start is used and the
                // error box is answered instead.
                ui.Start();
                Assert.Equal("Failed to retrive current user SID", ui.Answer("OK"));
                ui.WaitForExit();
            }, "S-1-22-1-4000000000");
        }

        [Fact]
        public void YesToTheGroupPolicyQuestionRemovesThePoliciesAndThePictures()
        {
            Machine machine = WithPicture(640, 480);
            machine.Customizer(ui =>
            {
                // These three policy values, written before ui.Start, make the program ask its
                // Group Policy question as it starts.
                SetValue(Registry.LocalMachine, Personalization, "NoChangingLockScreen", 1);
                SetValue(Registry.LocalMachine, Personalization, "LockScreenImage", "policy.jpg");
                SetValue(Registry.LocalMachine, LocaleInfo.Replace("LocaleInfo", "LockScreen"), "GPImagePath", "policy.jpg");
                ui.Start();
                // Yes is followed by a second box asking for a restart, and the program ends after
                // it.
                Assert.StartsWith("Some Group Policy settings", ui.Answer("Yes"));
                Assert.Equal("Please restart LockScreenCustomizer", ui.Answer("OK"));
                ui.WaitForExit();
                Assert.Null(Value(Registry.LocalMachine, Personalization, "NoChangingLockScreen"));
                Assert.Null(Value(Registry.LocalMachine, Personalization, "LockScreenImage"));
                Assert.Null(Value(Registry.LocalMachine, LocaleInfo.Replace("LocaleInfo", "LockScreen"), "GPImagePath"));
            }, Machine.Sid);
            // An empty string means the lock screen folder holds no files, so the 640×480 picture
            // set by WithPicture was removed as well.
            Assert.Equal("", machine.PictureSize(Machine.Sid));
        }

        [Fact]
        public void NoToTheGroupPolicyQuestionExitsAndKeepsThem()
        {
            new Machine().Customizer(ui =>
            {
                SetValue(Registry.LocalMachine, Personalization, "NoChangingLockScreen", 1);
                ui.Start();
                ui.Answer("No");
                ui.WaitForExit();
                // The value read back is a boxed int, equal to 1 only if No left the policy
                // untouched.
                Assert.Equal(1, Value(Registry.LocalMachine, Personalization, "NoChangingLockScreen"));
            }, Machine.Sid);
        }

        [Fact]
        public void ShowsTheStoredSettings()
        {
            WithPicture(640, 480).Customizer(ui =>
            {
                // Index 24 is zero-based, so the combo shows the one-based name Color set 25.
                SetValue(Registry.Users, @"{0}\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent", "ColorSet_Version3", 24);
                SetValue(Registry.LocalMachine, LocaleInfo, "LocaleName", "de-DE");
                // hh:mm is the 12-hour format: the preview's fixed time 21:35 then shows as 09:35,
                // and the 12-hour radio button is checked.
                SetValue(Registry.LocalMachine, LocaleInfo, "TimeFormat", "hh:mm");
                MainForm main = ui.Start<MainForm>();
                ui.Do(main, () =>
                {
                    Assert.Equal(24, Control<ComboBox>(main, "cmbMetroColors").SelectedIndex);
                    Assert.Equal("Color set 25", Control<ComboBox>(main, "cmbMetroColors").Text);
                    Assert.Equal("de-DE", Control<LocalesCombo>(main, "localesCombo1").SelectedLocale);
                    Assert.True(Control<RadioButton>(main, "rbDefault12hours").Checked);
                    Assert.Equal("09:35", Control<Label>(main, "lblTimePreview").Text);
                    // The date preview shows a fixed day, 21 January 2013, formatted for the
                    // stored locale, here German.
                    Assert.Equal(new DateTime(2013, 1, 21).ToString("dddd, dd MMM", new CultureInfo("de-DE")), Control<Label>(main, "lblDatePreview").Text);
                    PictureBox preview = Control<PictureBox>(main, "pbLockScreenBackground");
                    // The background image is scaled to the preview box, and the time label sits
                    // on the picture box itself.
                    Assert.Equal(preview.Size, preview.BackgroundImage.Size);
                    Assert.Same(preview, Control<Label>(main, "lblTimePreview").Parent);
                });
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void ChoosingAColourSetStoresItsIndex()
        {
            new Machine().Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                // Do returns only after the setter and its change handler ran on the window's
                // thread, so the registry already holds the index when it is read.
                ui.Do(main, () => Control<ComboBox>(main, "cmbMetroColors").SelectedIndex = 24);
                Assert.Equal(24, Value(Registry.Users, @"{0}\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent", "ColorSet_Version3"));
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void ChoosingADateLanguageStoresItAndShowsItsDate()
        {
            new Machine().Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                ui.Do(main, () => Control<LocalesCombo>(main, "localesCombo1").SelectedLocale = "fr-FR");
                // Choosing a locale writes both LocaleName and Language with the same name.
                Assert.Equal("fr-FR", Value(Registry.LocalMachine, LocaleInfo, "LocaleName"));
                Assert.Equal("fr-FR", Value(Registry.LocalMachine, LocaleInfo, "Language"));
                Assert.Equal(new DateTime(2013, 1, 21).ToString("dddd, dd MMM", new CultureInfo("fr-FR")), ui.Do(main, () => Control<Label>(main, "lblDatePreview").Text));
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void ChoosingTwelveHoursStoresItAndShowsItsTime()
        {
            new Machine().Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                // With no stored format the preview uses 24-hour time, 21:35.
                Assert.Equal("21:35", ui.Do(main, () => Control<Label>(main, "lblTimePreview").Text));
                ui.Do(main, () => Control<RadioButton>(main, "rbDefault12hours").Checked = true);
                Assert.Equal("hh:mm", Value(Registry.LocalMachine, LocaleInfo, "TimeFormat"));
                Assert.Equal("09:35", ui.Do(main, () => Control<Label>(main, "lblTimePreview").Text));
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void ChangeImageMakesThePickedPictureTheUsersPicture()
        {
            Machine machine = WithPicture(640, 480);
            // The 800×500 size differs from the 640×480 picture set first, so the file names show
            // which picture is current.
            Machine.Picture(Path.Combine(machine.Pictures, "beach.jpg"), 800, 500);
            machine.Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                ui.Click(Control<Button>(main, "btnChangeBackground"));
                Form dialog = ui.WaitForm("Open");
                // The editable combo box is the Open dialog's file name field; a full path typed
                // there picks the file without browsing.
                ui.Do(dialog, () => Ui.Find<ComboBox>(dialog, x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(ui.Machine.Pictures, "beach.jpg"));
                ui.Click(dialog, "Open");
                // WaitForm serves here only as a poll until the lock screen files carry the new
                // size, since the main form is already open.
                ui.WaitForm<MainForm>(x => ui.Machine.PictureSize(Machine.Sid).StartsWith("0800_0500"));
                Assert.NotNull(ui.Do(main, () => Control<PictureBox>(main, "pbLockScreenBackground").BackgroundImage));
                ui.Close(main);
            }, Machine.Sid);
            Assert.Equal("0800_0500 0800_0500_notdimmed", machine.PictureSize(Machine.Sid));
        }

        [Fact]
        public void UseDefaultImageMakesTheStockPictureTheUsersPicture()
        {
            Machine machine = WithPicture(640, 480);
            machine.Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                // Close is posted to the same thread after the click, so the click's work is done
                // before the window closes.
                ui.Click(Control<Button>(main, "btnRestoreSeattle"));
                ui.Close(main);
            }, Machine.Sid);
            Assert.Equal("1366_0768 1366_0768_notdimmed", machine.PictureSize(Machine.Sid));
        }

        [Fact]
        public void ApplyingToTheDefaultLockScreenCopiesTheSettingsAfterYesOnly()
        {
            Machine machine = WithPicture(640, 480);
            machine.Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                // The link asks first; after No nothing of the user's settings reaches the default
                // lock screen.
                ui.Click(Control<LinkLabel>(main, "lnkSync"));
                ui.Answer("No");
                ui.Do(main, () => Control<ComboBox>(main, "cmbMetroColors").SelectedIndex = 3);
                Assert.Null(Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent", "DefaultColorSet"));
                // The S-1-5-18 folder still holds the stock 1366×768 picture, not the user's
                // 640×480 one.
                Assert.Equal("1366_0768 1366_0768_notdimmed", ui.Machine.PictureSize("S-1-5-18"));

                ui.Click(Control<LinkLabel>(main, "lnkSync"));
                ui.Answer("Yes");
                // Answer does not wait for the copy, so the test polls until sShortTime appears
                // under the default profile.
                ui.Until(() => Value(Registry.Users, @".DEFAULT\Control Panel\International", "sShortTime") != null, "the default lock screen's settings");
                // DefaultColorSet takes the index chosen after the first No, 3.
                Assert.Equal(3, Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Accent", "DefaultColorSet"));
                Assert.Equal("en-US", Value(Registry.Users, @".DEFAULT\Control Panel\International", "LocaleName"));
                // HH:mm is the 24-hour format, since this account never chose 12 hours.
                Assert.Equal("HH:mm", Value(Registry.Users, @".DEFAULT\Control Panel\International", "sShortTime"));
                ui.Close(main);
            }, Machine.Sid);
            // After exit the system profile's folder holds the user's 640×480 picture.
            Assert.Equal("0640_0480 0640_0480_notdimmed", machine.PictureSize("S-1-5-18"));
        }

        [Fact]
        public void LogonBehaviorShowsAndWritesTheTwoPolicies()
        {
            new Machine().Customizer(ui =>
            {
                MainForm main = ui.Start<MainForm>();
                ui.Click(Control<Button>(main, "btnLogonBehavior"));
                FormLogonBehavior dialog = ui.WaitForm<FormLogonBehavior>(x => true);
                ui.Do(dialog, () =>
                {
                    // Each checkbox writes its policy at once, while the dialog is still open.
                    Control<CheckBox>(dialog, "chkDisableLockScreen").Checked = true;
                    Control<CheckBox>(dialog, "chkVerboseMessages").Checked = true;
                });
                Assert.Equal(1, Value(Registry.LocalMachine, Personalization, "NoLockScreen"));
                Assert.Equal(1, Value(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "VerboseStatus"));
                ui.Do(dialog, () => Control<CheckBox>(dialog, "chkDisableLockScreen").Checked = false);
                // Unchecking removes NoLockScreen rather than writing 0.
                Assert.Null(Value(Registry.LocalMachine, Personalization, "NoLockScreen"));
                ui.Dismiss(dialog, "Close");

                ui.Click(Control<Button>(main, "btnLogonBehavior"));
                dialog = ui.WaitForm<FormLogonBehavior>(x => true);
                // The reopened dialog reads both policies back from the registry.
                Assert.False(ui.Do(dialog, () => Control<CheckBox>(dialog, "chkDisableLockScreen").Checked));
                Assert.True(ui.Do(dialog, () => Control<CheckBox>(dialog, "chkVerboseMessages").Checked));
                ui.Dismiss(dialog, "Close");
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void SlideshowStoresTargetsAndFoldersAndKeepsTheSignInTask()
        {
            new Machine().Customizer(ui =>
            {
                // The task file's path is built from the machine's Windows folder and the task's
                // fixed name.
                string task = Path.Combine(ui.Machine.Windir, "System32", "Tasks", MainForm.TASK_GUID);
                MainForm main = ui.Start<MainForm>();
                ui.Click(Control<Button>(main, "btnRotateBackground"));
                FormRotator dialog = ui.WaitForm<FormRotator>(x => true);
                ui.Do(dialog, () => Control<CheckBox>(dialog, "chkEnableRotation").Checked = true);
                ui.Do(dialog, () => Control<CheckBox>(dialog, "chkRotateDefaultLockScreen").Checked = true);
                // Each enabled target is an empty string value: named by the SID for the user, and
                // default for the default lock screen.
                Assert.Equal("", Value(Registry.LocalMachine, MainForm.SLIDESHOW_KEY, Machine.Sid));
                Assert.Equal("", Value(Registry.LocalMachine, MainForm.SLIDESHOW_KEY, "default"));
                // Enabling rotation creates the sign-in task that runs the program with the rotate
                // argument.
                Assert.Contains("<Arguments>rotate</Arguments>", File.ReadAllText(task));

                ui.Click(dialog, "Add Folder");
                // OK in the folder dialog adds its initial folder, the home folder's Pictures.
                ui.Dismiss(ui.WaitForm("Browse For Folder"), "OK");
                ListView folders = Control<ListView>(dialog, "lvFolderList");
                // WaitForm polls here until the list holds one folder.
                ui.WaitForm<FormRotator>(x => ui.Do(x, () => folders.Items.Count) == 1);
                Assert.Equal(ui.Machine.Pictures, ui.Do(dialog, () => folders.Items[0].Text));
                // A folder is stored as an empty value named by its path.
                Assert.Equal("", Value(Registry.LocalMachine, MainForm.SLIDESHOW_FOLDERS_KEY, ui.Machine.Pictures));
                ui.Do(dialog, () => folders.Items[0].Selected = true);
                // Click is posted to the dialog's thread and the next Do is queued behind it, so
                // the count is read after the removal.
                ui.Click(dialog, "Remove Folder");
                Assert.Equal(0, ui.Do(dialog, () => folders.Items.Count));

                ui.Do(dialog, () => Control<CheckBox>(dialog, "chkEnableRotation").Checked = false);
                // The task stays while the default lock screen still rotates; only with both
                // targets off is its file deleted.
                Assert.True(File.Exists(task));
                ui.Do(dialog, () => Control<CheckBox>(dialog, "chkRotateDefaultLockScreen").Checked = false);
                Assert.False(File.Exists(task));
                ui.Dismiss(dialog, "Close");
                ui.Close(main);
            }, Machine.Sid);
        }

        [Fact]
        public void TheChosenInterfaceLanguageTranslatesTheWindowsAtTheNextStart()
        {
            // The translation file goes into the output folder that every test shares, so the
            // finally block removes it; tests do not run in parallel, so no other test sees it
            // meanwhile.
            string translation = Path.Combine(Machine.Bin, "Deutsch.lng");
            // Each line maps a control or string name to its text; color_set is the prefix of the
            // colour set names.
            File.WriteAllText(translation, "btnLogonBehavior=Anmeldeverhalten...\ncolor_set=Farbsatz\n");
            try
            {
                Machine machine = new Machine();
                machine.Customizer(ui =>
                {
                    MainForm main = ui.Start<MainForm>();
                    ui.Click(Control<Button>(main, "btnSettings"));
                    FormSettings dialog = ui.WaitForm<FormSettings>(x => true);
                    ui.Do(dialog, () => Control<ComboBox>(dialog, "cmbLanguage").SelectedItem = "Deutsch");
                    // The language takes effect at the next start, which the second run checks.
                    ui.Dismiss(dialog, "OK");
                    ui.Close(main);
                }, Machine.Sid);
                machine.Customizer(ui =>
                {
                    MainForm main = ui.Start<MainForm>();
                    Assert.Equal("Anmeldeverhalten...", ui.Do(main, () => Control<Button>(main, "btnLogonBehavior").Text));
                    // Index 0 shows as Farbsatz 1: the translated prefix with the one-based
                    // number.
                    Assert.Equal("Farbsatz 1", ui.Do(main, () => Control<ComboBox>(main, "cmbMetroColors").Items[0]));
                    // A name the file does not list keeps its English text.
                    Assert.Equal("Lock Screen Slideshow...", ui.Do(main, () => Control<Button>(main, "btnRotateBackground").Text));
                    ui.Close(main);
                }, Machine.Sid);
            }
            finally
            {
                File.Delete(translation);
            }
        }
    }
}
