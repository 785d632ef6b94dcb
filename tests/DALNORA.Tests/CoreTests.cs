using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.Core.Data;
using AllaRia.Core.Security;
using Xunit;

namespace DALNORA.Tests
{
	public class CoreTests : IDisposable
	{
		// The seed the program gives DESEncryption at start-up, so parallel tests agree on it.
		private const string AppSeed = "YOUR_APP_ENCRYPTION_KEY";

		private readonly string _dir = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"));
		private readonly RecordingMessageBox _messages = new RecordingMessageBox();

		public CoreTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			_messages.Dispose();
			// A cleanup failure, such as a file still held open, must not fail a test that has
			// already passed.
			try { Directory.Delete(_dir, true); } catch (IOException) { }
		}

		[Serializable]
		public class Settings
		{
			/// <summary>
			/// The members cover a custom list, a generic queue, a Color and a plain int, so the
			/// round trip exercises each kind.
			/// </summary>
			public DBConnectionDefList Connections = new DBConnectionDefList();
			public Queue<string> RecentFiles = new Queue<string>();
			public Color Shade = Color.Empty;
			public int Interval;
		}

		[Serializable]
		public class Note : EncryptedMessage
		{
			public string Text;
			public Note() { }
			/// <summary>
			/// A reply built from a request carries the request's id as ReplyToId and shares its
			/// thread id, as the assertions further down check.
			/// </summary>
			public Note(Note request) : base(request) { }
		}

		// Settings with their lists round-trip through the envelope; the handlers see the stored
		// version and may migrate the loaded content.
		[Fact]
		public void VersionedFileRoundTripsSettingsAndRaisesVersionEvents()
		{
			Settings s = new Settings();
			s.Connections.Add(new DBConnectionDef("local", "System.Data.SqlClient", "Server=127.0.0.1"));
			s.RecentFiles.Enqueue("a.wsdl");
			s.Shade = Color.Red;
			string file = Path.Combine(_dir, "settings.wss");
			VersionedXMLFile vf = new VersionedXMLFile();
			vf.Save(file, new VersionedXMLFile.FileVersionInfo("2.5"), s);

			List<string> seen = new List<string>();
			vf.ContentLoading += (o, e) => seen.Add("loading " + e.Version.Id);
			// Interval is saved as 0. Reading back 5 proves that the object the handler changed is
			// the one Load returns.
			vf.ContentLoaded += (o, e) => { seen.Add("loaded " + e.Version.Id); ((Settings)e.Content).Interval = 5; };
			Settings back = (Settings)vf.Load(file);

			// The stored version reaches both events, and "loading" always fires before "loaded".
			Assert.Equal(new[] { "loading 2.5", "loaded 2.5" }, seen);
			Assert.Equal("local", back.Connections[0].Name);
			Assert.Equal("Server=127.0.0.1", back.Connections[0].ConnectionString);
			Assert.Equal("a.wsdl", back.RecentFiles.Peek());
			Assert.Equal(Color.Red, back.Shade);
			Assert.Equal(5, back.Interval);
		}

		// BasicObjectFile rejects another version from its ContentLoading handler, before any
		// content is handed out.
		[Fact]
		public void BasicObjectFileRefusesOtherVersion()
		{
			string file = Path.Combine(_dir, "params.binobj");
			// This is written with version "0.9" directly. BasicObjectFile.Save below writes the
			// version that BasicObjectFile accepts.
			new VersionedXMLFile().Save(file, new VersionedXMLFile.FileVersionInfo("0.9"), "data");
			Assert.Throws<NotImplementedException>(() => BasicObjectFile.Load(file));

			BasicObjectFile.Save(file, "data");
			Assert.Equal("data", BasicObjectFile.Load(file));
		}

		[Fact]
		public void EncryptedMessageRoundTripsAsDerivedTypeAndRefusesTamperedText()
		{
			DESEncryption.Instance.SetSeed(AppSeed);
			Note request = new Note();
			Note reply = new Note(request);
			reply.Text = "licence";

			string text = reply.ToEncryptedText();
			// The message text is Base64. The decoded bytes must not contain the plain value.
			Assert.DoesNotContain("licence", Encoding.UTF8.GetString(Convert.FromBase64String(text)));
			EncryptedMessage back = EncryptedMessage.CreateFromEncryptedText(text);
			Note note = Assert.IsType<Note>(back);
			Assert.Equal("licence", note.Text);
			Assert.Equal(request.MessageId, note.ReplyToId);
			Assert.Equal(request.MessageThreadId, note.MessageThreadId);

			char[] chars = text.ToCharArray();
			// Both 'A' and 'B' are valid Base64 characters, so the text still decodes. The failure
			// must therefore come from the content no longer decrypting or deserialising.
			chars[2] = chars[2] == 'A' ? 'B' : 'A';
			Assert.ThrowsAny<Exception>(() => EncryptedMessage.CreateFromEncryptedText(new string(chars)));
			string sealedText = new DESEncryption(AppSeed).Encrypt("licence");
			Assert.Equal("licence", new DESEncryption(AppSeed).Decrypt(sealedText));
			// Text sealed with one seed must not open with another.
			Assert.ThrowsAny<Exception>(() => new DESEncryption("another key").Decrypt(sealedText));
		}

		[Fact]
		public void ContentDetectorTellsTextXmlDataSetAndImage()
		{
			ContentDetector cd = new ContentDetector();
			DataSet ds = new DataSet("Result");
			ds.Tables.Add("T").Columns.Add("A");
			StringWriter sw = new StringWriter();
			ds.WriteXml(sw, XmlWriteMode.WriteSchema);
			byte[] png;
			using (Bitmap bmp = new Bitmap(2, 2))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				png = ms.ToArray();
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<a>1</a>");

			Assert.Equal(ContentType.Text, cd.GetContentType("plain words"));
			// Flags combine. XML text is also Text, and XML carrying a DataSet schema gets all
			// three flags.
			Assert.Equal(ContentType.Text | ContentType.XML, cd.GetContentType("<?xml version=\"1.0\"?><a/>"));
			Assert.Equal(ContentType.Text | ContentType.XML | ContentType.DataSet, cd.GetContentType("<?xml version=\"1.0\"?>" + sw));
			// A DataSet object gives DataSet alone, without Text or XML.
			Assert.Equal(ContentType.DataSet, cd.GetContentType(ds));
			Assert.Equal(ContentType.Binary | ContentType.Image, cd.GetContentType(png));
			Assert.True(cd.IsImageOfType(png, ImageContentType.Png));
			Assert.Equal(ContentType.XML, cd.GetContentType(new NoLockXMLFragment(doc.DocumentElement)));
			Assert.Equal(ContentType.CustomClass, cd.GetContentType(new NoLockCustomClass(new Settings())));
		}

		// The DataSet editor saves through the versioned file (.binobj) and as XML, and reads both back.
		[Fact]
		public void DataSetEditorSavesAndLoadsDataSet()
		{
			DataSet ds = new DataSet("Orders");
			DataTable t = ds.Tables.Add("Order");
			t.Columns.Add("Id", typeof(int));
			t.Columns.Add("Item", typeof(string));
			t.Rows.Add(1, "pen");
			t.Rows.Add(2, "ink");

			using (DataSetEditorControl editor = new DataSetEditorControl())
			{
				editor.DataSet = ds;
				foreach (string name in new[] { "orders.binobj", "orders.xml" })
				{
					string file = Path.Combine(_dir, name);
					Assert.False(editor.SaveToFile(file));
					DataSet back = DataSetEditorControl.LoadDataSetFromFile(file);
					Assert.Equal("ink", back.Tables["Order"].Rows[1]["Item"]);
					Assert.Equal(2, back.Tables["Order"].Rows[1]["Id"]);
				}
			}
			// Neither extension's save and reload may show a message.
			Assert.Empty(_messages.Shown);

			// A versioned file that holds no DataSet is refused with a message.
			string other = Path.Combine(_dir, "other.binobj");
			BasicObjectFile.Save(other, "not a dataset");
			// Exactly one message is shown, and no DataSet is returned.
			Assert.Null(DataSetEditorControl.LoadDataSetFromFile(other));
			Assert.Single(_messages.Shown);

			// A file that fails to load leaves the edited DataSet in the editor.
			using (DataSetEditorControl editor = new DataSetEditorControl())
			{
				editor.DataSet = ds;
				Assert.False(editor.LoadFromFile(other));
				Assert.Same(ds, editor.DataSet);
			}

			// A binary file written by the older serializer still opens.
			string old = Path.Combine(_dir, "orders.obp");
			Utils.XML.SaveToFile(old, ds);
			DataSet oldBack = DataSetEditorControl.LoadDataSetFromFile(old);
			Assert.NotNull(oldBack);
			Assert.Equal("ink", oldBack.Tables["Order"].Rows[1]["Item"]);
		}

		// Failing queries show the error and give no table.
		[Fact]
		public void QueryFormShowsErrorAndReturnsNoTable()
		{
			using (QueryForm form = new QueryForm())
			{
				DBConnectionDefList list = new DBConnectionDefList();
				list.Add(new DBConnectionDef("broken", "No.Such.Provider", "x"));
				form.Connections = list;
				form.SQL = "  ";
				Assert.False(form.RunQuery());
				form.SQL = "SELECT 1";
				Assert.False(form.RunQuery());
				Assert.Null(form.Results);
				// Each failed run shows one message: one for the blank SQL and one for the unknown
				// provider.
				Assert.Equal(2, _messages.Shown.Count);
			}
		}

		// Objects leaving the proxy domain become a table whose custom-typed members are text.
		[Fact]
		public void ClassArrayBecomesTableOfMembers()
		{
			Settings a = new Settings();
			a.Interval = 3;
			DataSet ds = DataXForm.ClassArrayToDataSet(new[] { a, new Settings() }, false, true);
			DataTable t = ds.Tables["Settings"];
			Assert.Equal(2, t.Rows.Count);
			// Rows follow the order of the array, so the first row is the one with Interval 3.
			Assert.Equal(3, t.Rows[0]["Interval"]);
			Assert.Equal(typeof(string), t.Columns["Connections"].DataType);
		}

		[Fact]
		public void NamedObjectListFindsAndSortsByName()
		{
			DBConnectionDefList list = new DBConnectionDefList();
			list.Add(new DBConnectionDef("beta", null, null));
			list.Add(new DBConnectionDef("Alpha", null, null));
			// Name lookup ignores case.
			Assert.True(list.ContainsName("ALPHA"));
			Assert.False(list.ContainsName("gamma"));
			list.SortByName();
			Assert.Equal("Alpha", list[0].Name);
			// ToString gives the name.
			Assert.Equal("Alpha", list[0].ToString());
			list.Sort(BaseNamedObject.CompareByDisplayName);
			Assert.Equal("beta", list[1].DisplayName);
		}

		// Exceptions reach the log sink with each inner exception one tab deeper.
		[Fact]
		public void LogServiceWritesExceptionChainToSink()
		{
			LogService log = new LogService();
			List<string> lines = new List<string>();
			log.TargetHandler = (msg, details) => lines.Add(msg);
			log.Write(new Exception("outer", new Exception("middle", new Exception("inner"))));
			Assert.Equal(new[] { "outer", "\tmiddle", "\t\tinner" }, lines);
		}
	}
}
