using System;
using System.Text;

namespace AllaRia.Core.Rendering {
	public class HtmlBand : HtmlRenderable {

		#region Construction and Initialization

		public HtmlBand(HtmlRenderContext context) : base(context) { }

		#endregion

		#region Rendering

		/// <summary>
		/// Always renders one tr: start, left, content, right, end, in that order; subclasses
		/// override only the parts.
		/// </summary>
		public override string Render() {
			StringBuilder result = new StringBuilder();

			// Render beginning of band
			RenderBeginBand(result);

			#region Render the left sides of the band
			RenderLeft(result);
			#endregion

			#region Render the content of the band
			RenderContent(result);
			#endregion

			#region Render the right sides of the band
			RenderRight(result);
			#endregion

			// Add the ending table row represtented element
			RenderEndBand(result);

			return result.ToString();
		}

		public virtual void RenderBeginBand(StringBuilder sb) {
			// Without attributes this still gives "<tr >", which HTML accepts.
			sb.Append(String.Format("<tr {0}>", GetAttributes()));
		}
		
		public virtual void RenderEndBand(StringBuilder sb) {
			sb.Append("</tr>");
		}

		public virtual void RenderLeft(StringBuilder sb) { }

		public virtual void RenderContent(StringBuilder sb) { }

		public virtual void RenderRight(StringBuilder sb) { }

		#endregion
	}

	/// <summary>
	/// A band that has specifically a vertically-oriented middle position and a NxN layout at the corners, thus can
	/// be extended in all four directions.
	/// </summary>
	public class HtmlBubbleBand : HtmlBand {

		#region HTML Properties

		/// <summary>
		/// The number of columns occupied by the content
		/// </summary>
		public int ContentColSpan {
			get { return _colSpan; }
			set { _colSpan = value;  }
		}
		private int _colSpan = 1;

		/// <summary>
		/// The number of rows occupied by the content
		/// </summary>
		public int ContentRowSpan {
			get { return _rowSpan; }
			set { _rowSpan = value; }
		}
		private int _rowSpan = 1;

		/// <summary>
		/// The HTML content or HtmlRenderable rendered into the content area
		/// </summary>
		public object Content {
			get { return _content; }
			set { _content = value; }
		}
		private object _content;

		/// <summary>
		/// HTML background color of content area
		/// </summary>
		public string BackgroundColor {
			get { return _backColor; }
			set { _backColor = value; }
		}
		private string _backColor;
		#endregion
		#region Rendering Properties

		/// <summary>
		/// Image to draw on the left-side.  Also specifies the height of the left and
		/// right images
		/// </summary>
		public BandEdgeImage LeftSideImage;

		/// <summary>
		/// Image to draw on the right-side
		/// </summary>
		public BandEdgeImage RightSideImage;

		/// <summary>
		/// Image to draw to the left and right of the content in order to fill
		/// the space.
		/// </summary>
		public BandEdgeImage FillImage;
		#endregion

		#region Construction and Initialization

		public HtmlBubbleBand(HtmlRenderContext context) : base(context) { }

		#endregion

		#region Rendering

		public override void RenderLeft(StringBuilder sb) {
			sb.Append(LeftSideImage.RenderCorner());
		}

		protected string GetBackgroundColor() {
			string result = string.Empty;
			if(BackgroundColor != null && BackgroundColor.Trim().Length > 0) {
				result = String.Format("background-color:{0}; ", BackgroundColor);
			}
			return result;
		}

		public override void RenderContent(StringBuilder sb) {
			string backColor = string.Empty;
			if(BackgroundColor != null && BackgroundColor.Trim().Length > 0) {
				backColor = String.Format("background-color:{0}; ", BackgroundColor);
			}

			// If an image was specified, render a background image tiling it horizontally
			string background = string.Empty;
			if(FillImage != null) {
				// The fill tiles across the content cell; FillImage.Image is used, not its
				// ImageFill.
				background = String.Format("background-image: url('{0}');background-repeat:repeat-x;", GetImageRef(FillImage.Image));
			}

			string colSpan = string.Empty;
			// A span of 1 or less writes no attribute, since 1 is the HTML default.
			if(ContentColSpan > 1) {
				colSpan = String.Format("colspan=\"{0}\"", ContentColSpan);
			}
			string rowSpan = string.Empty;
			if(ContentRowSpan > 1) {
				rowSpan = String.Format("rowspan=\"{0}\"", ContentRowSpan);
			}

			// width:100% lets the content cell take all the space the side cells leave.
			sb.Append(
				String.Format("<td {0} {1} style=\"{2}width:100%;{3}\">{4}</td>", 
					colSpan, rowSpan, backColor, background, OnGetRenderedContent()));
		}

		/// <summary>
		/// Nested renderables are rendered on each call; other content goes in as its string; null
		/// gives an empty cell.
		/// </summary>
		public virtual string OnGetRenderedContent() {
			string rendered = null;

			if(Content is IHtmlRenderable) {
				rendered = ((IHtmlRenderable)Content).Render();
			} else if(Content != null) {
				rendered = Content.ToString();
			}
			return rendered;
		}

		public override void RenderRight(StringBuilder sb) {
			sb.Append(RightSideImage.RenderCorner());
		}

		#endregion
	}
}
