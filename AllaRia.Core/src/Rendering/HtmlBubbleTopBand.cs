/*
 * Builds the top edge of an HTML bubble from corner and edge images. Render emits two bands: the
 * first holds the left corner, the content and the right corner. The second holds only the fills
 * of the two side images.
 */
using System;
using System.Linq;
using System.Text;


namespace AllaRia.Core.Rendering
{
    public class HtmlBubbleTopBand : HtmlBubbleBand
    {
        public HtmlBubbleTopBand(HtmlRenderContext context)
            : base(context)
        {
	        LeftSideImage = new TopLeftCornerImage(context);
	        RightSideImage = new TopRightCornerImage(context);
	        FillImage = new TopEdgeImage(context);
	        // Set to 2 while Render emits a second band that has no content cell.
	        ContentRowSpan = 2;
        }

        public override String Render()
        {
            StringBuilder sb = new StringBuilder();

            RenderBeginBand(sb);
            RenderLeft(sb);
            RenderContent(sb);
            RenderRight(sb);
            RenderEndBand(sb);

            RenderBeginBand(sb);
            sb.Append(LeftSideImage.RenderFill());
            sb.Append(RightSideImage.RenderFill());
            RenderEndBand(sb);

            return sb.ToString();
        }

  }
}
