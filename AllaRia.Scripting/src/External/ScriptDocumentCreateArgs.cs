using System;
using System.Windows.Forms;

namespace AllaRia.Scripting.External
{
    /// <summary>
    /// Represents arguments for scripting document creation event.
    /// </summary>
    [Serializable()]
    public class ScriptDocumentCreateArgs : EventArgs
    {
        /// <summary>
        /// Title or caption of document
        /// </summary>
        public string Title;
        /// <summary>
        /// Gets/sets custom control to embed in document
        /// </summary>
        public Control CustomControl;
        /// <summary>
        /// Key or identifier of document
        /// </summary>
        public string Key;

        /// <summary>
        /// Initializes a new instance of the ScriptDocumentCreateArgs class.
        /// </summary>
        /// <param name="title">Title or caption of the document</param>
        /// <param name="customControl">Control to embed in the document</param>
        /// <param name="key">Key or identifier for the document</param>
        public ScriptDocumentCreateArgs(string title, Control customControl, string key)
        {
            this.Title = title;
            this.CustomControl = customControl;
            this.Key = key;
        }
    }
}
