namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class TopLeftCornerImage : BandEdgeImage {

		/// <summary>
		/// Has a fill, so the corner cell can grow in height.
		/// </summary>
		public TopLeftCornerImage(HtmlRenderContext context) : 
			base(context, "topleft.gif", "topleft_fill.gif") { }
	}
}
