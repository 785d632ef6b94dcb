using System;
using System.CodeDom.Compiler;

namespace AllaRia.Scripting.External {
    /// <summary>
    /// Exception thrown when an error occurs during script compiling.
    /// </summary>
    [Serializable()]
    public class ScriptCompileErrorException : ScriptException {
        #region Properties

        /// <summary>
        /// Results that the compiler produces.
        /// </summary>
        public CompilerResults Results;
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScriptCompileErrorException() : base() {
        }

        /// <summary>
        /// Same as default constructor, but specifies <see cref="Results"/>.
        /// </summary>
        /// <param name="res">
        /// <see cref="Results"/> for this class.
        /// </param>
        public ScriptCompileErrorException(CompilerResults res) : base() {
            // The results are stored as given, null included, so handlers must check Results for
            // null. The message-only and inner-exception constructors never set it. With no
            // message passed, Message falls back to the framework's default text.
            this.Results = res;
        }

        /// <summary>
        /// Same as default constructor, but specifies a message to the user.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compile has failed.
        /// </param>
        public ScriptCompileErrorException(string message) : base(message) {
        }

        /// <summary>
        /// Same as default constructor, but specifies a message to the user and
        /// <see cref="Results"/>.
        /// </summary>
        /// <param name="message">
        /// Message (that is presumed to be user friendly) to tell the user
        /// that the compile has failed.
        /// </param>
        /// <param name="res">
        /// <see cref="Results"/> for this class.
        /// </param>
        public ScriptCompileErrorException(string message, CompilerResults res)
            : base(message) {
            // The user-friendly message and the raw compiler results travel together, so a handler
            // can show the message and still read each compiler error from Results.Errors.
            this.Results = res;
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
        public ScriptCompileErrorException(string message, Exception inner)
            : base(message, inner) {
        }

        #endregion
    }
}
