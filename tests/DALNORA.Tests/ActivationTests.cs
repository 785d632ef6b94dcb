using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AllaRia.Activation;
using DALNORA.Activation;
using Xunit;

namespace DALNORA.Tests
{
	public class ActivationTests : IDisposable
	{
		/// <summary>
		/// Each test gets its own instance and so its own folder, which keeps activation files from
		/// leaking between tests. Dispose removes the folder.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "dalnora-act-" + Guid.NewGuid().ToString("N"));

		public ActivationTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			Directory.Delete(_dir, true);
		}

		// An address on this machine where nothing listens: the licence server cannot be had.
		private static string UnreachableUrl()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			// Port 0 makes the OS pick a free port. The listener is stopped before the URL is
			// returned, so nothing answers there.
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return "http://127.0.0.1:" + port + "/activation.asmx";
		}

		private ClientActivation NewActivation()
		{
			ClientActivation act = new ClientActivation(_dir);
			act.WebServiceUrl = UnreachableUrl();
			return act;
		}

		private class FixedVersion : IVersionLicenseContext
		{
			public int[] GetVersionToTest() { return new int[] { 2, 9, 0, 0 }; }
		}

		[Fact]
		public void RefusedActivationWritesNoFileAndKeepsTheEarlierOne()
		{
			ClientActivation act = NewActivation();
			// The first attempt runs with no activation file present. The second attempt checks
			// that a failure neither overwrites an existing file nor makes a backup of it.
			Assert.False(act.PerformActivation("VWSPRO", false, true));
			Assert.False(File.Exists(act.ActivationFilename));

			File.WriteAllText(act.ActivationFilename, "earlier activation");
			Assert.False(act.PerformActivation("VWSPRO", false, true));
			Assert.Equal("earlier activation", File.ReadAllText(act.ActivationFilename));
			Assert.False(File.Exists(act.ActivationBackupFilename));
		}

		[Fact]
		public void WizardWorkerReportsTheFailureAndNoSuccess()
		{
			ClientActivation act = NewActivation();
			ActivationRequestMessage request = new ActivationRequestMessage();
			request.ProductId = "VWSPRO";
			request.ApplicationSerialNumber = "1234";

			ActivationWorkerResult result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			ActivationWorker worker = new ActivationWorker();
			worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e)
			{
				result = (ActivationWorkerResult)e.Result;
				done.Set();
			};
			worker.RunWorkerAsync(new ActivationWorkerParams(act, request));
			// The wait is capped at 60 seconds, so a worker that never completes fails the test
			// instead of hanging it.
			Assert.True(done.WaitOne(60000));

			// the request was built and sent: only the connection failed
			Assert.False(result.Success);
			Assert.IsAssignableFrom<WebException>(result.Error);
			Assert.Null(result.Response);
			Assert.False(act.IsActivated);
			Assert.False(File.Exists(act.ActivationFilename));
		}

		[Fact]
		public void UnreadableActivationFileMeansNotActivated()
		{
			// This first instance is used only to learn the file name. A fresh instance is built
			// after the file is written, so it reads the bad content.
			File.WriteAllText(new ClientActivation(_dir).ActivationFilename, "not an activation");
			ClientActivation act = new ClientActivation(_dir);
			Assert.False(act.IsActivated);
			Assert.IsType<NoLicense>(act.WorkingLicense);
			Assert.False(act.WorkingLicense.IsValid);
			Assert.Equal(string.Empty, act.ApplicationSerialNumber);
		}

		[Fact]
		public void LicenceKindsFollowTheirRules()
		{
			Assert.False(new DateLimitedLicense(DateTime.Now.AddMinutes(-1)).IsValid);
			Assert.True(new DateLimitedLicense(DateTime.Now.AddDays(1)).IsValid);

			// whole days, truncated
			Assert.Equal("Trial version has 5 days left.", new TrialLicense(DateTime.Now.AddHours(5 * 24 + 12).ToString("o")).ToString());
			// 3 days and 12 hours in the past reports 3 days, as 5.5 days ahead reports 5.
			Assert.Equal("Trial version expired 3 days ago.", new TrialLicense(DateTime.Now.AddHours(-3 * 24 - 12).ToString("o")).ToString());

			VersionedLicense series = new VersionedLicense("2.*");
			series.VersionContext = new FixedVersion();
			Assert.True(series.IsValid);
			VersionedLicense other = new VersionedLicense("3.0");
			other.VersionContext = new FixedVersion();
			Assert.False(other.IsValid);

			Assert.False(new NoLicense().IsValid);
			Assert.False(AppLicense.UnLicensed.IsValid);
		}

		[Fact]
		public void SignatureSimilarityScoresOnePointPerMatchingPart()
		{
			MachineSignature stored = new MachineSignature();
			stored.EncodedDriveSerials.AddRange(new string[] { "d1", "d2" });
			stored.EncodedMacAddresses.Add("m1");

			MachineSignature sameDrives = new MachineSignature();
			sameDrives.EncodedDriveSerials.AddRange(new string[] { "d2", "d1" });
			sameDrives.EncodedMacAddresses.Add("m2");
			// equal (empty) product key + drives, counted once; no MAC in common
			Assert.Equal(2, stored.GetSimilarityIndex(sameDrives));

			MachineSignature all = new MachineSignature();
			all.EncodedDriveSerials.Add("d1");
			all.EncodedMacAddresses.AddRange(new string[] { "m3", "m1" });
			// 1 for the equal product key, 1 for the drives (d1 is shared), 1 for the MAC (m1 is
			// shared), giving 3.
			Assert.Equal(3, stored.GetSimilarityIndex(all));
		}
	}
}
