namespace AllaRia.Core.Graphix
{
	/// <summary>
	/// Painting state of a control; Normal is the default value.
	/// </summary>
	public enum RenderHint
	{
		/// <summary>
		/// Normal is 0 so that default(RenderHint) means normal painting.
		/// </summary>
		Normal = 0,
		Hilight,
		Pressed,
		Hover
	}

	/// <summary>
	/// Each interface paints one kind of element from a context of its own type.
	/// </summary>
	public interface IRenderText
	{
		void Render(TextRenderContext context);
	}

	public interface IRenderImage
	{
		void Render(ImageRenderContext context);
	}

	public interface IRenderBackground
	{
		void Render(BackRenderContext context);
	}

	public interface IRenderOutline
	{
		void Render(OutlineRenderContext context);
	}

	public interface IRenderCell
	{
		void Render(CellRenderContext context);
	}

	public interface IRenderGrabHandle
	{
		void Render(GrabHandleRenderContext context);
	}

	public interface IRenderFrameTitle
	{
		void Render(FrameTitleRenderContext context);
	}

	public interface IRenderDockingArea
	{
		void Render(DockAreaRenderContext context);
	}
}
