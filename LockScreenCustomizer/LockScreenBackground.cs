using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace LockScreenCustomizer
{
    /// <summary>
    /// The lock screen pictures of the profiles. Windows keeps a profile's picture as JPEG in
    /// %SystemDrive%\ProgramData\Microsoft\Windows\SystemData\&lt;SID&gt;\ReadOnly\LockScreen_&lt;letter&gt;,
    /// as LockScreen___&lt;W&gt;_&lt;H&gt;.jpg and as LockScreen___&lt;W&gt;_&lt;H&gt;_notdimmed.jpg. The profile
    /// S-1-5-18 (LocalSystem) holds the default lock screen.
    /// </summary>
    public static class LockScreenBackground
    {
        private const string DefaultLockScreenSID = "S-1-5-18";

        /// <summary>The profile's LockScreen_? folder, or null while Windows has not made it.</summary>
        private static string GetUserDir(string sid)
        {
            string path = Environment.ExpandEnvironmentVariables(@"%SystemDrive%\ProgramData\Microsoft\Windows\SystemData\" + sid + @"\ReadOnly");
            return Directory.Exists(path) ? Directory.GetDirectories(path, "LockScreen_?").FirstOrDefault() : null;
        }

        public static bool ValidateUserDir(string sid)
        {
            return GetUserDir(sid) != null;
        }

        private static string GetImagePath(string sid, bool notDimmed)
        {
            string dir = GetUserDir(sid);
            if (dir == null)
                return null;
            return Directory.GetFiles(dir, "LockScreen___*.jpg").FirstOrDefault(x => x.EndsWith("_notdimmed.jpg", StringComparison.OrdinalIgnoreCase) == notDimmed);
        }

        public static string GetLockScreenBackgroundImagePathForProfile(string sid)
        {
            return GetImagePath(sid, false);
        }

        public static string GetNotDimmedImagePathForDefaultLockScreen()
        {
            return GetImagePath(DefaultLockScreenSID, true);
        }

        /// <summary>The profile's picture, read into memory so the file stays free; null when there is none.</summary>
        public static Image GetLockScreenBackgroundForProfile(string sid)
        {
            string path = GetLockScreenBackgroundImagePathForProfile(sid);
            return path == null ? null : LoadImage(path);
        }

        private static Image LoadImage(string path)
        {
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>
        /// Makes a .jpg or .png picture the profile's lock screen picture, in both its files. A profile
        /// without a lock screen folder, or a file that is no picture, changes nothing.
        /// </summary>
        public static void SetLockScreenBackgroundForProfile(string sid, string file)
        {
            try
            {
                string dir = GetUserDir(sid);
                if (dir == null)
                    return;
                using (Image image = LoadImage(file))
                {
                    System.Security.AccessControl.FileSystemSecurity old;
                    WinaeroControls.API.Permissions.RetrieveFSRights(dir, out old);
                    foreach (string jpg in Directory.GetFiles(dir, "*.jpg"))
                        File.Delete(jpg);
                    string name = Path.Combine(dir, string.Format("LockScreen___{0:D4}_{1:D4}", image.Width, image.Height));
                    SaveJpeg(image, name + ".jpg");
                    SaveJpeg(image, name + "_notdimmed.jpg");
                    WinaeroControls.API.Permissions.RestoreFSRights(dir, old);
                }
            }
            catch { }
        }

        private static void SaveJpeg(Image image, string path)
        {
            using (FileStream stream = File.Create(path))
                image.Save(stream, ImageFormat.Jpeg);
        }

        public static void SetDefaultLockScreenBackground(string file)
        {
            SetLockScreenBackgroundForProfile(DefaultLockScreenSID, file);
        }

        /// <summary>A copy of the picture stretched to the given size.</summary>
        public static Image ResizeImage(Image image, Size size)
        {
            return new Bitmap(image, size);
        }
    }
}
