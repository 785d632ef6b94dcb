using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// A titling construct to be used as a member of DigitalGraph or PeriodicGraph
	/// </summary>
	/// <remarks>
	/// This will allow titling the whole graph as well as overlaying
	/// that title over the top of the thumbnail (if shown)
	/// </remarks>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GraphTitle
	{
		/// <summary>
		/// An enumeration of the different positions that the title can appear in
		/// </summary>
		[Description("Position of the title relative to the graph")]
		[Category("Title")]
		public enum TitlePosition
		{
			/// <summary>
			/// None is the first member, so it is also the enum's default value and the value the
			/// parameterless constructor passes in.
			/// </summary>
			None,
			Top,
			Bottom
		}
		private string _overtitle = string.Empty;
		private TextStyle _overtitleStyle;
		private string _title = string.Empty;
		private TextStyle _titleStyle;
		private string _subtitle = string.Empty;
		private TextStyle _subtitleStyle;
		/// <summary>
		/// Padding.Empty is zero on every side, so a new title adds no extra margin until one is
		/// set.
		/// </summary>
		private Padding _margin = Padding.Empty;
		private TitlePosition _titlePosition;

		/// <summary>
		/// The system default title font
		/// </summary>
		public static Font DefaultTitleFont = new Font("Arial", 14, FontStyle.Bold);
		/// <summary>
		/// The system defaul sub-title font
		/// </summary>
		public static Font DefaultSubTitleFont = new Font("Arial", 10f, FontStyle.Regular);
		/// <summary>
		/// The system default thumbnail overlay title font
		/// </summary>
		public static Font DefaultThumbTitleFont = new Font("Arial", 8, FontStyle.Bold);

		#region Properties

		/// <summary>
		/// Gets or sets the title to be overlayed over the graph (should now appear in the thumbnail when it is enabled)
		/// </summary>
		/// <seealso cref="OverlayTextStyle"/>
		[Category("Title")]
		[Description("Title to be overlayed on the graph")]
		public string OverlayText
		{
			get { return _overtitle; }
			set { _overtitle = value; }
		}

		/// <summary>
		/// Gets or sets the style of the title overlay
		/// </summary>
		/// <seealso cref="OverlayText"/>
		[Category("Title")]
		[Description("Style of the overlayed title text")]
		public TextStyle OverlayTextStyle
		{
			get { return _overtitleStyle; }
			set { _overtitleStyle = value; }
		}

		/// <summary>
		/// Gets or sets the title of the graph
		/// </summary>
		/// <seealso cref="TextStyle"/>
		[Category("Title")]
		[Description("Title of the graph")]
		public string Text
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Gets or sets the style of the graph title
		/// </summary>
		/// <seealso cref="TextStyle"/>
		[Category("Title")]
		[Description("Style of the title text")]
		public TextStyle TextStyle
		{
			get { return _titleStyle; }
			set { _titleStyle = value; }
		}

		/// <summary>
		/// Gets or sets the sub-title to be displayed below the title
		/// </summary>
		/// <seealso cref="SubTextStyle"/>
		[Category("Title")]
		[Description("Subtitle of the graph")]
		public string SubText
		{
			get { return _subtitle; }
			set { _subtitle = value; }
		}

		/// <summary>
		/// Gets or sets the style of the graph sub-title
		/// </summary>
		/// <seealso cref="SubText"/>
		[Category("Title")]
		[Description("Style of the subtitle text")]
		public TextStyle SubTextStyle
		{
			get { return _subtitleStyle; }
			set { _subtitleStyle = value; }
		}

		/// <summary>
		/// Gets or sets the padding around the edges of the title construct
		/// </summary>
		[Category("Title")]
		[Description("Padding around the outer edges of the element")]
		public Padding Margin
		{
			get { return _margin; }
			set { _margin = value; }
		}

		/// <summary>
		/// Gets or sets the position of the title on the graph
		/// </summary>
		[Category("Title")]
		[Description("Placement of the title relative to the graph")]
		public TitlePosition Position
		{
			get { return _titlePosition; }
			set { _titlePosition = value; }
		}
		#endregion


		/// <summary>
		/// Initializes a new instance of the <see cref="GraphTitle"/> class.
		/// </summary>
		public GraphTitle() : this(TitlePosition.None) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="GraphTitle"/> class.
		/// </summary>
		/// <param name="position">The graph position.</param>
		public GraphTitle(TitlePosition position) : this(position, null, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="GraphTitle"/> class.
		/// </summary>
		/// <param name="position">The graph position.</param>
		/// <param name="title">The graph title text.</param>
		/// <param name="subTitle">The subtitle text.</param>
		public GraphTitle(TitlePosition position, string title, string subTitle)
		{
			// Each title part gets its own TextStyle built from the shared static fonts, so
			// restyling one part does not touch the other two. The fonts themselves are shared,
			// and they are public static fields, so reassigning one changes the default for every
			// GraphTitle created afterwards.
			OverlayTextStyle = new TextStyle(DefaultThumbTitleFont, SystemColors.WindowText);
			TextStyle = new TextStyle(DefaultTitleFont, SystemColors.WindowText);
			// The subtitle uses the system gray text colour so it reads as secondary to the main
			// title, which uses the window text colour.
			SubTextStyle = new TextStyle(DefaultSubTitleFont, SystemColors.GrayText);

			Position = position;
			// The parameterless and position-only constructors pass null here, so Text and SubText
			// start as null rather than the empty string the fields were initialised with.
			// Anything drawing the title needs to handle null.
			Text = title;
			SubText = subTitle;
		}
	}
}
