/*
 * Builds a bubble content band that has content-row left and right side images and no fill image.
 */
namespace AllaRia.Core.Rendering
{
    public class HtmlBubbleContentBand:HtmlBubbleBand
    {
        public HtmlBubbleContentBand(HtmlRenderContext context)
            : base(context)
        {
            LeftSideImage = new ContentLeftImage(context);
            RightSideImage = new ContentRightImage(context);
        }
    }
}
