using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Security
{
	/// <summary>
	/// Signs, verifies, encrypts and envelopes text. Each method returns the new text, or null
	/// when nothing was done (e.g. the user cancelled). A null certificate or password lets the
	/// provider ask the user; owner is the window to ask from.
	/// </summary>
	public interface ISecureSignatureProvider
	{
		string SignText(string text, X509Certificate2 certificate);
		string VerifySignature(string signedText, X509Certificate2 certificate);
		string EncryptText(IWin32Window owner, string text, string password);
		string DecryptText(IWin32Window owner, string encryptedText, string password);
		string EnvelopeText(string text, X509Certificate2 recipient);
		string OpenEnvelopedText(string envelopedText, X509Certificate2 recipient);
	}

	/// <summary>
	/// Holds the signature provider of the app domain. It stays null until one is set, and the
	/// text editors show their security tools only when it is set.
	/// </summary>
	public class SecureSignatureProvider
	{
		public enum SecureOperation
		{
			Sign,
			VerifySignature,
			Encrypt,
			Envelope,
			OpenEnvelope,
			Decrypt
		}

		private static ISecureSignatureProvider _instance;

		public static ISecureSignatureProvider Instance
		{
			get { return _instance; }
			set { _instance = value; }
		}

		/// <summary>
		/// Runs op on text.Text and puts the result back. Returns true only when the provider
		/// returned new text; empty text or an error is shown to the user (an error saying it was
		/// "cancelled by the user" is not).
		/// </summary>
		public static bool PerformOperation(IWin32Window owner, SecureOperation op, ITextContainer text)
		{
			ISecureSignatureProvider sec = Instance;
			if (sec == null || text == null) return false;

			bool result = false;
			try
			{
				string value = text.Text;
				if (String.IsNullOrEmpty(value))
				{
					MessageBoxProvider.Instance.Show(owner, "Please enter data to sign.", "Empty Text");
				}
				else
				{
					string data = null;
					switch (op)
					{
						case SecureOperation.Sign:
							data = sec.SignText(value, null);
							break;
						case SecureOperation.VerifySignature:
							data = sec.VerifySignature(value, null);
							break;
						case SecureOperation.Encrypt:
							data = sec.EncryptText(owner, value, null);
							break;
						case SecureOperation.Envelope:
							data = sec.EnvelopeText(value, null);
							break;
						case SecureOperation.OpenEnvelope:
							data = sec.OpenEnvelopedText(value, null);
							break;
						case SecureOperation.Decrypt:
							data = sec.DecryptText(owner, value, null);
							break;
					}
					if (data != null)
					{
						text.Text = data;
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				result = false;
				if (ex.Message.IndexOf("cancelled by the user") < 0)
				{
					MessageBoxProvider.Instance.Show(owner, ex.Message, "Security Error");
				}
			}
			return result;
		}
	}
}
