/*
 * Entry point that picks one of three runs from the command line. Started with no arguments, it
 * checks the OS and process bitness, gets the EULA accepted, makes sure the current user's lock
 * screen folder exists (running the LockScreenImage.exe helper if not), then restarts itself
 * elevated with the user's SID and exits. An elevated run whose first argument is "rotate" applies
 * one random image from the registered slideshow folders to every listed profile and exits. Any
 * other elevated run sets the language, checks for updates and opens MainForm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinaeroControls.API;
using WinaeroControls.Classes;


namespace LockScreenCustomizer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // The OS check runs before the bitness check, so a non-Windows 8 system gets only
                // the first message.
                if (AppManager.OSVersion() != AppManager.WindowsVersion.Windows8)
                {
                    MessageBox.Show(Application.ProductName + " was desgined only for Windows 8", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (AppManager.is64BitOperatingSystem && !AppManager.is64BitProcess)
                {
                    MessageBox.Show(Translator.TranslateMessage("use_x64", "Please use application from x64 folder"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The SID is read here, before elevation, and handed to the elevated instance as
                // its first argument.
                string key = UserManager.GetCurrentUserSid();
                string lockScreenImage = Path.GetDirectoryName(Application.ExecutablePath) + "\\LockScreenImage.exe";
                string systemRuntime = Path.GetDirectoryName(Application.ExecutablePath) + "\\System.Runtime.WindowsRuntime.dll";
                string windowsWinmd = Path.GetDirectoryName(Application.ExecutablePath) + "\\Windows.winmd";
                // A length of 1 means only the executable path was given, so this block runs only
                // on the first, unelevated launch.
                if (Environment.GetCommandLineArgs().Length == 1)
                {
                    if (!Euals.isFreewareEULAAccepted())
                    {
                        // Declining the EULA ends the app, and acceptance is stored only after it
                        // has been shown.
                        if (!Euals.ShowFreewareEULA()) { Application.Exit(); return; }
                        Euals.AcceptFreewareEULA();
                    }
                    bool executed = false;
                    // The helper and the two runtime files beside it are checked only when the
                    // folder is missing, and it runs with "default" only in that case.
                    if (!LockScreenBackground.ValidateUserDir(key))
                    {
                        if (!File.Exists(lockScreenImage))
                        {
                            throw new NotSupportedException("This file is required but not exist: " + lockScreenImage);
                        }
                        if (!File.Exists(systemRuntime))
                        {
                            throw new NotSupportedException("This file is required but not exist: " + systemRuntime);
                        }
                        if (!File.Exists(windowsWinmd))
                        {
                            throw new NotSupportedException("This file is required but not exist: " + windowsWinmd);
                        }
                        Process p = Process.Start(lockScreenImage, "default");
                        p.WaitForExit();
                        Thread.Sleep(1000);
                        executed = true;
                    }
                    // This second check covers both cases: an existing folder, and one the helper
                    // should have created.
                    if (!LockScreenBackground.ValidateUserDir(key))
                    {
                        throw new NotSupportedException("Ooops! Failed to get your Lock Screen backgrounds folder. That's a pity. Try to set the Lock Screen image via \"PC Settings\" and then run this app again.");
                    }
                    // The " ep" flag marks that the helper ran, giving arguments such as "<sid>
                    // ep". If the elevation prompt is refused, Process.Start throws and the
                    // generic catch below exits without a message.
                    Process.Start(new ProcessStartInfo() { FileName = Application.ExecutablePath, Arguments = key + (executed ? " ep" : ""), Verb = "RunAs" });
                    Application.Exit();
                    return;
                }
            }
            catch (NotSupportedException ex)
            {
                // Only NotSupportedException messages reach the user, and every other exception
                // ends the app silently.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            catch (Exception)
            {
                Application.Exit();
                return;
            }
            // Reached only with arguments, which means in the elevated instance.
            Permissions.EnableOwnershipPriveleges();
            if (Environment.GetCommandLineArgs()[1] == "rotate") {
                try {
                    // CreateSubKey opens the key or creates it. Its value names are the folders,
                    // and under the slideshow key they are the profiles.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY);
                    string[] folders = key.GetValueNames();
                    key.Close();

                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY);
                    string[] profiles = key.GetValueNames();
                    key.Close();
                    if (folders.Length > 0 && profiles.Length > 0) {
                        List<string> images = new List<string>();
                        for (int i = 0; i < folders.Length; i++) {
                            // Images from all folders and their subfolders go into one list.
                            FileTools.GetFilesFromDirAndSubdirs(ref images, folders[i], new string[] { "*.png", "*.jpg", "*.jpeg" });
                        }
                        if (images.Count > 0) {
                            Random rand = new Random();                            
                            // The upper bound is exclusive, so with 3 images the index is 0, 1 or
                            // 2. The same image goes to every profile.
                            int nextImage = rand.Next(0, images.Count);
                            string imgPath = images[nextImage];
                            for (int i = 0; i < profiles.Length; i++) {
                                // The value name "default" selects the default background, and any
                                // other name is treated as a profile name.
                                if (profiles[i] == "default") {
                                    LockScreenBackground.SetDefaultLockScreenBackground(imgPath);
                                } else {
                                    LockScreenBackground.SetLockScreenBackgroundForProfile(profiles[i], imgPath);
                                }                                
                            }
                        }
                    }
                } catch { }
                // Rotation ends here whether it succeeded or not, without showing any UI.
                Application.Exit();
                return;
            }
            Translator.Language = Translator.GetLanguageFromSettings();            
            AppManager.CheckForUpdates("http://updates.example/updates/lsc.txt", "http://updates.example/comment.php?comment.news.211");           
            Application.Run(new MainForm());
        }
                
    }
}
