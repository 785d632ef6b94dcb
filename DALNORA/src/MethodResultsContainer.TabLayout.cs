using System;
using System.Windows.Forms;
using AllaRia.Core.Controls;

namespace DALNORA {
	/// <summary>
	/// A container for storing the results from a web method call.  The results container also
	/// includes statistics, like execution time, and the SOAP request and response.
	/// </summary>
	public partial class MethodResultsContainer : UserControl {
		/// <summary>
		/// Raised by the container. ContentManager listens to it to refresh the main window.
		/// </summary>
		public delegate void EditorDisplayedEventHandler( object sender, EditorDisplayedEventArgs e );
		public event EditorDisplayedEventHandler EditorDisplayed;

		/// <summary>
		/// Creates a new instance of a MethodResultsContainer.  
		/// </summary>
		public MethodResultsContainer() {
			InitializeComponent();

            // The designer creates both XML trees but does not place them, so they are added to
            // their panels here.
            this.jTreeXML1.BorderStyle = BorderStyle.Fixed3D;
            this.jTreeXML2.BorderStyle = BorderStyle.Fixed3D;
            this.panelSOAPRequestJTree.Controls.Add(this.jTreeXML1);
            this.panelSOAPResponseJTree.Controls.Add(this.jTreeXML2);
        }

		/// <summary>
		/// Expects the statistics panel to hold a WebBrowser as its first control, since stats is
		/// written into it as HTML.
		/// </summary>
		public void SetResults( Control resultView, string soapRequest, string soapResponse, string stats ) {
			this.panelTabBody3.Controls.Add(resultView);
			this.jTreeXML1.XML = soapRequest;
            this.jTreeXML2.XML = soapResponse;
            ((WebBrowser)this.panelTabBody4.Controls[0]).DocumentText = stats;
		}

		public class EditorDisplayedEventArgs : EventArgs {
			public EditorDisplayedEventArgs() {
			}
		}
	}
}
