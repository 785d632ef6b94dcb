namespace AllaRia.Core.Rendering
{
	/// <summary>
	/// Shared settings of one rendering: ImageBaseLoc is put before every image name (a folder
	/// path or URL ending in a separator); null uses the names as they are.
	/// </summary>
	public class HtmlRenderContext
	{
		private string _imageBaseLoc;

		public HtmlRenderContext()
		{
		}

		public string ImageBaseLoc
		{
			get { return _imageBaseLoc; }
			set { _imageBaseLoc = value; }
		}
	}

	/// <summary>
	/// An item that renders itself to an HTML string.
	/// </summary>
	public interface IHtmlRenderable
	{
		string Render();
	}
}
