namespace DALNORA
{
    /// <summary>
    /// Interface that defines methods provided by the HTML renderers - objects that can render other objects into HTML
    /// </summary>
    public interface IHTMLRender
    {
        /// <summary>
        /// Renders the given set of objects into HTML
        /// </summary>
        /// <param name="content">The content to render</param>
        /// <returns>The HTML string rendered for the given content.</returns>
        string Render(object[] content);

        /// <summary>
        /// Determines if the renderer can render the given content
        /// </summary>
        /// <param name="content">The array of objects to render</param>
        /// <returns>True if the given content can be rendered by this HTMLRender, otherwise false</returns>
        bool CanRender(object[] content);

        /// <summary>
        /// If true, the current renderer will put internal styling info to the rendered html
        /// </summary>
        bool UseInternalStyling { get; set; }
    }
}
