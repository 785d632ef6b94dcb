using System;
using System.Collections.Generic;
using AllaRia.Core;
using AllaRia.Core.Viewers.External;
using System.Windows.Forms;

namespace AllaRia.Scripting.External {
    #region Common interfaces
    /// <summary>
    /// Implemented by the host ("container") to allow scripts to get & set progress information, such as percentage complete and
    /// textual status information.
    /// </summary>
    public interface IScriptProgressHandler {
        void ScriptProgress(ScriptProgressEventArgs args);
        IWin32Window Window { get; }
    }

    /// <summary>
    /// Event record interface used by scripts to record comparison and adjustment information that occurs during script execution.
    /// </summary>
    public interface IScriptEventRecorder {
        void ComparisonPassed(ComparisonPassedEventArgs args);
        void ComparisonFailed(ComparisonFailedEventArgs args);
        void Adjustment(AdjustmentEventArgs args);
        /// <summary>
        /// Holds the recorded events. The recording methods above take separate args types, so each
        /// kind can carry its own message and computation info.
        /// </summary>
        IList<ScriptEvent> Events { get; }
    }
    #endregion

    #region Result event classes
    /// <summary>
    /// Describes a computation/comparison failure event, which occurs when a script detects that the automated checks on the work
    /// performed are outside of tolerance or otherwise considered incorrect.
    /// </summary>
    [Serializable]
    public class ComparisonFailedEventArgs : EventArgs
    {
        /// <summary>
        /// [Serializable] on these args only works if the PureComputationInfo instance is
        /// serializable too, or null. This holds for all three result event classes.
        /// </summary>
        private string _message;
        private PureComputationInfo _pureCompInfo;

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        public PureComputationInfo PureComputationInfo {
            get { return _pureCompInfo; }
            set { _pureCompInfo = value; }
        }

        /// <summary>
        /// Leaves both Message and PureComputationInfo null. Consumers of these events must accept
        /// either one being absent.
        /// </summary>
        public ComparisonFailedEventArgs() { }
        public ComparisonFailedEventArgs(string message) {
            _message = message;
        }
        public ComparisonFailedEventArgs(PureComputationInfo pureCompInfo) {
            _pureCompInfo = pureCompInfo;
        }

        public ComparisonFailedEventArgs(string message, PureComputationInfo pureCompInfo) {
            _message = message;
            _pureCompInfo = pureCompInfo;
        }
    }

    /// <summary>
    /// Describes a computation/comparison success event, which occurs when a script detects that the automated checks pass and the calculation(s)
    /// are correct or within tolerance as considered by the script.
    /// </summary>
    [Serializable]
    public class ComparisonPassedEventArgs : EventArgs
    {
        private string _message;
        private PureComputationInfo _pureCompInfo;

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        public PureComputationInfo PureComputationInfo {
            get { return _pureCompInfo; }
            set { _pureCompInfo = value; }
        }

        public ComparisonPassedEventArgs() { }
        public ComparisonPassedEventArgs(string message) {
            _message = message;
        }

        public ComparisonPassedEventArgs(PureComputationInfo pureCompInfo) {
            _pureCompInfo = pureCompInfo;
        }

        public ComparisonPassedEventArgs(string message, PureComputationInfo pureCompInfo) {
            _message = message;
            _pureCompInfo = pureCompInfo;
        }
    }

    /// <summary>
    /// Describes an adjustment to the computation or computation result that occurs when a script detects that the calculations performed are
    /// incorrect to the point that the script can make an adjustment to correct a numerical result or other type.
    /// </summary>
    [Serializable]
    public class AdjustmentEventArgs : EventArgs
    {
        private string _message;
        private PureComputationInfo _pureCompInfo;

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        public PureComputationInfo PureComputationInfo {
            get { return _pureCompInfo; }
            set { _pureCompInfo = value; }
        }

        public AdjustmentEventArgs() { }
        public AdjustmentEventArgs(string message) {
            _message = message;
        }

        public AdjustmentEventArgs(PureComputationInfo pureCompInfo) {
            _pureCompInfo = pureCompInfo;
        }

        public AdjustmentEventArgs(string message, PureComputationInfo pureCompInfo) {
            _message = message;
            _pureCompInfo = pureCompInfo;
        }
    }

    /// <summary>
    /// Describes a request from a script host for a change to the current working view/document in the host user interface.
    /// </summary>
    [Serializable]
    public class ChangeTextViewEventArgs : EventArgs
    {
        private string _filename;

        public string Filename {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Leaves Filename null until it is set.
        /// </summary>
        public ChangeTextViewEventArgs() { }
        public ChangeTextViewEventArgs(string filename) {
            _filename = filename;
        }
    }

    /// <summary>
    /// Describes a progress notification sent from the script to the scripting container.
    /// </summary>
    [Serializable]
    public class ScriptProgressEventArgs : EventArgs
    {
        private int _percentComplete;
        private int _subPercentComplete;
        private string _message;
        private string _subMessage;
        /// <summary>
        /// Nullable so there are three states: true shows, false hides, null keeps the current
        /// state.
        /// </summary>
        private bool? _progressVisible;
        private bool? _subProgressVisible;

        public int PercentComplete {
            get { return _percentComplete; }
            set { _percentComplete = value; }
        }

        public int SubPercentComplete {
            get { return _subPercentComplete; }
            set { _subPercentComplete = value; }
        }

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        public string SubMessage {
            get { return _subMessage; }
            set { _subMessage = value; }
        }

        /// <summary>
        /// Should the container make the progress control visible? If null, don't change visibility status.
        /// </summary>
        public bool? ProgressVisible {
            get { return _progressVisible; }
            set { _progressVisible = value; }
        }

        /// <summary>
        /// Should the container make the sub-progress control visible? If null, don't change visibility status.
        /// </summary>
        public bool? SubProgressVisible {
            get { return _subProgressVisible; }
            set { _subProgressVisible = value; }
        }


        public ScriptProgressEventArgs() { }
        /// <summary>
        /// No constructor sets SubPercentComplete; it stays 0 unless assigned through its setter.
        /// Visibility fields not passed stay null, meaning "leave unchanged".
        /// </summary>
        public ScriptProgressEventArgs(int percentComplete, string message, string subMessage) {
            PercentComplete = percentComplete;
            Message = message;
            SubMessage = subMessage;
        }
        public ScriptProgressEventArgs(int percentComplete, string message, string subMessage, bool? progressVisible) {
            PercentComplete = percentComplete;
            Message = message;
            SubMessage = subMessage;
            ProgressVisible = progressVisible;
        }
        public ScriptProgressEventArgs(int percentComplete, string message, string subMessage, bool? progressVisible, bool? subProgressVisible)
        {
            PercentComplete = percentComplete;
            Message = message;
            SubMessage = subMessage;
            ProgressVisible = progressVisible;
            SubProgressVisible = subProgressVisible;
        }
    }
    #endregion

    /// <summary>
    /// Wrapper class for the actual script to be executed. This allows a compilation of different scripts to reside on one 
    /// assembly as would normally be the case for a Visual Studio-created project.
    /// </summary>
    [Serializable]
    public abstract class ScriptWrapper
    {
        /// <summary>
        /// The class is [Serializable], so serializing a wrapper also serializes the objects these
        /// three fields reference. Each must be serializable or null.
        /// </summary>
        private IScriptExecutionContext _context;
        private IScriptProgressHandler _progHandler;
        private IScriptEventRecorder _eventRecorder;
        
        public IScriptExecutionContext Context {
            get { return _context; }
            set { _context = value; }
        }

        public IScriptProgressHandler ProgHandler {
            get { return _progHandler; }
            set { _progHandler = value; }
        }

        public IScriptEventRecorder EventRecorder {
            get { return _eventRecorder; }
            set { _eventRecorder = value; }
        }

        /// <summary>
        /// Any argument may be null. The output, progress and document helpers then do nothing or
        /// return null/false, while ParentWindow does not allow it.
        /// </summary>
        public ScriptWrapper(IScriptExecutionContext context, IScriptProgressHandler progHandler, IScriptEventRecorder eventRecorder) {
            _context = context;
            _progHandler = progHandler;
            _eventRecorder = eventRecorder;
        }

        #region Script execution utility methods
        /// <summary>
        /// Pauses the current script execution.
        /// </summary>
        /// <param name="milliseconds">Duration of the pause in milliseconds.</param>
        public virtual void Pause(int milliseconds) {
            // Blocks the calling thread. Zero gives up the rest of the time slice, -1 waits
            // forever, and other negative values throw ArgumentOutOfRangeException.
            System.Threading.Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Writes the given text to the debug output window. Useful for troubleshooting
        /// scripts.
        /// </summary>
        /// <param name="message">Text to write</param>
        public virtual void DebugWrite(string message) {
            // With no context the text is dropped without any error. The same applies to the three
            // output methods below.
            if (Context != null) {
                Context.DebugWrite(message);
            }
        }

        /// <summary>
        /// Writes the given text to the debug output window, followed by a standard line-ending character sequence.
        /// Useful for troubleshooting scripts.
        /// </summary>
        /// <param name="message">Text to write</param>
        public virtual void DebugWriteLine(string message) {
            if (Context != null) {
                Context.DebugWriteLine(message);
            }
        }

        /// <summary>
        /// Writes the given text to the output window.
        /// </summary>
        /// <param name="message">Text to write</param>
        public virtual void OutputWrite(string message) {
            if (Context != null) {
                Context.OutputWrite(message);
            }
        }

        /// <summary>
        /// Writes the given text to the output window, followed by a standard line-ending character sequence.
        /// </summary>
        /// <param name="message">Text to write</param>
        public virtual void OutputWriteLine(string message) {
            if (Context != null) {
                Context.OutputWriteLine(message);
            }
        }

        /// <summary>
        /// Formats and writes the given string followed by a line terminator.
        /// </summary>
        public virtual void OutputWriteLine(string format, params object[] values) {
            if (Context != null) {
                // string.Format runs only when a context exists, so a bad format string throws
                // only then. A call with a single string binds to the overload above, so braces in
                // plain text like "a{b}" are not parsed as placeholders.
                Context.OutputWriteLine(string.Format(format, values));
            }
        }

        /// <summary>
        /// Sets the overall progress indicator in the user interface (if available).
        /// </summary>
        /// <param name="value">Numeric value of overall coarse-grained operation (e.g. file loading)</param>
        public virtual void SetProgress(int value) {
            if (ProgHandler != null) {
                // Message and sub-message are null and both visibility flags stay null. Per the
                // property docs, null visibility leaves the controls as they are.
                ProgHandler.ScriptProgress(new ScriptProgressEventArgs(value, null, null));
            }
        }

        /// <summary>
        /// Set a user-visible message describing the current coarse-grained progress event in the script execution
        /// (i.e. the overall progress indicator's main message).
        /// </summary>
        /// <param name="message">Text message</param>
        public virtual void SetProgressMessage(string message) {
            if (ProgHandler != null) {
                // Int32.MinValue goes where a percentage would be, so only the message changes;
                // the visibility flags stay null. A handler cannot tell these calls from
                // SetProgress(Int32.MinValue), so scripts should keep real percentages above that
                // value.
                ProgHandler.ScriptProgress(new ScriptProgressEventArgs(Int32.MinValue, message, null));
            }
        }

        /// <summary>
        /// Set a user-visible message describing the current fine-grained progress event in the script execution
        /// (i.e. the overall progress indicator's sub-message).
        /// </summary>
        /// <param name="subMessage">Text message</param>
        public virtual void SetProgressSubMessage(string subMessage) {
            if (ProgHandler != null) {
                // Same Int32.MinValue placeholder as SetProgressMessage. Message is null here, so
                // only the sub-message is carried.
                ProgHandler.ScriptProgress(new ScriptProgressEventArgs(Int32.MinValue, null, subMessage));
            }
        }

        /// <summary>
        /// Sets the visibility of the progress control in the host user interface.
        /// </summary>
        /// <param name="visible">True to make the progress UI visible, false to make it invisible</param>
        public virtual void ProgressVisible(bool visible) {
            if (ProgHandler != null) {
                // Only ProgressVisible is given a value. SubProgressVisible stays null, so the
                // sub-progress control's visibility is left as it is.
                ProgHandler.ScriptProgress(new ScriptProgressEventArgs(Int32.MinValue, null, null, visible));
            }
        }
        #endregion

        #region User environment helper methods
        /// <summary>
        /// Opens an existing text (file-based plain text) document within the UI environment.
        /// </summary>
        /// <param name="filename">Filename of the document to open; this will be relative to the script output directory.</param>
        /// <returns>Returns an ITextContainer interface to the open text container; returns a null reference if the
        /// user cancels the open operation.
        /// </returns>
        public virtual ITextContainer OpenTextDocument(string filename) {
            // Null here means either that no context is set or, per the doc above, that the user
            // cancelled. Callers must handle null in both cases.
            return Context != null ? Context.OpenTextDocument(filename) : null;
        }
        /// <summary>
        /// Creates a new (or empty) text (file-based plain text) document within the UI environment.
        /// </summary>
        /// <param name="filename">Filename of the document to create; this will be relative to the script output directory.</param>
        /// <returns>Returns an ITextContainer interface to the open text container.</returns>
        public virtual ITextContainer CreateTextDocument(string filename) {
            // Returns null when no context is set, even though the doc mentions no null result.
            return Context != null ? Context.CreateTextDocument(filename) : null;
        }

        /// <summary>
        /// Opens an existing HTML document within the UI environment.
        /// </summary>
        /// <param name="filename">Filename of the document to open; this will be relative to the script output directory.</param>
        /// <returns>Returns an IHtmlContainer interface to the open HTML container; returns a null reference if the
        /// user cancels the open operation.
        /// </returns>
        public virtual IHtmlContainer OpenHtmlDocument(string filename) {
            return Context != null ? Context.OpenHtmlDocument(filename) : null;
        }

        /// <summary>
        /// Creates a new (or empty) HTML document within the UI environment.
        /// </summary>
        /// <param name="filename">Filename of the document to create; this will be relative to the script output directory.</param>
        /// <returns>Returns an IHtmlContainer interface to the open HTML container.</returns>
        public virtual IHtmlContainer CreateHtmlDocument(string filename) {
            return Context != null ? Context.CreateHtmlDocument(filename) : null;
        }

        /// <summary>
        /// Creates a new line-graph document.
        /// </summary>
        /// <param name="filename">Filename of the document to create; this will be relative to the script output directory.</param>
        /// <returns>Returns an ILineGraphContainer interface to the graph container.</returns>
        public virtual ILineGraphContainer CreateLineGraphDocument(string filename) {
            return Context != null ? Context.CreateLineGraphDocument(filename) : null;
        }

        /// <summary>
        /// Creates a new document with the attributes specified in the passed ScriptDocumentCreateArgs structure.
        /// </summary>
        /// <param name="args">ScriptDocumentCreateArgs structure describing the type of document to create and document information/features</param>
        /// <returns>Returns true if the document was created successfully, false if the user cancelled the creation request</returns>
        public virtual bool CreateDocument(ScriptDocumentCreateArgs args) {
            // False also comes back when no context is set, not only when the user cancels.
            return Context != null ? Context.CreateDocument(args) : false;
        }
        #endregion

        public IWin32Window ParentWindow {
            get {
                // Requires ProgHandler to be non-null, and also Context whenever
                // ProgHandler.Window is null. These are dereferenced without the null checks used
                // by the other members.
                return ProgHandler.Window == null ? Context.ParentWindow : ProgHandler.Window;
            }
        }

        /// <summary>
        /// Inside ScriptWrapper and derived scripts, the simple name MessageBox binds to this
        /// property rather than System.Windows.Forms.MessageBox. So MessageBox.Show(...) goes
        /// through the provider, and the Forms class needs its full name.
        /// </summary>
        public IMessageBoxProvider MessageBox {
            get { return MessageBoxProvider.Instance; }
        }
    }
}
