using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace DALNORALaunch
{
	/// <summary>
	/// Started by the update wizard (or in place of DALNORA.exe): waits for a running DALNORA to end, copies the
	/// files of each updates/_update_&lt;version&gt; folder over the program folder, removes that folder and starts
	/// DALNORA.exe with the launcher's own arguments.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string appFolder = AppDomain.CurrentDomain.BaseDirectory;
			while (Process.GetProcesses().Any(IsProgram))
				Thread.Sleep(500);

			string updates = Path.Combine(appFolder, "updates");
			foreach (string folder in Directory.Exists(updates) ? Directory.GetDirectories(updates, "_update_*") : new string[0])
			{
				foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
				{
					string target = Path.Combine(appFolder, file.Substring(folder.Length + 1));
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.Copy(file, target, true);
				}
				Directory.Delete(folder, true);
			}

			Process.Start(Path.Combine(appFolder, "DALNORA.exe"), string.Join(" ", args.Select(a => "\"" + a + "\"")));
		}

		/// <summary>
		/// A running DALNORA: by its name, or under Mono (where it runs as "mono DALNORA.exe") by its command line.
		/// </summary>
		private static bool IsProgram(Process p)
		{
			try
			{
				string cmdline = "/proc/" + p.Id + "/cmdline";
				return p.ProcessName == "DALNORA" || File.Exists(cmdline) && File.ReadAllText(cmdline).Contains("DALNORA.exe\0");
			}
			catch (Exception)
			{
				return false; // ended meanwhile
			}
		}
	}
}
