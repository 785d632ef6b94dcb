namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class BottomLeftExposedCornerImage : BandEdgeImage {

		/// <summary>
		/// The outward-facing corner, with no fill.
		/// </summary>
		public BottomLeftExposedCornerImage(HtmlRenderContext context) : 
			base(context, "bottomleft_out.gif", null) { }
	}

	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class BottomRightExposedCornerImage : BandEdgeImage {

		/// <summary>
		/// Mirrors the exposed bottom-left corner.
		/// </summary>
		public BottomRightExposedCornerImage(HtmlRenderContext context) : 
			base(context, "bottomright_out.gif", null) { }
	}
}
