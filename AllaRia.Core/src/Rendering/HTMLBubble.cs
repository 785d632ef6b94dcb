using System.Collections.Generic;
using System.Text;

namespace AllaRia.Core.Rendering
{
	/// <summary>
	/// A rounded box drawn with images as an HTML table: the top band (title), the content bands,
	/// then for each child a transition band and a band holding the child bubble, and the bottom
	/// band. The images come from the context's ImageBaseLoc.
	/// </summary>
	public class HTMLBubble : HtmlRenderable
	{
		private HtmlBubbleTopBand _topBand;
		private List<HtmlBubbleBand> _contentBands = new List<HtmlBubbleBand>();
		private List<HTMLBubble> _children = new List<HTMLBubble>();
		private HtmlBubbleBottomBand _bottomBand;

		public HTMLBubble(HtmlRenderContext context, string id) : base(context, id)
		{
			_topBand = new HtmlBubbleTopBand(context);
			_bottomBand = new HtmlBubbleBottomBand(context);
		}

		public HtmlBubbleTopBand TopBand
		{
			get { return _topBand; }
			set { _topBand = value; }
		}

		public List<HtmlBubbleBand> ContentBands
		{
			get { return _contentBands; }
		}

		public List<HTMLBubble> Children
		{
			get { return _children; }
		}

		public HtmlBubbleBottomBand BottomBand
		{
			get { return _bottomBand; }
			set { _bottomBand = value; }
		}

		public override string Render()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("<table {0}cellpadding=\"0\" cellspacing=\"0\" border=\"0\">", GetAttributes()));
			if (TopBand != null)
				sb.Append(TopBand.Render());
			foreach (HtmlBubbleBand band in ContentBands)
				sb.Append(band.Render());
			foreach (HTMLBubble child in Children)
			{
				sb.Append(new HtmlBubbleTransitionBand(Context).Render());
				sb.Append(new HtmlBubbleChildBand(Context, child).Render());
			}
			if (BottomBand != null)
				sb.Append(BottomBand.Render());
			sb.Append("</table>");
			return sb.ToString();
		}
	}
}
