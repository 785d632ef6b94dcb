/*
 * Renders the bottom band of an HTML bubble, choosing exposed or plain corner images and a
 * bottom-edge fill. When the content is a bubble or a list of bubbles, it renders with a content
 * row span of 2.
 */
using System.Collections.Generic;
using System.Text;

namespace AllaRia.Core.Rendering
{
	public class HtmlBubbleBottomBand : HtmlBubbleBand
	{
		private bool _exposed;

		public bool Exposed
		{
			get { return _exposed; }
			set
			{
				_exposed = value;
				// Each assignment replaces both corner images, so toggling Exposed after
				// construction swaps them.
				SetExposed(_exposed);
			}
		}

		public HtmlBubbleBottomBand(HtmlRenderContext context) : this(context, false)
		{
		}

		public HtmlBubbleBottomBand(HtmlRenderContext context, bool isExposed)
			: base(context)
		{
			Exposed = isExposed;
			FillImage = new BottomEdgeImage(Context);
		}

		protected void SetExposed(bool exposed)
		{
			if (exposed)
			{
				LeftSideImage = new BottomLeftExposedCornerImage(Context);
				RightSideImage = new BottomRightExposedCornerImage(Context);
			}
			else
			{
				LeftSideImage = new BottomLeftCornerImage(Context);
				RightSideImage = new BottomRightCornerImage(Context);
			}
		}

		public override void RenderContent(StringBuilder sb)
		{
			if (Content is HTMLBubble
				|| Content is List<HTMLBubble>)
			{
				// hack to accommodate the "L" shaped expansion bubble
				int oldRowSpan = ContentRowSpan;
				// The previous span is restored after rendering, so the override lasts for this
				// call only.
				ContentRowSpan = 2;
				base.RenderContent(sb);
				ContentRowSpan = oldRowSpan;
			}
			else
			{
				base.RenderContent(sb);
			}
		}
	}
}
