/*
 * Reads or replaces the Windows lock screen image from a form that never shows. The constructor
 * stores the action and path in static fields. When the message loop first asks to show the form,
 * SetVisibleCore keeps it hidden, runs the chosen action, then closes the form and exits the
 * application. "get" copies the lock screen image stream to the given path; "set" and "default"
 * save the source image as a JPEG in the user's Pictures folder, pass that file to the lock
 * screen, then delete it. Errors set exit code 1.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Windows.Forms;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System.UserProfile;

namespace LockScreenImage
{
	public class InvisibleForm : Form
	{
		private Form mInstance;
		private static string filepath = "";
		private static string action = "";

		public InvisibleForm(string _action, string _filepath)
		{
			filepath = _filepath;
			action = _action;
		}

		/// <summary>
		/// Application.Run calls this; the first call creates the handle and forces value to false
		/// so the window never appears.
		/// </summary>
		protected override async void SetVisibleCore(bool value)
		{
			if (mInstance == null)
			{
				CreateHandle();
				mInstance = this;
				value = false;
			}
			base.SetVisibleCore(value);

			try
			{
				switch (action)
				{
					case "get":
						await SaveLockScreenImage();
						break;
					case "set":
						await SetLockScreenImage(filepath);
						break;
					case "default":
						// Expands %windir% before the file check, since File.Exists does not
						// expand environment variables.
						await SetLockScreenImage(Environment.ExpandEnvironmentVariables("%windir%\\web\\screen\\img100.png"));
						break;
				}
			}
			catch
			{
				Environment.ExitCode = 1;
			}

			Close();
			Application.Exit();
		}

		/// <summary>
		/// Returns null when no installed encoder matches the format.
		/// </summary>
		private static ImageCodecInfo GetEncoder(ImageFormat format)
		{
			ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();

			foreach (ImageCodecInfo codec in codecs)
			{
				if (codec.FormatID == format.Guid)
				{
					return codec;
				}
			}
			return null;
		}

		private static async Task SetLockScreenImage(string ImagePath)
		{
			try
			{
				if (System.IO.File.Exists(ImagePath))
				{
					// A fresh GUID name keeps the temporary JPEG from replacing an existing
					// picture.
					string guid = Guid.NewGuid().ToString() + ".jpg";
					string newpath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), guid);
					var enc = GetEncoder(ImageFormat.Jpeg);
					var qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
					// Quality 100 is the highest JPEG quality setting.
					var ratio = new EncoderParameter(qualityEncoder, 100L);
					var parameters = new EncoderParameters(1);
					parameters.Param[0] = ratio;
					var image = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(ImagePath)));
					image.Save(newpath, enc, parameters);
					image.Dispose();
					try
					{
						StorageFolder photosFolder = KnownFolders.PicturesLibrary;
						// The copy is found again by name in the Pictures library, because the
						// lock screen call takes a WinRT stream and not a path.
						StorageFile file = await photosFolder.GetFileAsync(guid);
						using (var stream = await file.OpenAsync(FileAccessMode.Read))
							await LockScreen.SetImageStreamAsync(stream);
					}
					finally
					{
						// Deletes the temporary JPEG even when the lock screen call throws.
						System.IO.File.Delete(newpath);
					}
				}
				else return;

			}
			catch (Exception)
			{
				Environment.ExitCode = 1;
				return;
			}
		}

		/// <summary>
		/// Shared with SaveToFileCompleted, which reads the loaded bytes and disposes it.
		/// </summary>
		private static DataReader dr;
		private static async Task SaveLockScreenImage()
		{
			using (var imageStream = LockScreen.GetImageStream())
			{
				await SaveStreamToFile(imageStream);
			}
		}

		private static async Task SaveStreamToFile(IRandomAccessStream stream)
		{
			try
			{
				dr = new DataReader(stream.GetInputStreamAt(0));
				var loadData = dr.LoadAsync((uint)stream.Size);
				await loadData;
				// Runs only after the load finishes, so the Completed status is passed directly.
				SaveToFileCompleted(loadData, Windows.Foundation.AsyncStatus.Completed);
			}
			catch (Exception)
			{
				Environment.ExitCode = 1;
				return;
			}
		}
		private static void SaveToFileCompleted(Windows.Foundation.IAsyncOperation<UInt32> asyncInfo, Windows.Foundation.AsyncStatus asyncStatus)
		{
			if (asyncStatus == Windows.Foundation.AsyncStatus.Completed)
			{
				var totalFileSize = asyncInfo.GetResults();
				byte[] fileBytes = new byte[totalFileSize];
				dr.ReadBytes(fileBytes); //read file to be saved into this bytes buffer
										 //code to save to file -
				System.IO.FileStream f = new System.IO.FileStream(filepath, System.IO.FileMode.Create);
				f.Write(fileBytes, 0, fileBytes.Length);
				f.Flush();
				f.Close();
				dr.Dispose();
			}
		}
	}
}
