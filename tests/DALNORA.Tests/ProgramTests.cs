using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using AllaRia.Activation;
using AllaRia.Core;
using AllaRia.Core.Data;
using AllaRia.Core.Security;
using AllaRia.Core.Viewers;
using AllaRia.WebServices;
using DALNORA.Activation;
using DALNORA.AppUpdates;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;

namespace DALNORA.Tests
{
	/// <summary>
	/// The program's jobs as the main window joins them (Program and MainForm are static/shared,
	/// so these tests run one after the other in this class).
	/// </summary>
	public class ProgramTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets its own folder.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "dalnora-prg-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// As a field initialiser, this swaps in the recording provider before any test code runs.
		/// </summary>
		private readonly RecordingMessageBox _messages = new RecordingMessageBox();

		public ProgramTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			// The provider is restored first. A failed folder delete, for example a file still
			// open, is swallowed so cleanup never fails a test.
			_messages.Dispose();
			try { Directory.Delete(_dir, true); } catch (Exception) { }
		}

		/// <summary>A main window with settings read from the given file (new settings if none).</summary>
		private MainForm CreateMainWindow(string settingsFile)
		{
			MainForm form = new MainForm();
			// Program.MainWindow is static, so each test replaces the window left by the one
			// before.
			Program.MainWindow = form;
			// With null, the name points at a file that does not exist in the empty folder.
			form.LoadSettings(settingsFile ?? Path.Combine(_dir, "none.wss"));
			// GetFromExtension and OnOpen in later tests need the document definitions.
			form.AddDocumentDefinitions();
			return form;
		}

		private static WSDLConnection NewConnection(string name, string wsdl, string url)
		{
			WSDLConnection conn = new WSDLConnection();
			conn.Name = name;
			conn.WSDLLocation = wsdl;
			conn.Urls.Add(new WebServiceUrl(url, name));
			return conn;
		}

		[Fact]
		public void MainWindowListsTheMethodsOfTheRegisteredService()
		{
			using (SampleServiceFixture service = new SampleServiceFixture())
			{
				AppSettings settings = new AppSettings();
				settings.TempAssemblyDir = service.TempDir + Path.DirectorySeparatorChar;
				settings.Connections.Add(NewConnection("Sample", service.WsdlUrl, service.Address));
				string file = Path.Combine(_dir, "settings.wss");
				settings.Save(file);

				using (MainForm form = CreateMainWindow(file))
				{
					// With one connection loaded, the first one is selected.
					Assert.Equal(0, Program.SelectedConnectionIndex);
					TreeNode node = Assert.Single(form.Explorer.Nodes.Cast<TreeNode>());
					Assert.Equal("Sample", node.Text);
					// The method nodes come from the running service's WSDL.
					string[] methods = node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
					Assert.Contains("Greet", methods);
					Assert.Contains("Squares", methods);
				}
			}
		}

		[Fact]
		public void RemovingTheFirstServiceLeavesTheOthersListedAndTheIndexValid()
		{
			using (SampleServiceFixture service = new SampleServiceFixture())
			{
				AppSettings settings = new AppSettings();
				settings.TempAssemblyDir = service.TempDir + Path.DirectorySeparatorChar;
				// All three connections use the same service, so only their names tell the nodes
				// apart.
				foreach (string name in new[] { "First", "Second", "Third" })
					settings.Connections.Add(NewConnection(name, service.WsdlUrl, service.Address));
				string file = Path.Combine(_dir, "three.wss");
				settings.Save(file);

				using (MainForm form = CreateMainWindow(file))
				{
					Assert.NotEqual(IntPtr.Zero, form.Explorer.Handle); // the tree raises selection events once it has its window
					// Yes confirms the removal.
					_messages.Answer = DialogResult.Yes;
					((DevComponents.DotNetBar.ButtonItem)form.Controls.Find("btnRemoveService", true)[0].Tag).RaiseClick();

					// The first connection is gone and the rest keep their method nodes.
					Assert.Equal(new[] { "Second", "Third" }, form.Explorer.Nodes.Cast<TreeNode>().Select(n => n.Text));
					Assert.All(form.Explorer.Nodes.Cast<TreeNode>(), n => Assert.Contains("Greet", n.Nodes.Cast<TreeNode>().Select(m => m.Text)));
					// Three connections become two, so the index must now be 0 or 1.
					Assert.InRange(Program.SelectedConnectionIndex, 0, Program.AppSettings.Connections.Count - 1);
					Assert.Equal("Second", Program.SelectedConnection.Name);
				}
			}
		}

		// Settings without services, applied after a service was selected, leave none selected.
		[Fact]
		public void SettingsWithoutServicesAppliedAfterASelectionSelectNone()
		{
			using (MainForm form = CreateMainWindow(null))
			{
				Program.AppSettings.Connections.Add(NewConnection("Calc", "http://127.0.0.1:1/calc.asmx?wsdl", "http://127.0.0.1:1/calc.asmx"));
				Program.SelectedConnectionIndex = 0;

				// The old index 0 would point past an empty list. SelectedConnection must then be
				// null rather than throw.
				Program.AppSettings = new AppSettings();

				Assert.Null(Program.SelectedConnection);
			}
		}

		[Fact]
		public void SettingsWithConnectionsAndLayoutAreSavedAndReadBack()
		{
			string file = Path.Combine(_dir, "layout.wss");
			// This is a bare form, not CreateMainWindow, because only its layout is saved and
			// Program is left alone.
			using (MainForm form = new MainForm())
			{
				AppSettings settings = new AppSettings();
				settings.Connections.Add(NewConnection("Calc", "http://127.0.0.1:1/calc.asmx?wsdl", "http://127.0.0.1:1/calc.asmx"));
				form.SideBar.Width = 301;
				form.BottomSplitter.Expanded = false;
				form.Ribbon.QatLayout = "0,btnOpen";
				settings.SaveWindow(form);
				settings.Save(file);
			}

			// The settings are read straight from the file, and a second form below shows the
			// layout came from there.
			AppSettings loaded = AppSettings.CreateFromFile(file);
			WSDLConnection conn = Assert.IsType<WSDLConnection>(Assert.Single(loaded.Connections));
			Assert.Equal("Calc", conn.Name);
			Assert.Equal("http://127.0.0.1:1/calc.asmx?wsdl", conn.WSDLLocation);
			Assert.Equal("http://127.0.0.1:1/calc.asmx", conn.SelectedUrl.Url);
			using (MainForm form = new MainForm())
			{
				loaded.ApplyToWindow(form);
				Assert.Equal(301, form.SideBar.Width);
				Assert.False(form.BottomSplitter.Expanded);
				Assert.Equal("0,btnOpen", form.Ribbon.QatLayout);
			}
		}

		[Fact]
		public void DataSetDocumentIsCreatedSavedAndOpenedAgain()
		{
			using (MainForm form = CreateMainWindow(null))
			{
				// The lookup key includes the leading dot.
				DocTypeDefintion def = Program.DocumentDefinitions.GetFromExtension(".xmlds");
				// Creating a document selects it and checks the Data ribbon tab.
				DataSetEditorControl editor = Assert.IsType<DataSetEditorControl>(def.OnCreateNew());
				Assert.Same(editor, form.ViewManager.GetSelectedControl());
				Assert.True(form.RibbonTabData.Checked);

				DataSet ds = new DataSet("Numbers");
				DataTable table = ds.Tables.Add("Squares");
				table.Columns.Add("N", typeof(int));
				table.Rows.Add(7);
				editor.DataSet = ds;
				string file = Path.Combine(_dir, "numbers.xmlds");
				Assert.False(editor.SaveToFile(file)); // false = saved

				// OnOpen returns the opened path and opens a new control rather than reusing the
				// editor.
				Assert.Equal(file, Program.DocumentDefinitions.OnOpen(file, true));
				DataSetEditorControl opened = Assert.IsType<DataSetEditorControl>(form.ViewManager.GetSelectedControl());
				Assert.NotSame(editor, opened);
				Assert.Equal(7, opened.DataSet.Tables["Squares"].Rows[0]["N"]);
				Assert.Contains(file, Program.AppSettings.RecentFiles);
			}
		}

		[Fact]
		public void ContentManagerLaysOutTheResultsOfACall()
		{
			using (MainForm form = CreateMainWindow(null))
			{
				ContentManager cm = form.ContentManager;
				// Text is HTML-escaped.
				Assert.Contains("hello &lt;b&gt;", cm.GetFormattedText("hello <b>", null, "Greet", true));

				DataSet ds = new DataSet();
				ds.Tables.Add("Squares").Columns.Add("N", typeof(int));
				DataSetEditorControl viewer = Assert.IsType<DataSetEditorControl>(cm.CreateDSViewer(ds));
				Assert.Same(ds, viewer.DataSet);

				string error = cm.GetFormattedException(new InvalidOperationException("divide by zero"), null, "Divide");
				Assert.Contains("divide by zero", error);
				Assert.Contains("Divide", error);

				// The sizes are formatted with the same helper, so the expectations follow its
				// format. Start and end are 250 ms apart, giving "0hr 0min 0sec 250ms". 42 is an
				// int, hence System.Int32.
				string request = new string('q', 2048), response = new string('r', 10);
				DateTime start = new DateTime(2020, 1, 1, 10, 0, 0);
				string stats = cm.GetStatistics(42, null, "Add", request, response, start, start.AddMilliseconds(250));
				Assert.Contains("<b>Add</b>", stats);
				Assert.Contains(Utils.FormatByteSize(2048), stats);
				Assert.Contains(Utils.FormatByteSize(10), stats);
				Assert.Contains("0hr 0min 0sec 250ms", stats);
				Assert.Contains("System.Int32", stats);
			}
		}

		[Fact]
		public void ProfessionalFeatureIsRefusedAtTrialLevelWithItsMessage()
		{
			using (MainForm form = CreateMainWindow(null))
			{
				// The private static field is set by name, so renaming it breaks this test only at
				// run time. A new DNBClientActivation reports Trial.
				typeof(Program).GetField("_currentActivation", BindingFlags.NonPublic | BindingFlags.Static)
					.SetValue(null, new DNBClientActivation());
				Assert.Equal(AppLicense.LicenseLevel.Trial, Program.CurrentActivation.WorkingLicense.Level);

				Assert.False(Program.IsFeatureAllowed(Program.LicensedFeature.ViewProxySource));
				Assert.Equal("The feature 'View Proxy Source' is not available at the Trial license level.\r\n" +
					"Please upgrade for full functionality.", Assert.Single(_messages.Shown));
			}
		}

		[Fact]
		public void UpdateZipIsDownloadedFromAFileUrlAndUnpacked()
		{
			string zip = Path.Combine(_dir, "source.zip");
			using (ZipOutputStream zs = new ZipOutputStream(File.Create(zip)))
			{
				ZipEntry entry = new ZipEntry("docs/readme.txt");
				entry.DateTime = DateTime.Now.AddDays(1);
				zs.PutNextEntry(entry);
				byte[] data = System.Text.Encoding.UTF8.GetBytes("version 9.9");
				zs.Write(data, 0, data.Length);
			}
			ProductUpdateDescriptor update = new ProductUpdateDescriptor();
			// A file URI keeps the download off the network.
			update.DownloadUrl1 = new Uri(zip).AbsoluteUri;
			update.ProductVersion = "9.9";
			string dest = Path.Combine(_dir, "updates", "update_9.9.zip");

			UpdateDownloadWorker worker = new UpdateDownloadWorker();
			worker.WorkerReportsProgress = true;
			UpdateDownloadWorkerResult result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// The handler keeps the result and releases the test thread, which waits up to 30 s.
			worker.RunWorkerCompleted += (s, e) => { result = (UpdateDownloadWorkerResult)e.Result; done.Set(); };
			worker.RunWorkerAsync(new UpdateDownloadWorkerParams(update, "SERIAL", "0.0.0.0", dest, null));

			Assert.True(done.WaitOne(30000));
			Assert.Null(result.Error);
			Assert.True(result.Success);
			// The zip unpacks into "_update_9.9" beside it, and the downloaded zip is then
			// removed.
			Assert.Equal("version 9.9", File.ReadAllText(Path.Combine(_dir, "updates", "_update_9.9", "docs", "readme.txt")));
			Assert.False(File.Exists(dest));
		}

		[Fact]
		public void LauncherAppliesTheUnpackedUpdateAndStartsTheProgram()
		{
			// A copy of the program folder: the launcher, a stand-in DALNORA.exe (writes the file its argument names), an older file.
			string launcher = Path.Combine(_dir, Program.APPLICATION_LAUNCHER_EXE);
			File.Copy(Path.Combine(SampleServiceFixture.BinDir, Program.APPLICATION_LAUNCHER_EXE), launcher);
			// This is compiled as DALNORA.exe in the copied folder. It writes "started" to the
			// file named by its first argument.
			CompilerParameters cp = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(_dir, "DALNORA.exe") };
			Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(cp,
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(a[0], \"started\"); } }").Errors);
			string file = Path.Combine(_dir, "docs", "readme.txt"), update = Path.Combine(_dir, "updates", "_update_9.9");
			Directory.CreateDirectory(Path.Combine(_dir, "docs"));
			File.WriteAllText(file, "version 1.0");
			Directory.CreateDirectory(Path.Combine(update, "docs"));
			File.WriteAllText(Path.Combine(update, "docs", "readme.txt"), "version 9.9");

			string marker = Path.Combine(_dir, "started by launcher.txt");
			Assert.True(Process.Start(launcher, "\"" + marker + "\"").WaitForExit(30000));
			// The launcher may exit before the program it started has written, so this polls for
			// up to 150 × 200 ms = 30 s.
			for (int i = 0; i < 150 && !File.Exists(marker); i++) Thread.Sleep(200);
			Assert.Equal("started", File.ReadAllText(marker));
			// The unpacked file replaced the older one, and the update folder was removed.
			Assert.Equal("version 9.9", File.ReadAllText(file));
			Assert.False(Directory.Exists(update));
		}

		[Fact]
		public void ScriptOpenedAndExecutedFromItsEditorCreatesATextDocument()
		{
			using (MainForm form = CreateMainWindow(null))
			{
				AllaRia.Scripting.Script script = new AllaRia.Scripting.Script();
				// 6 * 7 is worked out only when the script runs, so "from script 42" shows the
				// code ran.
				script.CodeText = "public void Execute() { CreateTextDocument(\"out.txt\").Text = \"from script \" + (6 * 7); }";
				string file = Path.Combine(_dir, "make.vwscript");
				script.Save(file, true);

				Assert.Equal(file, Program.DocumentDefinitions.OnOpen(file, true));
				AllaRia.Scripting.UI.ScriptEditor editor = Assert.IsType<AllaRia.Scripting.UI.ScriptEditor>(form.ViewManager.GetSelectedControl());
				editor.DoExecute();

				AllaRia.Core.Viewers.External.ITextContainer doc = Assert.IsAssignableFrom<AllaRia.Core.Viewers.External.ITextContainer>(form.ViewManager.GetSelectedControl());
				Assert.Equal("from script 42", doc.Text);
				// Nothing went through the message provider during open and run.
				Assert.Empty(_messages.Shown);
			}
		}

		/// <summary>Answers the next dialog: fill is given its input (first control), then OK.</summary>
		private static void Answer(Action<Control> fill)
		{
			// The handler is declared first so the lambda can unhook itself and answer only one
			// dialog. Setting DialogResult closes a modal form.
			EventHandler idle = null;
			idle = (s, e) =>
			{
				Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dlg == null) return;
				Application.Idle -= idle;
				// This relies on the dialog's first control being its input.
				fill(dlg.Controls[0]);
				dlg.DialogResult = DialogResult.OK;
			};
			// It must be hooked before the call that shows the dialog, since that call blocks
			// until the dialog closes.
			Application.Idle += idle;
		}

		[Fact]
		public void SecurityMenuSignsEnvelopesAndEncryptsWithTheUsersCertificateOrAPassword()
		{
			// The test certificate (dalnora-test.pfx, made with openssl) goes into the user's "My"
			// store. Mono finds its private key in the key container named by the SHA-256 of the
			// certificate's signed part, where `certmgr -importKey` would put it.
			X509Certificate2 cert = new X509Certificate2(Path.Combine(SampleServiceFixture.BinDir, "dalnora-test.pfx"), "dalnora", X509KeyStorageFlags.Exportable);
			CspParameters csp = new CspParameters();
			csp.KeyContainerName = "62F9854D5A2A963E5CC68D7066FB2233B9F07C28B7EE00B49A24A1A3E5C306F0";
			RSACryptoServiceProvider key = new RSACryptoServiceProvider(csp);
			// Persisted so the key stays in the container for the code under test; finally removes
			// it again.
			key.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
			key.PersistKeyInCsp = true;
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadWrite);
			store.Add(cert);
			SecureSignatureProvider.Instance = new DNBSignatureProvider();
			// Single matches by thumbprint and fails if the list holds this certificate twice or
			// not at all.
			Action<Control> pickCert = c => ((ListBox)c).SelectedItem = ((ListBox)c).Items.Cast<X509Certificate2>().Single(i => i.Thumbprint == cert.Thumbprint);
			DefaultTextContainer text = new DefaultTextContainer();
			Func<SecureSignatureProvider.SecureOperation, bool> run = op => SecureSignatureProvider.PerformOperation(null, op, text);
			try
			{
				text.Text = "Pay 100 to Ann";
				// The dialog is modal, so its answer is queued before the call.
				Answer(pickCert);
				Assert.True(run(SecureSignatureProvider.SecureOperation.Sign));
				string signed = text.Text;
				Assert.True(run(SecureSignatureProvider.SecureOperation.VerifySignature));
				Assert.Equal("Pay 100 to Ann", text.Text);
				System.Text.Encoding bytes = System.Text.Encoding.GetEncoding(28591);
				// Changing the amount inside the signed data must make verification fail.
				text.Text = Convert.ToBase64String(bytes.GetBytes(bytes.GetString(Convert.FromBase64String(signed)).Replace("Pay 100", "Pay 900")));
				Assert.False(run(SecureSignatureProvider.SecureOperation.VerifySignature));
				Assert.StartsWith("The text is not signed, or it was changed after signing", _messages.Shown.Last());

				text.Text = "Pay 100 to Ann";
				Answer(pickCert);
				Assert.True(run(SecureSignatureProvider.SecureOperation.Envelope));
				Assert.True(run(SecureSignatureProvider.SecureOperation.OpenEnvelope));
				Assert.Equal("Pay 100 to Ann", text.Text);

				Answer(c => c.Text = "s3cret");
				Assert.True(run(SecureSignatureProvider.SecureOperation.Encrypt));
				Answer(c => c.Text = "wrong");
				Assert.False(run(SecureSignatureProvider.SecureOperation.Decrypt));
				Assert.Equal("The password is wrong, or the text was not encrypted with a password.", _messages.Shown.Last());
				Answer(c => c.Text = "s3cret");
				Assert.True(run(SecureSignatureProvider.SecureOperation.Decrypt));
				Assert.Equal("Pay 100 to Ann", text.Text);
				// One message comes from the changed signature and one from the wrong password.
				Assert.Equal(2, _messages.Shown.Count);
			}
			finally
			{
				// The provider, the store entry and the persisted key are all undone. With
				// PersistKeyInCsp false, Clear deletes the key container.
				SecureSignatureProvider.Instance = null;
				store.Remove(cert);
				store.Close();
				key.PersistKeyInCsp = false;
				key.Clear();
			}
		}
	}
}
