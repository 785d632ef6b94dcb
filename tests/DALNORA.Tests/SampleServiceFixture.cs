using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace DALNORA.Tests
{
	/// <summary>
	/// Runs stubs/SampleService on a free 127.0.0.1 port for the web service tests, with a temp folder
	/// for the generated proxies; both go when the tests end.
	/// </summary>
	public sealed class SampleServiceFixture : IDisposable
	{
		private readonly Process _process;

		public int Port { get; }
		public string Address { get { return "http://127.0.0.1:" + Port + "/SampleService.asmx"; } }
		public string WsdlUrl { get { return Address + "?wsdl"; } }
		public string TempDir { get; }
		// The test's own folder (not the shadow copy the runner may load it from).
		public static string BinDir { get { return Path.GetDirectoryName(new Uri(typeof(SampleServiceFixture).Assembly.CodeBase).LocalPath); } }

		public SampleServiceFixture()
		{
			TempDir = Path.Combine(Path.GetTempPath(), "dalnora-ws-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(TempDir);
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			string exe = Path.Combine(BinDir, "SampleService.exe");
			bool mono = Type.GetType("Mono.Runtime") != null;
			ProcessStartInfo psi = new ProcessStartInfo(mono ? "mono" : exe,
				(mono ? "\"" + exe + "\" " : "") + Port + " --until-stdin-closes");
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.CreateNoWindow = true;
			_process = Process.Start(psi);
			// The service prints one line once it listens.
			Task<string> line = _process.StandardOutput.ReadLineAsync();
			if (!line.Wait(30000) || line.Result == null)
			{
				Dispose();
				throw new InvalidOperationException("The sample service did not start on port " + Port + ": " + _process.StandardError.ReadToEnd());
			}
		}

		public void Dispose()
		{
			try
			{
				_process.StandardInput.Close();
				if (!_process.WaitForExit(5000)) _process.Kill();
			}
			catch (Exception) { }
			try { Directory.Delete(TempDir, true); } catch (Exception) { }
		}
	}
}
