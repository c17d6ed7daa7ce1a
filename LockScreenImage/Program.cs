/*
 * Reads the action from the first argument and, for any action other than "default", a file path
 * from the second. It runs the hidden form only for get, set or default.
 */
using System;
using System.Windows.Forms;

namespace LockScreenImage
{
	static class Program
	{
		static string action = "";
		static string filepath = "";

		[STAThread]
		static void Main()
		{
			string[] args = Environment.GetCommandLineArgs();
			// args[0] is the program path, so fewer than two entries means no action was given.
			if (args.Length < 2)
			{
				return;
			}
			else
			{
				action = args[1].ToLower();

				if (action != "default")
				{
					if (args.Length < 3)
					{
						return;
					}
					else
					{
						// The path is lowercased as well as the action.
						filepath = args[2].ToLower();
					}
				}
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			switch (action)
			{
				case "get":
				case "set":
				case "default":
					Application.Run(new InvisibleForm(action, filepath));
					break;
				default:
					break;
			}
		}
	}
}
