using System;

namespace AllaRia.WebServices
{
    /// <summary>
    /// A custom exception that web services 
    /// can throw when things go wrong. The web
    /// service tools will make sure this exception
    /// is serializable to ensure proper exception
    /// display to users.
    /// </summary>
    public class WebServiceShimException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebServiceShimException()
            : base() { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="msg"></param>
        public WebServiceShimException(string msg)
            : base(msg) { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="inner"></param>
        public WebServiceShimException(string msg, Exception inner)
            : base(msg, inner) { }
    }
}
