using System;
using System.Windows.Forms;

using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Viewers
{
    /// <summary>
    /// Creates default text containers to display text content in.
    /// </summary>
    [Serializable]
    public class TextContainerProvider : ITextContainerProvider
    {
        #region Singleton Support

        private static ITextContainerProvider _instance;

        /// <summary>
        /// The default is created on first read. Assigning null makes the next read create a fresh
        /// default again.
        /// </summary>
        public static ITextContainerProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TextContainerProvider();
                }

                return _instance;
            }
            set
            {
                // Allow users to set the instance so that they may author a custom
                // provider to return.
                _instance = value;
            }
        }

        #endregion

        #region ITextContainerProvider Members

        public Control Create()
        {
            // Each call returns a new container instance.
            return new DefaultTextContainer();
        }

        #endregion
    }
}
