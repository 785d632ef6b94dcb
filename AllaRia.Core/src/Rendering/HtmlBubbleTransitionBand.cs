/*
 * Builds a bubble band from left, right and middle transition images. Instead of content, it
 * renders one empty cell tiled horizontally with the top_trans.gif image.
 */
using System;
using System.Linq;
using System.Text;

namespace AllaRia.Core.Rendering
{
    public class HtmlBubbleTransitionBand:HtmlBubbleBand
    {
        public HtmlBubbleTransitionBand(HtmlRenderContext context)
            : base(context)
        {
            LeftSideImage = new LeftTransitionImage(context);
            RightSideImage = new RightTransitionImage(context);
            FillImage = new MidTransitionImage(context);
        }
        public override void RenderContent(StringBuilder sb)
        {
            // For top transition band, explicitly DONT repeat Content Top EdgeImages.
            sb.Append(String.Format("<td style=\"background-image: url('{0}');background-repeat:repeat-x;\"></td>", GetImageRef("top_trans.gif")));
        }
    }
}
