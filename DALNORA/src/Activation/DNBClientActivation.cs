using System;
using AllaRia.Core;
using AllaRia.Core.AppServices;	// for LogService
using System.Windows.Forms;
using AllaRia.Activation;

namespace DALNORA.Activation
{
	/// <summary>
	/// This class handles client-side product activation using
	/// XML web services over the Internet.
	/// </summary>
	public class DNBClientActivation : ClientActivation
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public DNBClientActivation()
		{
			// Program creates this before the main window, so this is null here; the main window
			// sets ParentWindow again when it loads.
			this.ParentWindow = Program.MainWindow;
			this.WebServiceUrl = WS_ACTIVATION_URL;
		}

		/// <summary>
		/// Called when the ClientActivation object needs to displauy
		/// something to the user.  It gives us a chance to customize
		/// the message though in this case we don't.
		/// </summary>
		/// <param name="text">The text part of the message box.</param>
		/// <param name="title">The message box title</param>
		/// <param name="icons">The type of icon to use on the popup</param>
		protected override void OnDisplayMessage(string text, string title, MessageBoxIcon icons)
		{
			MessageBoxProvider.Instance.Show(this.ParentWindow, text, title, MessageBoxButtons.OK, icons);
		}



		/// <summary>
		/// Performs activation.
		/// </summary>
		public override bool PerformActivation(string productID, bool autoClose, bool silent)
		{
			// When OnBeginActivation refuses, the method returns straight away, and
			// OnEndActivation is not called for that attempt.
			bool activated = OnBeginActivation(silent);

			if (activated == false) return false;

			try
			{

				// We show the activation wizard here...
				ActivationWizard aw = new ActivationWizard(this, productID);
				DialogResult dr = aw.ShowDialog(Program.MainWindow);

				// Cancelling or closing the wizard in any way other than OK counts as not
				// activated.
				if (dr == DialogResult.OK)
				{
					// ActivationSuccess is set when the aw is closing
					// and the info code returns success.
					activated = aw.ActivationSuccess;
				}
				else
				{
					activated = false;
				}
			}
			catch (Exception ex)
			{
				// A failure is logged and counts as not activated. The error box is shown only
				// when the call is not silent.
				LogService.Instance.Write(ex);
				activated = false;
				if (!silent) OnDisplayMessage(ex.Message, "Activation", MessageBoxIcon.Error);
			}
			finally
			{
				// Runs after every attempt that got past OnBeginActivation, whether it succeeded,
				// failed or threw.
				OnEndActivation();
			}
			return activated;
		}
		const string WS_ACTIVATION_URL = "http://activation.example/activation.asmx";
	}
}
