using System;

namespace AllaRia.Scripting.External {
    /// <summary>
    /// Base exception for errors that occur while handling scripts.
    /// </summary>
    [Serializable()]
    public class ScriptException : System.Exception {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScriptException() : base() {
        }

        /// <summary>
        /// Same as default constructor, but specifies a message to the user.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compile has failed.
        /// </param>
        public ScriptException(string message) : base(message) {
        }

        /// <summary>
        /// Same as default constructor, but specifies an exception which called
        /// this to occur.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compile has failed.
        /// </param>
        /// <param name="inner">
        /// Exception that called this exception to occur.
        /// </param>
        public ScriptException(string message, System.Exception inner) : base(message, inner) {
        }

        #endregion
    }
}
