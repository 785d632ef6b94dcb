/*
 * Produces an HTML table cell for a band edge or corner. Image appears as an img element and
 * ImageFill is tiled vertically as the cell background, with both paths prefixed through
 * GetImageRef.
 */
using System;

namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image to be rendered at the edge of a band
	/// </summary>
	public class BandEdgeImage : HtmlRenderable {

		#region Properties

		public string Image {
			get { return _image; }
			set { _image = value; }
		}
		private string _image;
		
		public int ImageHeight {
			get { return _imageHeight; }
			set { _imageHeight = value; }
		}
		/// <summary>
		/// A value of -1 means no explicit height.
		/// </summary>
		private int _imageHeight = -1;
		
		public string ImageFill {
			get { return _imageFill; }
			set { _imageFill = value; }
		}
		private string _imageFill;
		#endregion

		#region Construction and Initialization

		public BandEdgeImage(
			HtmlRenderContext context, 
			string imageName, 
			string imageFillName) : this(context, imageName, imageFillName, -1) { }

		public BandEdgeImage(
			HtmlRenderContext context, 
			string imageName, 
			string imageFillName,
			int imageHeight) : base(context) {
			Image = imageName;
			ImageFill = imageFillName;

			ImageHeight = imageHeight;
		}
		#endregion

		#region Rendering

		public override string Render() {
			return RenderCorner();
		}

		public string RenderCorner() {

			string styleHeight = string.Empty;
			// Any value of zero or more emits a height, so 0 yields height:0px.
			if(ImageHeight >= 0) {
				styleHeight = String.Format("height:{0}px;", ImageHeight);
			}

			// The format placeholders are out of order: {0} is the height style, {2} is the fill
			// background and {1} is the image source.
			return String.Format("<td style=\"{0}vertical-align:top;background-image: url('{2}');background-repeat:repeat-y;\"><img src='{1}'></td>", 
				styleHeight, GetImageRef(Image), GetImageRef(ImageFill));
		}

		public string RenderFill() {
			// A null or blank fill produces an empty cell. Otherwise the cell is full height with
			// the fill tiled vertically.
			if(ImageFill != null && ImageFill.Trim().Length > 0) {
				return String.Format("<td style=\"height:100%;background-image: url('{0}');background-repeat:repeat-y;\"></td>", GetImageRef(ImageFill));
			}
			return "<td></td>";
		}
		#endregion
	}
}
