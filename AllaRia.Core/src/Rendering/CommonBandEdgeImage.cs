namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image fill for rendering the top edge of a band.
	/// </summary>
	public class TopEdgeImage : BandEdgeImage {

		/// <summary>
		/// Given as the main image, so RenderCorner shows it once rather than tiling it.
		/// </summary>
		public TopEdgeImage(HtmlRenderContext context) : 
			base(context, "top_fill.gif", null) { }
	}

	/// <summary>
	/// An image fill for rendering the bottom edge of a band.
	/// </summary>
	public class BottomEdgeImage : BandEdgeImage {

		public BottomEdgeImage(HtmlRenderContext context) : 
			base(context, "bottom_fill.gif", null) { }
	}

	/// <summary>
	/// A transitional image fill for rendering a band to the right or left of another.
	/// </summary>
	public class LeftTransitionImage : BandEdgeImage {

		public LeftTransitionImage(HtmlRenderContext context) : 
			base(context, "left_trans.gif", null) { }
	}

	/// <summary>
	/// A transitional image fill in between two top-level transition images.
	/// </summary>
	public class MidTransitionImage : BandEdgeImage {
		/// <summary>
		/// The name is passed exactly as written, double extension included.
		/// </summary>
		public MidTransitionImage(HtmlRenderContext context) : 
			base(context, "top_trans.gif.gif", null) { }
	}

	/// <summary>
	/// A transitional image fill for rendering a band to the right or left of another.
	/// </summary>
	public class RightTransitionImage : BandEdgeImage {

		public RightTransitionImage(HtmlRenderContext context) : 
			base(context, "right_trans.gif", null) { }
	}
	/// <summary>
	/// An image for filling the horizontal space to the left of a content band.
	/// </summary>
	public class ContentLeftImage : BandEdgeImage {

		/// <summary>
		/// The same file is the corner image and the vertical fill, so the edge looks the same at
		/// any height.
		/// </summary>
		public ContentLeftImage(HtmlRenderContext context) :
			base(context, "left_fill.gif", "left_fill.gif") { }
	}

	/// <summary>
	/// An image for filling the horizontal space to the right of a content band.
	/// </summary>
	public class ContentRightImage : BandEdgeImage {

		public ContentRightImage(HtmlRenderContext context) :
			base(context, "right_fill.gif", "right_fill.gif") { }
	}
}
