using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AllaRia.Core
{
	/// <summary>
	/// Class that defines a versioned file for saving and loading by object.
	/// </summary>
	public class BasicObjectFile
	{
		/// <summary>
		/// Versioned XML file handler
		/// </summary>
		protected static VersionedXMLFile VersionedFile 
		{
			get
			{
				if(_versionedFile == null)
				{
					// Created on first use; the ContentLoading handler is attached once here, so
					// every load through this instance runs the version check.
					_versionedFile = new VersionedXMLFile();
					_versionedFile.ContentLoading += new VersionedXMLFile.ContentLoadingEventHandler(_versionedFile_ContentLoading);
				}
				return _versionedFile;
			}
		}

		private static VersionedXMLFile _versionedFile = null;

		/// <summary>
		/// Current file version.
		/// </summary>
		protected static string CurrentFileVersionId = "1.0";


		private static void _versionedFile_ContentLoading(object sender, VersionedXMLFile.ContentLoadingEventArgs e)
		{
			// Any file whose version id differs from the current one is rejected by throwing, so
			// loading stops before its content is used.
			if(e.Version.Id != CurrentFileVersionId)
				throw new NotImplementedException("File version translation not implemented for parameter file");
		}


		/// <summary>
		/// Saves the object to the XML file specified in file name.
		/// </summary>
		/// <param name="fileName">Name of the file to save the parameters to.</param>
		public static void Save(string fileName, object data)
		{
			// Every save is stamped with the current version id, which is the only id a later load
			// will accept.
			VersionedXMLFile.FileVersionInfo fv = new VersionedXMLFile.FileVersionInfo(CurrentFileVersionId);

			VersionedFile.Save(fileName, fv, data);
		}

		/// <summary>
		/// Loads parameters from the XML file specified in file name.
		/// </summary>
		/// <param name="fileName">Name of the file to load the parameters from.</param>
		public static object Load(string fileName)
		{
			return Load(fileName, null);
		}

		/// <summary>
		/// Loads parameters from the XML file specified in file name.
		/// </summary>
		/// <param name="fileName">Name of the file to load the parameters from.</param>
		public static object Load(string fileName, SerializationBinder customBinder)
		{
			// A null binder is passed through as is; the single-argument overload relies on that.
			return VersionedFile.Load(fileName, customBinder);
		}
	}
}
