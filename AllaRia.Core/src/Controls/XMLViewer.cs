using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// A browser that shows XML through a temporary file, so the browser's own XML view formats
	/// it. The files are removed by ClearTempFiles, or on dispose when DeleteFileOnExit is set.
	/// </summary>
	public class XMLViewer : WebBrowser
	{
		private bool _deleteFileOnExit = true;
		private List<string> _tempFiles = new List<string>();

		public XMLViewer()
		{
		}

		public bool DeleteFileOnExit
		{
			get { return _deleteFileOnExit; }
			set { _deleteFileOnExit = value; }
		}

		/// <summary>
		/// Writes the content to a new temporary file (.xml or .htm) and navigates to it.
		/// </summary>
		public void SetTemporaryContent(string xml, bool isXml)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + (isXml ? ".xml" : ".htm"));
			File.WriteAllText(file, xml ?? string.Empty, Encoding.UTF8);
			_tempFiles.Add(file);
			bool allow = this.AllowNavigation;
			this.AllowNavigation = true;
			this.Navigate(new Uri(file));
			this.AllowNavigation = allow;
		}

		/// <summary>
		/// Deletes every temporary file this viewer wrote; files still locked are left.
		/// </summary>
		public void ClearTempFiles()
		{
			foreach (string file in _tempFiles.ToArray())
			{
				try
				{
					if (File.Exists(file)) File.Delete(file);
					_tempFiles.Remove(file);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _deleteFileOnExit)
				ClearTempFiles();
			base.Dispose(disposing);
		}
	}
}
