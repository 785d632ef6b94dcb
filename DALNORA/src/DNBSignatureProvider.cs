using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AllaRia.Core.Security;

namespace DALNORA
{
	/// <summary>
	/// The Security menu of the text editors and viewers: PKCS#7 signatures and envelopes with the
	/// certificates of the current user's "My" store, and password encryption with DESEncryption.
	/// Results are base64 text. A null certificate or password is asked from the user. Serializable,
	/// so the web-service domain gets its own copy.
	/// </summary>
	[Serializable]
	public sealed class DNBSignatureProvider : ISecureSignatureProvider
	{
		#region ISecureSignatureProvider

		public string SignText(string text, X509Certificate2 certificate)
		{
			SignedCms cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(text)));
			cms.ComputeSignature(new CmsSigner(certificate ?? AskCertificate("Sign With", true)));
			return Convert.ToBase64String(cms.Encode());
		}

		/// <summary>
		/// The signer's certificate travels in the signature (a given one serves a signature without
		/// it), so none is asked for; the signature is checked, not the certificate's chain of trust.
		/// </summary>
		public string VerifySignature(string signedText, X509Certificate2 certificate)
		{
			SignedCms cms = new SignedCms();
			try
			{
				cms.Decode(Convert.FromBase64String(signedText));
				if (certificate == null)
					cms.CheckSignature(true);
				else
					cms.CheckSignature(new X509Certificate2Collection(certificate), true);
			}
			catch (Exception ex)
			{
				if (!(ex is CryptographicException || ex is FormatException)) throw;
				throw new CryptographicException("The text is not signed, or it was changed after signing (" + ex.Message + ").", ex);
			}
			return Encoding.UTF8.GetString(cms.ContentInfo.Content);
		}

		public string EncryptText(IWin32Window owner, string text, string password)
		{
			return new DESEncryption(password ?? AskPassword(owner, "Encrypt With a Password")).Encrypt(text);
		}

		public string DecryptText(IWin32Window owner, string encryptedText, string password)
		{
			DESEncryption des = new DESEncryption(password ?? AskPassword(owner, "Decrypt With a Password"));
			try
			{
				return des.Decrypt(encryptedText);
			}
			catch (Exception ex)
			{
				if (!(ex is CryptographicException || ex is FormatException)) throw;
				throw new CryptographicException("The password is wrong, or the text was not encrypted with a password.", ex);
			}
		}

		public string EnvelopeText(string text, X509Certificate2 recipient)
		{
			EnvelopedCms cms = new EnvelopedCms(new ContentInfo(Encoding.UTF8.GetBytes(text)));
			cms.Encrypt(new CmsRecipient(recipient ?? AskCertificate("Envelope For", false)));
			return Convert.ToBase64String(cms.Encode());
		}

		/// <summary>
		/// The envelope names its recipient, so without one the certificates of the store are
		/// offered and the named one opens it.
		/// </summary>
		public string OpenEnvelopedText(string envelopedText, X509Certificate2 recipient)
		{
			EnvelopedCms cms = new EnvelopedCms();
			cms.Decode(Convert.FromBase64String(envelopedText));
			cms.Decrypt(recipient != null ? new X509Certificate2Collection(recipient) : StoreCertificates());
			return Encoding.UTF8.GetString(cms.ContentInfo.Content);
		}

		#endregion ISecureSignatureProvider

		#region Asking the user

		private static X509Certificate2Collection StoreCertificates()
		{
			using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
			{
				store.Open(OpenFlags.ReadOnly);
				// A copy, as Mono empties the store's own collection when it is closed.
				return new X509Certificate2Collection(store.Certificates);
			}
		}

		private static X509Certificate2 AskCertificate(string title, bool withPrivateKey)
		{
			ListBox list = new ListBox();
			list.DisplayMember = "Subject";
			foreach (X509Certificate2 cert in StoreCertificates())
			{
				if (cert.HasPrivateKey || !withPrivateKey) list.Items.Add(cert);
			}
			if (list.Items.Count == 0)
				throw new CryptographicException("The current user's certificate store (My) holds no certificate" +
					(withPrivateKey ? " with a private key." : "."));
			list.SelectedIndex = 0;
			return (X509Certificate2)Ask(null, title, "Certificate:", list);
		}

		private static string AskPassword(IWin32Window owner, string title)
		{
			TextBox box = new TextBox();
			box.UseSystemPasswordChar = true;
			return (string)Ask(owner, title, "Password:", box);
		}

		/// <summary>
		/// Shows input (the first control of the dialog) under its prompt with OK and Cancel, and
		/// returns the list's selected item or the box's text.
		/// </summary>
		private static object Ask(IWin32Window owner, string title, string prompt, Control input)
		{
			using (Form dlg = new Form())
			{
				dlg.Text = title;
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.ShowInTaskbar = false;
				dlg.MaximizeBox = false;
				dlg.MinimizeBox = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(400, input.Height + 75);
				input.SetBounds(10, 30, 380, input.Height);
				dlg.Controls.Add(input);

				Label label = new Label();
				label.AutoSize = true;
				label.Location = new Point(10, 10);
				label.Text = prompt;
				dlg.Controls.Add(label);

				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(234, dlg.ClientSize.Height - 34, 75, 24);
				dlg.Controls.Add(ok);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(315, dlg.ClientSize.Height - 34, 75, 24);
				dlg.Controls.Add(cancel);
				dlg.AcceptButton = ok;
				dlg.CancelButton = cancel;

				if (dlg.ShowDialog(owner) != DialogResult.OK)
					throw new OperationCanceledException("The operation was cancelled by the user.");
				return (input is ListBox) ? ((ListBox)input).SelectedItem : input.Text;
			}
		}

		#endregion Asking the user
	}
}
