namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class TopRightCornerImage : BandEdgeImage {

		/// <summary>
		/// Has a fill image like the top-left corner.
		/// </summary>
		public TopRightCornerImage(HtmlRenderContext context) : 
			base(context, "topright.gif", "topright_fill.gif") { }
	}
}
