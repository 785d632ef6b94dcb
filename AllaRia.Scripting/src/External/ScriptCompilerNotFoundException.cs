using System;

namespace AllaRia.Scripting.External {
    /// <summary>
    /// Exception thrown when a language provider does not exist.
    /// </summary>
    [Serializable()]
    public class ScriptCompilerNotFoundException : ScriptException {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScriptCompilerNotFoundException() : base() {
        }

        /// <summary>
        /// Same as default constructor, but specifies a message to the user.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compiler does not exist.
        /// </param>
        public ScriptCompilerNotFoundException(string message) : base(message) {
        }

        /// <summary>
        /// Same as default constructor, but specifies an exception which called
        /// this to occur.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compiler does not exist.
        /// </param>
        /// <param name="inner">
        /// Exception that called this exception to occur.
        /// </param>
        public ScriptCompilerNotFoundException(string message, Exception inner)
            : base(message, inner) {
        }

        #endregion
    }
}
