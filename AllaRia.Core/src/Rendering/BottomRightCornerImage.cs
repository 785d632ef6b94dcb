namespace AllaRia.Core.Rendering {
	/// <summary>
	/// An image for rendering the corner of a band
	/// </summary>
	public class BottomRightCornerImage : BandEdgeImage {

		/// <summary>
		/// No fill, so only the corner image is shown.
		/// </summary>
		public BottomRightCornerImage(HtmlRenderContext context) : 
			base(context, "bottomright.gif", null) { }
	}
}
