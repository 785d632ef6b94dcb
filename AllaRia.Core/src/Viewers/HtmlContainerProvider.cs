/*
 * Supplies HTML display controls through one shared provider; Create returns a new
 * DefaultHtmlContainer on each call.
 */
using System;
using System.Windows.Forms;

namespace AllaRia.Core.Viewers
{
    [Serializable]
    public class HtmlContainerProvider : External.IHtmlContainerProvider
    {
        private static External.IHtmlContainerProvider _instance;

        public static External.IHtmlContainerProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HtmlContainerProvider();
                }
                return _instance;
            }
            // Assigning replaces the shared provider; the getter builds a default only while none
            // is set, including after null is assigned.
            set { _instance = value; }
        }

        #region IHtmlContainerProvider Members

        public Control Create()
        {
            return new DefaultHtmlContainer();
        }

        #endregion
    }
}
