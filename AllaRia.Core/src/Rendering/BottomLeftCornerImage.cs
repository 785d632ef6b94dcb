namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class BottomLeftCornerImage : BandEdgeImage {

		/// <summary>
		/// No fill, so only the corner image is shown.
		/// </summary>
		public BottomLeftCornerImage(HtmlRenderContext context) : 
			base(context, "bottomleft.gif", null) { }
	}
}
