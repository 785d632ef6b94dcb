using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace AllaRia.Core
{
	/// <summary>
	/// Saves an object graph inside a small XML envelope that carries a version id, and loads it
	/// back. ContentLoading is raised with the file's version before the content is read (a
	/// handler throws to reject the file); ContentLoaded is raised with the version and the
	/// loaded content (a handler may migrate it).
	/// The content is the BinaryFormatter image of the graph, in base64, so generic lists and
	/// derived types round-trip and a SerializationBinder can remap types.
	/// </summary>
	public class VersionedXMLFile
	{
		private const string ROOT_ELEMENT = "VersionedXMLFile";
		private const string VERSION_ELEMENT = "Version";
		private const string CONTENT_ELEMENT = "Content";

		#region Nested types

		/// <summary>
		/// Version stamp written with the content.
		/// </summary>
		[Serializable]
		public class FileVersionInfo
		{
			private string _id;

			public FileVersionInfo(string id)
			{
				_id = id;
			}

			public string Id
			{
				get { return _id; }
			}

			public override string ToString()
			{
				return _id;
			}
		}

		public class ContentLoadingEventArgs : EventArgs
		{
			private FileVersionInfo _version;

			public ContentLoadingEventArgs(FileVersionInfo version)
			{
				_version = version;
			}

			public FileVersionInfo Version
			{
				get { return _version; }
			}
		}

		public class ContentLoadedEventArgs : EventArgs
		{
			private FileVersionInfo _version;
			private object _content;

			public ContentLoadedEventArgs(FileVersionInfo version, object content)
			{
				_version = version;
				_content = content;
			}

			public FileVersionInfo Version
			{
				get { return _version; }
			}

			/// <summary>
			/// The loaded object; a handler may replace it, and Load returns what is left here.
			/// </summary>
			public object Content
			{
				get { return _content; }
				set { _content = value; }
			}
		}

		public delegate void ContentLoadingEventHandler(object sender, ContentLoadingEventArgs e);
		public delegate void ContentLoadedEventHandler(object sender, ContentLoadedEventArgs e);

		#endregion

		public event ContentLoadingEventHandler ContentLoading;
		public event ContentLoadedEventHandler ContentLoaded;

		public VersionedXMLFile()
		{
		}

		/// <summary>
		/// Writes content, stamped with version, to fileName (replacing it).
		/// </summary>
		public void Save(string fileName, FileVersionInfo version, object content)
		{
			if (version == null) throw new ArgumentNullException("version");

			string payload;
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, content);
				payload = Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.InsertLineBreaks);
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(fileName, settings))
			{
				w.WriteStartElement(ROOT_ELEMENT);
				w.WriteStartElement(VERSION_ELEMENT);
				w.WriteAttributeString("Id", version.Id);
				w.WriteEndElement();
				w.WriteStartElement(CONTENT_ELEMENT);
				w.WriteAttributeString("Type", content == null ? string.Empty : content.GetType().FullName);
				w.WriteString(payload);
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}

		public object Load(string fileName)
		{
			return Load(fileName, null);
		}

		/// <summary>
		/// Reads the file written by Save. customBinder, when not null, maps the stored type names
		/// to types. Throws when the file is not such an envelope, and passes on any exception of
		/// a ContentLoading or ContentLoaded handler.
		/// </summary>
		public object Load(string fileName, SerializationBinder customBinder)
		{
			XmlDocument doc = new XmlDocument();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader r = XmlReader.Create(fileName, settings))
			{
				doc.Load(r);
			}

			XmlElement root = doc.DocumentElement;
			XmlElement ver = root == null ? null : root[VERSION_ELEMENT];
			XmlElement content = root == null ? null : root[CONTENT_ELEMENT];
			if (root == null || root.Name != ROOT_ELEMENT || ver == null || content == null)
				throw new InvalidDataException("The file is not a versioned data file: " + fileName);

			FileVersionInfo version = new FileVersionInfo(ver.GetAttribute("Id"));
			OnContentLoading(new ContentLoadingEventArgs(version));

			object data;
			using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(content.InnerText)))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				if (customBinder != null) formatter.Binder = customBinder;
				data = formatter.Deserialize(ms);
			}

			ContentLoadedEventArgs loaded = new ContentLoadedEventArgs(version, data);
			OnContentLoaded(loaded);
			return loaded.Content;
		}

		protected virtual void OnContentLoading(ContentLoadingEventArgs e)
		{
			if (ContentLoading != null) ContentLoading(this, e);
		}

		protected virtual void OnContentLoaded(ContentLoadedEventArgs e)
		{
			if (ContentLoaded != null) ContentLoaded(this, e);
		}
	}
}
