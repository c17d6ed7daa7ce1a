/*
 * Checks LockScreenImage's default, set and get actions by running it as a separate process on a
 * fresh Machine and reading the lock screen folder kept for the current account's SID.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace LockScreenCustomizer.Tests
{
    /// <summary>LockScreenImage get, set and default, run as the customizer and a user run it.</summary>
    public class LockScreenImageTests
    {
        [Fact]
        public void DefaultMakesTheStockPictureTheUsersPicture()
        {
            Machine machine = new Machine();
            // A new machine's run without an action leaves this profile no picture files.
            Assert.Empty(machine.LockScreenFiles(Machine.Sid));
            machine.Start("LockScreenImage", "default");
            // The stock picture is stored twice, dimmed and not dimmed, with its 1366×768 size in
            // both names.
            Assert.Equal(new[] { "LockScreen___1366_0768.jpg", "LockScreen___1366_0768_notdimmed.jpg" }, machine.LockScreenFiles(Machine.Sid));
        }

        [Fact]
        public void SetMakesThePictureTheUsersPictureAndGetWritesItBack()
        {
            Machine machine = new Machine();
            string picture = Path.Combine(machine.Home, "red.png");
            Machine.Picture(picture, 640, 480);
            machine.Start("LockScreenImage", "set", picture);
            Assert.Equal("0640_0480 0640_0480_notdimmed", machine.PictureSize(Machine.Sid));
            // Set leaves Pictures empty, so the picture is kept only in the lock screen folder.
            Assert.Empty(Directory.GetFiles(machine.Pictures));

            string copy = Path.Combine(machine.Home, "current.jpg");
            machine.Start("LockScreenImage", "get", copy);
            using (Image image = Image.FromFile(copy))
                Assert.Equal(new Size(640, 480), image.Size);
        }

        [Fact]
        public void SetWithoutAFileAndARunWithoutAnActionChangeNothing()
        {
            Machine machine = new Machine();
            machine.Start("LockScreenImage", "default");
            // Snapshot holds each file's path, size and write time, so any write by the three runs
            // below would change it.
            string[] before = machine.Snapshot();
            // A missing file, no file and no action must each still exit with 0, since Start
            // asserts that.
            machine.Start("LockScreenImage", "set", Path.Combine(machine.Home, "missing.png"));
            machine.Start("LockScreenImage", "set");
            machine.Start("LockScreenImage");
            Assert.Equal(before, machine.Snapshot());
        }
    }
}
