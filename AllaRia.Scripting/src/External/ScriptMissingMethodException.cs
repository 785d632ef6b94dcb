using System;

namespace AllaRia.Scripting.External {
    /// <summary>
    /// Exception thrown when a script that is missing a required method is run.
    /// </summary>
    [Serializable()]
    public class ScriptMissingMethodException : ScriptException {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScriptMissingMethodException() : base() {
        }

        /// <summary>
        /// Same as default constructor, but specifies a message to the user.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the method does not exist.
        /// </param>
        public ScriptMissingMethodException(string message)
            : base(message) {
        }

        /// <summary>
        /// Same as default constructor, but specifies an exception which called
        /// this to occur.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the method does not exist.
        /// </param>
        /// <param name="inner">
        /// Exception that called this exception to occur.
        /// </param>
        public ScriptMissingMethodException(string message, Exception inner)
            : base(message, inner) {
        }
        #endregion
    }
}
