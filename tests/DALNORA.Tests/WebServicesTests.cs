/*
 * Runs the web service client against the sample service from the shared fixture, covering method
 * listing, calls through a proxy server, typed results, SOAP faults, WSDL change checks, argument
 * files, argument defaults, result viewing and UDDI search. Register builds a working connection
 * and Call runs one method on it by waiting for the connection's end event. Proxy assemblies go to
 * the fixture's temp directory through static paths set in the constructor. Those statics are
 * shared by every test in the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.WebServices;
using AllaRia.WebServices.Auto;
using AllaRia.WebServices.ProxyGen;
using AllaRia.WebServices.UDDI;
using AllaRia.WebServices.UI;
using Xunit;

namespace DALNORA.Tests
{
	/// <summary>
	/// Web service jobs against stubs/SampleService, joined as the program joins them: a
	/// WSDLConnection given setup params, built by CreateWebService and called through ExecuteMethod
	/// with its result and error events.
	/// </summary>
	public class WebServicesTests : IClassFixture<SampleServiceFixture>
	{
		/// <summary>
		/// Shared by all tests of the class; it supplies the temp directory, port, address and WSDL
		/// URL of the running sample service.
		/// </summary>
		private readonly SampleServiceFixture _svc;

		public WebServicesTests(SampleServiceFixture svc)
		{
			_svc = svc;
			// As Program.RefreshForNewSettings does with AppSettings.TempAssemblyDir.
			ProxyCreateParams.DefaultAssemblyOutputPath = svc.TempDir;
			// Both assignments are static and process-wide, so each test instance writes the same
			// fixture directory again. Generated proxy assemblies of every connection land there.
			WSBaseConnection.AssemblyTemporaryPath = svc.TempDir;
		}

		private WSSetupParams SetupParams()
		{
			// A new object on each call, so no two connections share one; the fixture temp
			// directory fills all three path arguments.
			return new WSSetupParams(_svc.TempDir, _svc.TempDir, 0, _svc.TempDir, null, null, null, null, null, -1, Color.Empty);
		}

		// Adds the service as the program does: connection, setup params, CreateWebService, then the
		// endpoint the WSDL names as the connection's URL.
		private WSDLConnection Register()
		{
			WSDLConnection conn = new WSDLConnection();
			conn.Name = "Sample";
			conn.WSDLLocation = _svc.WsdlUrl;
			conn.SetSetupParams(SetupParams());
			// CreateWebService must succeed first, because Endpoint on the next line is read from
			// the WSDL it processed.
			Assert.True(conn.CreateWebService(false));
			conn.Urls.Add(new WebServiceUrl(conn.Endpoint, "Default"));
			// Index 0 selects the one URL just added.
			conn.SelectedUrlIndex = 0;
			return conn;
		}

		/// <summary>
		/// Holds whichever event arguments arrived; both stay null if neither the result nor the
		/// error event fired.
		/// </summary>
		private sealed class Outcome
		{
			public WebMethodExecuter.WebMethodResultArgs Result;
			public WebMethodExecuter.WebMethodExecExceptionArgs Error;
		}

		/// <summary>
		/// Subscribes to the three events, starts the method and blocks until ExecEnded fires. The
		/// handlers are removed in finally, so a later Call on the same connection never writes
		/// into an earlier Outcome.
		/// </summary>
		private static Outcome Call(IWSConnection conn, string method, params object[] args)
		{
			Outcome o = new Outcome();
			ManualResetEventSlim ended = new ManualResetEventSlim();
			WebMethodExecuter.HandleResultsEventHandler onResult = (s, e) => o.Result = e;
			WebMethodExecuter.ExecExceptionEventHandler onError = (s, e) => o.Error = e;
			WebMethodExecuter.ExecEndedEventHandler onEnd = (s, e) => ended.Set();
			conn.HandleResults += onResult;
			conn.ExecException += onError;
			conn.ExecEnded += onEnd;
			try
			{
				conn.ExecuteMethod(method, args);
				// 60000 ms is one minute; on timeout the assertion fails with the method's name.
				Assert.True(ended.Wait(60000), method + " did not end");
			}
			finally
			{
				conn.HandleResults -= onResult;
				conn.ExecException -= onError;
				conn.ExecEnded -= onEnd;
			}
			return o;
		}

		[Fact]
		public void RegisterByWsdlUrlListsMethodsWithDescriptions()
		{
			WSDLConnection conn = Register();

			Assert.Equal(_svc.Address, conn.Endpoint);
			Dictionary<string, string> methods = new Dictionary<string, string>();
			// The indexer is used rather than Add, so a repeated method name keeps its last
			// description instead of throwing.
			foreach (ProxyNamedMethod m in conn.MethodNames) methods[m.Name] = m.Description;
			// Sorting makes the check independent of the order MethodNames yields.
			Assert.Equal(new[] { "Add", "Centroid", "Divide", "Greet", "Picture", "Points", "Squares" },
				new SortedSet<string>(methods.Keys));
			Assert.Equal("Adds two integers.", methods["Add"]);
		}

		// With a proxy server set, the WSDL and the documents it is resolved from come through it.
		[Fact]
		public void RegisterThroughProxyServerReachesTheServiceByIt()
		{
			// Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
			// the HTTP proxy can take that port.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			System.Net.HttpListener proxy = new System.Net.HttpListener();
			proxy.Prefixes.Add("http://*:" + port + "/");
			proxy.Start();
			int proxied = 0;
			// Each request is counted, and its path and query are fetched from the sample service
			// on 127.0.0.1. The host the client asked for is ignored. Exceptions are swallowed so
			// the loop keeps serving until Close stops the listener.
			System.Threading.Tasks.Task.Run(() =>
			{
				while (proxy.IsListening)
				{
					try
					{
						System.Net.HttpListenerContext ctx = proxy.GetContext();
						Interlocked.Increment(ref proxied);
						byte[] body = new System.Net.WebClient().DownloadData("http://127.0.0.1:" + _svc.Port + ctx.Request.Url.PathAndQuery);
						ctx.Response.OutputStream.Write(body, 0, body.Length);
						ctx.Response.Close();
					}
					catch (Exception) { }
				}
			});
			try
			{
				WSDLConnection conn = new WSDLConnection();
				// The .invalid top-level domain never resolves, so the WSDL can only arrive
				// through the proxy.
				conn.WSDLLocation = "http://dalnora-sample.invalid/SampleService.asmx?wsdl";
				conn.ProxyServer = new ProxyServerInfo();
				conn.ProxyServer.Enabled = true;
				conn.ProxyServer.ServerAddress = "http://127.0.0.1:" + port;
				conn.SetSetupParams(SetupParams());

				Assert.True(conn.CreateWebService(false));
				// Two or more forwarded requests means the WSDL plus at least one further document
				// went through the proxy.
				Assert.True(proxied >= 2);
			}
			finally
			{
				proxy.Close();
			}
		}

		[Fact]
		public void CallReturnsComputedResultWithSoapMessages()
		{
			// The service adds 2 and 40, so 42 comes back. The request carries the first argument
			// as element a.
			Outcome o = Call(Register(), "Add", 2, 40);

			Assert.Null(o.Error);
			Assert.NotNull(o.Result);
			Assert.Equal(42, o.Result.Results.Value);
			Assert.Contains("<a>2</a>", o.Result.Results.SoapRequest);
			Assert.Contains("<AddResult>42</AddResult>", o.Result.Results.SoapResponse);
		}

		// Each kind of result reaches the viewer as the kind the program shows it by.
		[Theory]
		[InlineData("Greet", ContentType.Text)]
		[InlineData("Squares", ContentType.DataSet)]
		[InlineData("Picture", ContentType.Image)]
		[InlineData("Points", ContentType.DataSet)]
		[InlineData("Centroid", ContentType.CustomClass)]
		public void ResultKindsAreDetectedForTheirViewers(string method, ContentType expected)
		{
			WSDLConnection conn = Register();
			object[] args = null;
			switch (method)
			{
				case "Greet": args = new object[] { "Ann" }; break;
				case "Squares": case "Points": args = new object[] { 3 }; break;
				case "Picture": args = new object[] { 4, 2 }; break;
				case "Centroid":
					// The element type comes from the generated proxy assembly, so the array
					// matches the proxy method's parameter type.
					Array pts = Array.CreateInstance(PointType(conn), 2);
					pts.SetValue(NewPoint(conn, 1, 2), 0);
					pts.SetValue(NewPoint(conn, 3, 6), 1);
					args = new object[] { pts };
					break;
			}

			Outcome o = Call(conn, method, args);

			Assert.Null(o.Error);
			object value = o.Result.Results.Value;
			// GetContentType classifies the returned value and IsContentType compares that kind
			// with the expected one; the failure message names the value's runtime type.
			Assert.True(new ContentDetector().IsContentType(new ContentDetector().GetContentType(value), expected),
				method + " gave " + (value == null ? "null" : value.GetType().FullName));
			// Squares with 3 yields three rows, and the third row (index 2) holds 9, i.e. 3
			// squared.
			if (method == "Squares") Assert.Equal(9, ((DataSet)value).Tables[0].Rows[2]["Value"]);
			if (method == "Greet") Assert.Equal("Hello, Ann!", value);
		}

		[Fact]
		public void SoapFaultComesBackAsTheException()
		{
			Outcome o = Call(Register(), "Divide", 1.0, 0.0);

			Assert.Null(o.Result);
			Assert.NotNull(o.Error);
			Exception ex = o.Error.Exception;
			while (ex != null && !(ex is SoapException)) ex = ex.InnerException;
			Assert.NotNull(ex);
			Assert.Equal("Cannot divide 1 by zero.", ex.Message);
		}

		[Fact]
		public void BadWsdlUrlGivesFriendlyMessage()
		{
			WSDLConnection conn = new WSDLConnection();
			conn.WSDLLocation = "http://127.0.0.1:" + _svc.Port + "/NoSuchService.asmx?wsdl";

			// Record.Exception catches whatever either call throws, even a failed Assert.False
			// inside the lambda. The message check below tells those cases apart.
			Exception ex = Record.Exception(() =>
			{
				conn.SetSetupParams(SetupParams());
				Assert.False(conn.CreateWebService(false));
			});

			Assert.NotNull(ex);
			// GetWSDLMessage reduces the exception to the HTTP 404 text.
			Assert.Equal("The remote server returned an error: (404) Not Found.", WebExceptionFriendlyMsg.GetWSDLMessage(ex));
		}

		/// <summary>
		/// Runs the change checker over a one-connection list and returns one entry per out-of-sync
		/// or error event. The list is locked in the handlers because the events may come from
		/// another thread. An empty list means the WSDL was found in sync.
		/// </summary>
		private static List<string> CheckWsdl(WSDLConnection conn)
		{
			List<string> outcome = new List<string>();
			ManualResetEventSlim done = new ManualResetEventSlim();
			WSDLChangeChecker checker = new WSDLChangeChecker(LogService.Instance, null);
			checker.WSDLOutOfSync += (s, e) => { lock (outcome) outcome.Add("out of sync"); };
			checker.WSDLSyncError += (s, e) => { lock (outcome) outcome.Add("error: " + ((WSDLChangeChecker.WSDLSyncEventArgs)e).Error); };
			checker.WSDLSyncEndCheck += (s, e) => done.Set();
			WSConnectionList list = new WSConnectionList();
			list.Add(conn);
			checker.StartCheck(list);
			Assert.True(done.Wait(60000), "the check did not end");
			return outcome;
		}

		[Fact]
		public void WsdlChangeCheckSeesUnchangedWsdlAsInSync()
		{
			WSDLConnection conn = Register();

			Assert.Empty(CheckWsdl(conn));
			// An in-sync check leaves the descriptor current and caches no new WSDL.
			Assert.False(conn.ProxyDescriptor.IsOutdated);
			Assert.Null(conn.CachedNewWSDL);
		}

		[Fact]
		public void WsdlChangeCheckSeesChangedWsdlAsOutOfSync()
		{
			WSDLConnection conn = Register();
			string served = conn.CachedWSDL;
			// Editing the stored source makes it differ from what the server serves. The checker
			// then reports out of sync and caches the served WSDL as CachedNewWSDL.
			conn.ProxyDescriptor.WSDLSource = served.Replace("Adds two integers.", "Adds two numbers.");

			Assert.Equal(new[] { "out of sync" }, CheckWsdl(conn));
			Assert.Equal(served, conn.CachedNewWSDL);
		}

		private static Type PointType(WSDLConnection conn)
		{
			// Passing true to GetType makes a missing Point type throw instead of returning null.
			return Assembly.LoadFile(conn.ProxyDescriptor.AssemblyFilename).GetType(conn.ProxyDescriptor.Namespace + ".Point", true);
		}

		private static object NewPoint(WSDLConnection conn, int x, int y)
		{
			// The type is known only at run time, so X and Y are set by reflection.
			object p = Activator.CreateInstance(PointType(conn));
			p.GetType().GetProperty("X").SetValue(p, x, null);
			p.GetType().GetProperty("Y").SetValue(p, y, null);
			return p;
		}

		// An argument set of generated proxy types is saved as the argument form's Export does and read
		// back as its Import does; a set saved for another method is refused.
		[Fact]
		public void ArgumentSetsExportAndImport()
		{
			WSDLConnection conn = Register();
			// ServiceName serves as the name of the proxy class inside the generated assembly.
			MethodInfo centroid = Assembly.LoadFile(conn.ProxyDescriptor.AssemblyFilename)
				.GetType(conn.ServiceName, true).GetMethod("Centroid");
			WebMethodDefintion def = new WebMethodDefintion(centroid);
			Array pts = Array.CreateInstance(PointType(conn), 1);
			pts.SetValue(NewPoint(conn, 5, 7), 0);
			string file = Path.Combine(_svc.TempDir, "Centroid.binobj");
			string other = Path.Combine(_svc.TempDir, "Add.binobj");

			BasicObjectFile.Save(file, new object[] { pts });
			// Two integers saved as arguments of another method, used below as the mismatching
			// file.
			BasicObjectFile.Save(other, new object[] { 2, 40 });
			object[] args = ArgumentInputControl.LoadArgumentsFromFile(file, true, conn.ProxyDescriptor.Namespace, def);

			// Centroid takes one parameter, so exactly one argument comes back: an array of the
			// same proxy Point type.
			Array back = Assert.IsAssignableFrom<Array>(Assert.Single(args));
			Assert.Equal(pts.GetType(), back.GetType());
			Assert.Equal(7, back.GetValue(0).GetType().GetProperty("Y").GetValue(back.GetValue(0), null));
			Exception ex = Assert.ThrowsAny<Exception>(() =>
				ArgumentInputControl.LoadArgumentsFromFile(other, true, conn.ProxyDescriptor.Namespace, def));
			Assert.Contains("does not match", ex.Message);
			// A file holding a type that no parameter takes is refused before that type is read.
			BasicObjectFile.Save(other, new object[] { new Marker() });
			// Read is static and survives earlier reads, so it is reset. If it stays false, the
			// file was refused before its object was deserialized, since OnDeserialized sets Read.
			Marker.Read = false;
			Assert.ThrowsAny<Exception>(() =>
				ArgumentInputControl.LoadArgumentsFromFile(other, true, conn.ProxyDescriptor.Namespace, def));
			Assert.False(Marker.Read);
		}

		[Serializable]
		public class Marker
		{
			public static bool Read;

			[System.Runtime.Serialization.OnDeserialized]
			private void Done(System.Runtime.Serialization.StreamingContext context) { Read = true; }
		}

		/// <summary>
		/// Parent has the type's own type, which makes TreeNode self-referencing.
		/// </summary>
		public class TreeNode
		{
			public string Name { get; set; }
			public TreeNode Parent { get; set; }
		}

		/// <summary>
		/// Has an empty body; only its signature is used, as a method definition with one TreeNode
		/// parameter.
		/// </summary>
		public static void Visit(TreeNode node) { }

		// The argument form fills a parameter whose type refers to itself with a default value.
		[Fact]
		public void ArgumentsForSelfReferencingTypeGetADefault()
		{
			using (ArgumentInputControl input = new ArgumentInputControl())
			{
				input.Action = new WebMethodToExecute(null, new WebMethodDefintion(typeof(WebServicesTests).GetMethod("Visit")), null);

				TreeNode node = Assert.IsType<TreeNode>(Assert.Single(input.Arguments));
				// The default fills Name with an empty string, not null.
				Assert.Equal("", node.Name);
			}
		}

		// A file result led by a content-type line naming XML shows its XML body as data.
		[Fact]
		public void FileResultWithXmlContentTypeLineShowsTheData()
		{
			using (ActionResultViewer viewer = new ActionResultViewer())
			{
				// The bytes are a header line, a blank line and then the XML body; reading Results
				// back gives the parsed DataSet.
				viewer.Results = Encoding.UTF8.GetBytes("Content-Type: text/xml\r\n\r\n<?xml version=\"1.0\"?>\r\n<Points><Point><X>1</X><Y>2</Y></Point></Points>");

				DataSet ds = Assert.IsType<DataSet>(viewer.Results);
				// Columns inferred from XML without a schema are strings, so Y compares as "2".
				Assert.Equal("2", ds.Tables["Point"].Rows[0]["Y"]);
			}
		}

		private List<UDDIMatchingService> SearchRegistry(UDDISearchParams parms)
		{
			string registry = Path.Combine(_svc.TempDir, "registry.xml");
			// The registry copy has its port replaced, so its entries point at the running sample
			// service.
			File.WriteAllText(registry, File.ReadAllText(Path.Combine(SampleServiceFixture.BinDir, "registry.xml"))
				.Replace("127.0.0.1:8731/", "127.0.0.1:" + _svc.Port + "/"));
			List<UDDIMatchingService> found = new List<UDDIMatchingService>();
			RunWorkerCompletedEventArgs completed = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			UDDISearchWorker worker = new UDDISearchWorker();
			worker.MatchFound += (s, e) => { lock (found) found.Add(e.Match); };
			worker.RunWorkerCompleted += (s, e) => { completed = e; done.Set(); };
			worker.RunWorkerAsync(new UDDISearchWorkerParams(
				new UDDIRegistryLocation("Local", new Uri(registry).AbsoluteUri), parms, null, null));

			Assert.True(done.Wait(30000), "the search did not end");
			Assert.Null(completed.Error);
			// The worker's own exception and the search result's Error field are checked
			// separately.
			Assert.Null(((UDDISearchWorkerResult)completed.Result).Error);
			// A copy is taken under the lock that the MatchFound handler also uses.
			lock (found) return new List<UDDIMatchingService>(found);
		}

		[Fact]
		public void UddiKeywordSearchFindsTheServiceWithItsWsdl()
		{
			UDDISearchParams parms = new UDDISearchParams();
			parms.WebService = "Sample";

			UDDIMatchingService match = Assert.Single(SearchRegistry(parms));

			Assert.Equal("SampleService", match.Name);
			Assert.Equal(_svc.WsdlUrl, match.WSDLUrl);
			Assert.Equal(_svc.Address, match.AccessPointUrl);
		}

		[Fact]
		public void UddiExactNameSearchForAnotherNameFindsNone()
		{
			UDDISearchParams parms = new UDDISearchParams();
			parms.WebService = "Sample";
			parms.ExactMatch = true;

			// With ExactMatch, "Sample" does not equal the service's name, "SampleService", so
			// nothing matches.
			Assert.Empty(SearchRegistry(parms));
		}
	}
}
