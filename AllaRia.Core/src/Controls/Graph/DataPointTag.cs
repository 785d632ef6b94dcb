using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Holds whatever’s neccesary to make the point somewhat meaningful.  Used for MouseOver tags
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(SOAPTestPointData))]
	[XmlInclude(typeof(GraphSeriesSummaryData))]
	public class DataPointTag : BaseNamedObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataPointTag"/> class.
		/// </summary>
		public DataPointTag()
		{		
		}
	}
}
