using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Holds data for a SOAP data point.  Used for MouseOver tags
	/// </summary>
	[Serializable]
	public class SOAPTestPointData :  DataPointTag
	{		
		/// <summary>
		/// Both strings stay null until set. The parameterless constructor leaves them that way,
		/// and XmlSerializer needs that constructor to recreate the tag.
		/// </summary>
		private string _soapRequest = null;

		/// <summary>
		/// Gets or sets the soap request.
		/// </summary>
		/// <value>The soap request.</value>
		[Category("Data"),
		Description("The SOAP request issued to the server for this data point"),
			Browsable(false)]
		public string SoapRequest
		{
			get { return _soapRequest; }
			set { _soapRequest = value; }
		}

		private string _soapResponse = null;

		/// <summary>
		/// Gets or sets the soap response.
		/// </summary>
		/// <value>The soap response.</value>
		[Category("Data"),
		Description("The SOAP response received from the server for this data point"),
			Browsable(false)]
		public string SoapResponse
		{
			get { return _soapResponse; }
			set { _soapResponse = value; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SOAPTestPointData"/> class.
		/// </summary>
		public SOAPTestPointData()
        {}

		/// <summary>
		/// Initializes a new instance of the <see cref="SOAPTestPointData"/> class.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="response">The response.</param>
		public SOAPTestPointData(string request, string response)
		{
			// Request and response are stored as given without checks; either may be null.
			this.SoapRequest = request;
			this.SoapResponse = response;
		}
	}
}
