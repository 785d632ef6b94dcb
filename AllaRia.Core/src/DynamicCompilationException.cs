/*
 * Exception for a failed dynamic compilation that keeps the compiler's diagnostics as a list of
 * serializable DynamicCompilerError copies. Only the constructor taking a CompilerErrorCollection
 * fills Errors; the other public constructors leave it null. GetObjectData writes the list under
 * the key "_errors" and the protected deserialization constructor reads that same key back, so the
 * two names must stay in step.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AllaRia.Core
{
    [Serializable]
    public class DynamicCompilationException : Exception
    {
        private List<DynamicCompilerError> _errors;
        public List<DynamicCompilerError> Errors
        {
            get { return this._errors; }
            set { this._errors = value; }
        }

        public DynamicCompilationException()
        {
        }

        public DynamicCompilationException(string message): base(message)
        {
        }

        public DynamicCompilationException(string message, Exception inner): base(message, inner)
        {
        }

        public DynamicCompilationException(string message, Exception inner, CompilerErrorCollection errors)
            : base(message, inner)
        {
            // Each CompilerError is copied field by field in collection order, so warnings are
            // kept alongside errors with IsWarning set.
            this.Errors = new List<DynamicCompilerError>();
            foreach (CompilerError err in errors)
            {
                this.Errors.Add(new DynamicCompilerError(err));
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_errors", this.Errors);
        }

        protected DynamicCompilationException(SerializationInfo serializationInfo, StreamingContext serializationContext)
            : base(serializationInfo, serializationContext)
        {
            this.Errors = (List<DynamicCompilerError>)serializationInfo.GetValue(
                "_errors",
                typeof(List<DynamicCompilerError>));
        }

        /// <summary>
        /// Serializable snapshot of one compiler diagnostic, holding its number, text, line,
        /// column, file and warning flag.
        /// </summary>
        [Serializable]
        public class DynamicCompilerError
        {
            public string ErrorNumber;
            public string ErrorText;
            public int Line;
            public int Column;
            public string FileName;
            public bool IsWarning;
            public DynamicCompilerError(CompilerError err)
            {
                this.ErrorNumber = err.ErrorNumber;
                this.ErrorText = err.ErrorText;
                this.Line = err.Line;
                this.Column = err.Column;
                this.FileName = err.FileName;
                this.IsWarning = err.IsWarning;
            }
        }
    }
}
