/*
 * Sends log messages and exceptions to one replaceable handler held by a lazily created shared
 * instance. Every Write and WriteError overload ends in Write(msg, details), which calls
 * TargetHandler if one is set. Exceptions become one line per message, with compiler errors and
 * inner exceptions indented beneath. WriteToTextbox is a static helper whose signature fits
 * LogHandler.
 */
using System;
using System.Windows.Forms;


namespace AllaRia.Core.AppServices
{
    public class LogService
    {
        static private LogService _instance;
        static public LogService Instance
        {
            get
            {
                if (_instance == null) _instance = new LogService();
                return _instance;
            }
            // Setting null makes the next get create a fresh instance with no handler.
            set
            {
                _instance = value;
            }
        }

        private LogHandler _targetHandler;
        public LogHandler TargetHandler
        {
            get
            {
                return _targetHandler;
            }
            set
            {
                _targetHandler = value;
            }
        }

        public delegate void LogHandler(string msg, object details);
        public delegate void LogExceptionHandler(object sender, Exception e);

        public void Write(Exception ex)
        {
            WriteError(ex.Message);

            // Exact type match, so subclasses of DynamicCompilationException do not get their
            // compiler errors listed.
            if (ex.GetType() == typeof(DynamicCompilationException))
            {
                DynamicCompilationException e = (DynamicCompilationException)ex;

                if (e.Errors != null)
                {
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        DynamicCompilationException.DynamicCompilerError error = e.Errors[i];
                        Write(string.Format("\tCompiler Error {0} - {1} at line {2} column {3}", error.ErrorNumber, error.ErrorText, error.Line, error.Column));
                    }
                }
            }

            // Each nested level adds a tab: the first inner message gets one, its own inner
            // message two, and so on.
            Exception iex = ex.InnerException;
            string sTab = "\t";
            while (iex != null)
            {
                WriteError(sTab + iex.Message);
                iex = iex.InnerException;
                sTab += "\t";
            }
        }
        public void WriteError(string msg)
        {
            WriteError(msg, null);
        }
        public void WriteError(string msg, string details)
        {
            // Errors take the same path as ordinary messages, so the handler cannot tell them
            // apart.
            Write(msg, details);
        }

        public void Write(string msg)
        {
            Write(msg, null);
        }
        public void Write(string msg, string details)
        {
            // With no handler set, the message is dropped.
            if (TargetHandler != null)
            {
                TargetHandler(msg, details);
            }
        }

        public void WriteFormatted(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        static public void WriteToTextbox(TextBox logbox, string msg, object details)
        {
            if(logbox == null) return;

            // The details argument is not used, and hh with tt gives a 12-hour clock time.
            string sLog = string.Format("{0:hh:mm:ss tt} {1}\r\n", DateTime.Now, msg);

            logbox.Text += sLog;
            // Placing the caret at the end lets ScrollToCaret bring the newest line into view.
            logbox.SelectionStart = logbox.Text.Length - 1;
            logbox.ScrollToCaret();
        }

    }
}
