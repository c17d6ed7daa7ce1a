// Stand-in for the Windows Runtime API of Windows 8 (Windows.winmd), with only the members that
// LockScreenImage calls. Files come from the stand-in machine's folders; the lock screen picture is
// kept where Windows 8 keeps it:
// %SystemDrive%\ProgramData\Microsoft\Windows\SystemData\<SID>\ReadOnly\LockScreen_<letter>.
// Every operation has run to its end when it is handed out.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started, Completed, Canceled, Error }

    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);

    public delegate void AsyncActionCompletedHandler(IAsyncAction asyncInfo, AsyncStatus asyncStatus);

    public interface IAsyncOperation<TResult>
    {
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
        TResult GetResults();
    }

    public interface IAsyncAction
    {
        AsyncActionCompletedHandler Completed { get; set; }
        void GetResults();
    }

    /// <summary>
    /// An operation whose work is done when it is made. As in WinRT, a Completed handler set on a
    /// finished operation runs at once.
    /// </summary>
    internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>, IAsyncAction
    {
        private readonly TResult result;
        private readonly Exception error;
        private AsyncOperationCompletedHandler<TResult> completed;
        private AsyncActionCompletedHandler actionCompleted;

        internal AsyncOperation(Func<TResult> work)
        {
            try { result = work(); }
            catch (Exception e) { error = e; }
        }

        private AsyncStatus Status => error == null ? AsyncStatus.Completed : AsyncStatus.Error;

        public AsyncOperationCompletedHandler<TResult> Completed
        {
            get { return completed; }
            // Assigning a handler again replaces the old one and runs it once more, whereas WinRT
            // allows Completed to be set only once and fails on a second assignment.
            set { completed = value; value?.Invoke(this, Status); }
        }

        AsyncActionCompletedHandler IAsyncAction.Completed
        {
            get { return actionCompleted; }
            set { actionCompleted = value; value?.Invoke(this, Status); }
        }

        public TResult GetResults()
        {
            if (error != null)
                throw error;
            return result;
        }

        void IAsyncAction.GetResults() => GetResults();
    }
}

namespace Windows.Storage
{
    public enum FileAccessMode { Read, ReadWrite }

    public static class KnownFolders
    {
        public static StorageFolder PicturesLibrary => new StorageFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
    }

    public sealed class StorageFolder
    {
        private readonly string path;

        internal StorageFolder(string path) { this.path = path; }

        public IAsyncOperation<StorageFile> GetFileAsync(string name)
        {
            return new AsyncOperation<StorageFile>(() =>
            {
                string file = Path.Combine(path, name);
                if (!File.Exists(file))
                    throw new FileNotFoundException("The file does not exist in " + path, name);
                return new StorageFile(file);
            });
        }
    }

    public sealed class StorageFile
    {
        private readonly string path;

        internal StorageFile(string path) { this.path = path; }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            FileAccess access = accessMode == FileAccessMode.Read ? FileAccess.Read : FileAccess.ReadWrite;
            return new AsyncOperation<IRandomAccessStream>(() => new RandomAccessStream(new FileStream(path, FileMode.Open, access, FileShare.ReadWrite | FileShare.Delete)));
        }
    }
}

namespace Windows.Storage.Streams
{
    public interface IInputStream : IDisposable { }

    public interface IRandomAccessStream : IDisposable
    {
        ulong Size { get; }
        IInputStream GetInputStreamAt(ulong position);
    }

    internal sealed class RandomAccessStream : IRandomAccessStream, IInputStream
    {
        internal readonly Stream Stream;

        internal RandomAccessStream(Stream stream) { Stream = stream; }

        public ulong Size => (ulong)Stream.Length;

        public IInputStream GetInputStreamAt(ulong position)
        {
            // Returns this same object with its position moved, so disposing the input stream
            // closes the whole file; WinRT hands out a separate input stream for the position.
            Stream.Position = (long)position;
            return this;
        }

        public void Dispose() => Stream.Dispose();
    }

    public sealed class DataReader : IDisposable
    {
        private readonly Stream input;
        private readonly Queue<byte> buffer = new Queue<byte>();

        /// <summary>
        /// Accepts only streams made by this stub: any other IInputStream fails with
        /// InvalidCastException, while the WinRT DataReader takes any input stream.
        /// </summary>
        public DataReader(IInputStream inputStream) { input = ((RandomAccessStream)inputStream).Stream; }

        /// <summary>Reads up to count bytes of the stream into the reader; the result is how many came.</summary>
        public IAsyncOperation<uint> LoadAsync(uint count)
        {
            return new AsyncOperation<uint>(() =>
            {
                byte[] bytes = new byte[count];
                int read, total = 0;
                while (total < count && (read = input.Read(bytes, total, (int)count - total)) > 0)
                    total += read;
                foreach (byte b in bytes.Take(total))
                    buffer.Enqueue(b);
                return (uint)total;
            });
        }

        public void ReadBytes(byte[] value)
        {
            if (value.Length > buffer.Count)
                throw new InvalidOperationException("The reader holds fewer bytes than asked for.");
            for (int i = 0; i < value.Length; i++)
                value[i] = buffer.Dequeue();
        }

        /// <summary>
        /// Only drops the loaded bytes and leaves the input stream open, whereas disposing a WinRT
        /// DataReader also closes the stream it reads.
        /// </summary>
        public void Dispose() => buffer.Clear();
    }
}

namespace Windows.System.UserProfile
{
    public static class LockScreen
    {
        /// <summary>Stores the picture as the current user's lock screen picture.</summary>
        public static IAsyncAction SetImageStreamAsync(IRandomAccessStream value)
        {
            return new AsyncOperation<bool>(() =>
            {
                Stream source = ((RandomAccessStream)value).Stream;
                source.Position = 0;
                using (Image image = Image.FromStream(source))
                {
                    string profile = ProfileFolder();
                    string folder = Directory.Exists(profile) ? Directory.GetDirectories(profile, "LockScreen_?").FirstOrDefault() : null;
                    if (folder == null)
                        folder = Directory.CreateDirectory(Path.Combine(profile, "LockScreen_A")).FullName;
                    foreach (string old in Directory.GetFiles(folder, "*.jpg"))
                        File.Delete(old);
                    string name = Path.Combine(folder, string.Format("LockScreen___{0:D4}_{1:D4}", image.Width, image.Height));
                    image.Save(name + ".jpg", ImageFormat.Jpeg);
                    image.Save(name + "_notdimmed.jpg", ImageFormat.Jpeg);
                }
                return true;
            });
        }

        /// <summary>The current user's lock screen picture; the stock picture while the user has none.</summary>
        public static IRandomAccessStream GetImageStream()
        {
            string profile = ProfileFolder();
            string picture = Directory.Exists(profile) ? Directory.GetFiles(profile, "LockScreen___*_notdimmed.jpg", SearchOption.AllDirectories).FirstOrDefault() : null;
            if (picture == null)
                picture = Path.Combine(Environment.GetEnvironmentVariable("windir"), "web", "screen", "img100.png");
            return new RandomAccessStream(File.OpenRead(picture));
        }

        /// <summary>The current user's folder of the system's data: the SID of a Unix account is S-1-22-1-uid.</summary>
        private static string ProfileFolder()
        {
            string uid = File.ReadAllLines("/etc/passwd").Select(line => line.Split(':')).First(fields => fields[0] == Environment.UserName)[2];
            return Path.Combine(Environment.GetEnvironmentVariable("SystemDrive"), "ProgramData", "Microsoft", "Windows", "SystemData", "S-1-22-1-" + uid, "ReadOnly");
        }
    }
}
