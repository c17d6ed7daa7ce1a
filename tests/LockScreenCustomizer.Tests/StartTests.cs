/*
 * Runs the program's start paths inside a sandboxed Machine: a first launch that accepts the
 * licence and one that declines it, a refusal on another Windows version, and the "rotate"
 * argument that hands out slideshow pictures. Each test passes Machine.Customizer a callback that
 * drives the program through its Ui. When the callback sees arguments it treats the run as a
 * relaunch. NoteRelaunch then writes those arguments to a file under Machine.Root, and
 * WaitForRelaunch waits for that file and removes it. Snapshot, PictureSize and LockScreenFiles
 * let assertions compare file state before and after a run.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LockScreenCustomizer.Tests
{
    /// <summary>LockScreenCustomizer's starts: the first launch, and rotate as the sign-in task runs it.</summary>
    public class StartTests
    {
        /// <summary>A relaunched main window notes its arguments in the machine folder and closes.</summary>
        private static void NoteRelaunch(Ui ui)
        {
            Form main = ui.Start<MainForm>();
            // The note is written only after the window shows 25 thumbnails and a preview
            // background, so a note proves the relaunched window fully loaded.
            Assert.Equal(25, ui.Do(main, () => Ui.Field<ImageList>(main, "imageList1").Images.Count));
            Assert.NotNull(ui.Do(main, () => Ui.Field<GroupBox>(main, "grpLockScreenPreview").BackgroundImage));
            // Arguments are joined by single spaces, giving strings such as the Sid followed by "
            // ep" that the tests compare against.
            File.WriteAllText(Path.Combine(ui.Machine.Root, "relaunched"), string.Join(" ", ui.Args));
            ui.Close(main);
        }

        private static string WaitForRelaunch(Machine machine)
        {
            string note = Path.Combine(machine.Root, "relaunched");
            // Polls at most 600 times, 100 ms apart, which is about a minute; if the note never
            // appears, ReadAllText throws and the test fails.
            for (int i = 0; i < 600 && !File.Exists(note); i++)
                System.Threading.Thread.Sleep(100);
            string args = File.ReadAllText(note);
            // Removing the note makes a later call in the same test wait for a new relaunch
            // instead of reading the old arguments.
            File.Delete(note);
            return args;
        }

        [Fact]
        public void FirstLaunchAsksForTheLicenceOnceThenOpensTheMainWindow()
        {
            Machine machine = new Machine();
            // The default lock screen differs from the stock picture, so that "ep" shows.
            string defaultScreen = Path.Combine(machine.Root, @"ProgramData/Microsoft/Windows/SystemData/S-1-5-18/ReadOnly/LockScreen_A");
            foreach (string file in Directory.GetFiles(defaultScreen))
                File.Delete(file);
            // The name carries width and height padded to four digits, which is why PictureSize
            // later reports "0800_0600 0800_0600_notdimmed".
            Machine.Picture(Path.Combine(defaultScreen, "LockScreen___0800_0600_notdimmed.jpg"), 800, 600);

            machine.Customizer(ui =>
            {
                // One callback serves both the argument-free first start and the relaunch that
                // follows it.
                if (ui.Args.Length > 0)
                {
                    NoteRelaunch(ui);
                    return;
                }
                ui.Start();
                ui.Click(ui.WaitForm("License Agreement"), "I Agree");
                ui.WaitForExit();
            });
            // After the licence is accepted, the relaunch carries "ep" next to the Sid, and the
            // user's picture takes the 800×600 default size.
            Assert.Equal(Machine.Sid + " ep", WaitForRelaunch(machine));
            Assert.Equal("0800_0600 0800_0600_notdimmed", machine.PictureSize(Machine.Sid));

            // This run clicks nothing, so the licence must not appear again, and the relaunch
            // carries only the Sid.
            machine.Customizer(ui =>
            {
                if (ui.Args.Length > 0)
                {
                    NoteRelaunch(ui);
                    return;
                }
                ui.Start();
                ui.WaitForExit();
            });
            Assert.Equal(Machine.Sid, WaitForRelaunch(machine));
        }

        [Fact]
        public void DecliningTheLicenceExitsAndTouchesNoFile()
        {
            Machine machine = new Machine();
            string[] before = machine.Snapshot();
            machine.Customizer(ui =>
            {
                ui.Start();
                ui.Click(ui.WaitForm("License Agreement"), "I Do Not Agree");
                ui.WaitForExit();
            });
            // Equal snapshots show that declining wrote and deleted nothing.
            Assert.Equal(before, machine.Snapshot());
        }

        [Fact]
        public void AnotherWindowsVersionIsTurnedAway()
        {
            new Machine().Customizer(ui =>
            {
                // The version is changed inside the callback, before Start, so the program reads
                // "6.3" when it checks.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    key.SetValue("CurrentVersion", "6.3");
                ui.Start();
                Assert.Equal("LockScreenCustomizer was desgined only for Windows 8", ui.Answer("OK"));
                ui.WaitForExit();
            });
        }

        [Fact]
        public void RotateGivesEveryStoredProfileOnePictureOfTheFolders()
        {
            Machine machine = new Machine();
            machine.Start("LockScreenImage", "default");
            Machine.Picture(Path.Combine(machine.Pictures, "slides", "a.png"), 320, 200);
            Machine.Picture(Path.Combine(machine.Pictures, "slides", "more", "b.jpeg"), 640, 400);
            // The subfolder picture and the text file test recursion and filtering: only a.png or
            // b.jpeg may be chosen, and 118 accepts either size.
            File.WriteAllText(Path.Combine(machine.Pictures, "slides", "c.txt"), "no picture");
            machine.Customizer(ui =>
            {
                // Folders and profiles are stored as value names with empty data.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY))
                    key.SetValue(Path.Combine(ui.Machine.Pictures, "slides"), "");
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY))
                {
                    key.SetValue(Machine.Sid, "");
                    key.SetValue("default", "");
                }
                ui.Start();
                ui.WaitForExit();
            }, "rotate");
            string picture = machine.PictureSize(Machine.Sid);
            Assert.Contains(picture, new[] { "0320_0200 0320_0200_notdimmed", "0640_0400 0640_0400_notdimmed" });
            // The system profile must get the same picture as the user's Sid.
            Assert.Equal(picture, machine.PictureSize("S-1-5-18"));
        }

        [Fact]
        public void RotateWithoutAFolderOrAProfileChangesNothing()
        {
            Machine machine = new Machine();
            machine.Start("LockScreenImage", "default");
            Machine.Picture(Path.Combine(machine.Pictures, "a.png"), 320, 200);
            string[] before = machine.Snapshot();
            machine.Customizer(ui =>
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY))
                    key.SetValue(Machine.Sid, "");
                ui.Start();
                ui.WaitForExit();
                // The first run had a profile but no folder. Swapping them makes the second run
                // have a folder but no profile, so both missing cases are covered.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY))
                    key.DeleteValue(Machine.Sid);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY))
                    key.SetValue(ui.Machine.Pictures, "");
            }, "rotate");
            machine.Customizer(ui =>
            {
                ui.Start();
                ui.WaitForExit();
            }, "rotate");
            // The Sid keeps its stock 1366×768 pair.
            Assert.Equal(machine.LockScreenFiles(Machine.Sid), new[] { "LockScreen___1366_0768.jpg", "LockScreen___1366_0768_notdimmed.jpg" });
            Assert.Equal(before.Where(x => x.Contains("LockScreen_")), machine.Snapshot().Where(x => x.Contains("LockScreen_")));
        }
    }
}
