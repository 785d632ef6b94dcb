/*
 * Builds a bubble band whose content is the given HTMLBubble, framed by the content-row left and
 * right side images.
 */
namespace AllaRia.Core.Rendering
{
    public class HtmlBubbleChildBand:HtmlBubbleBand
    {
        private HTMLBubble _child;
        public HTMLBubble Child
        {
            get { return _child; }
            set { _child = value; }
        }

        public HtmlBubbleChildBand(HtmlRenderContext context,
             HTMLBubble child)
            : base(context)
        {
            LeftSideImage = new ContentLeftImage(context);
            RightSideImage = new ContentRightImage(context);
            Content = child; 
        }
    }
}
