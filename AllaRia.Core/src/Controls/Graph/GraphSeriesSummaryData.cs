using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Holds summary information about a graph series.  Used in MouseOver tags
	/// </summary>
	[Serializable]
	public class GraphSeriesSummaryData : DataPointTag
	{
		private string _shortName;

		/// <summary>
		/// Gets or sets the short name.
		/// </summary>
		/// <value>The short name.</value>
		[Category("Data"),
		Description("The short named of the data series"),
			Browsable(false)]
		public string ShortName
		{
			// ShortName has no default and stays null until it is set.
			get { return _shortName; }
			set { _shortName = value; }
		}

		/// <summary>
		/// The setter stores the caller's array reference, so later changes to that array show up
		/// in this summary.
		/// </summary>
		private SparkLineDataPoint[] _data;

		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>The data.</value>
		[Category("Data"),
		Description("The points that make up the series"),
			Browsable(false)]
		public SparkLineDataPoint[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

	
		/// <summary>
		/// Initializes a new instance of the <see cref="GraphSeriesSummaryData"/> class.
		/// </summary>
		public GraphSeriesSummaryData()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="GraphSeriesSummaryData"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="shortName">Name of the short.</param>
		/// <param name="description">The description.</param>
		/// <param name="data">The data.</param>
		public GraphSeriesSummaryData(string name, string shortName,string description,
			SparkLineDataPoint[] data)
		{
			// Name and Description are inherited members. No argument is checked, so nulls are
			// stored as given.
			this.Name = name;
			this.Description = description;	
			this.ShortName	= shortName;	
			this.Data = data;						
		}
	}
}
