/*
 * SQL code editor whose auto-complete words come from the schema of the assigned database
 * connection, loaded by a background DatabaseSchemaWorker. Changing DBConnection asks for a
 * reload; while a load is running, the request is only marked as pending and is run again when
 * that load completes successfully, so just one worker runs at a time.
 */
using System.Drawing;
using System.Windows.Forms;
using AllaRia.Core.Data;
using AllaRia.Core;
using AllaRia.Scripting.UI.Scintilla;
using System.ComponentModel;

namespace AllaRia.Scripting.UI
{
    /// <summary>
    /// Provides a specialized code editor for editing SQL code.
    /// </summary>
    public class SQLCodeEditor : CodeEditor
    {
        DBConnectionDef _activeDBConnection;
        DatabaseSchemaWorker _currentWorker;

        /// <summary>
        /// Initializes a new instance of the SQLCodeEditor class.
        /// </summary>
        public SQLCodeEditor() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SQLCodeEditor class.
        /// </summary>
        /// <param name="placeHolder"></param>
        public SQLCodeEditor(Control placeHolder)
        {
            Init(placeHolder);
        }

        protected virtual void Init(Control placeHolder)
        {
            // Only parentheses count as braces for SQL, and the images registered below under 1, 2
            // and 3 are the table, view and field icons for auto-complete entries.
            this.Braces = new char[] { '(', ')' };
            this.FileName = "query";
            if (placeHolder != null)
            {
                Location = placeHolder.Location;
                Size = placeHolder.Size;
                Anchor = placeHolder.Anchor;
                Dock = placeHolder.Dock;
            }
            this.TabIndex = 0;
            IsAutoCIgnoreCase = true;
            RegisterImage(1, ScintillaControl.Pixmaps[StandardPixmap.Table]);
            RegisterImage(2, ScintillaControl.Pixmaps[StandardPixmap.View]);
            RegisterImage(3, ScintillaControl.Pixmaps[StandardPixmap.Field]);
        }

        /// <summary>
        /// Gets/sets the currently active database connection
        /// </summary>
        public DBConnectionDef DBConnection
        {
            get { return _activeDBConnection; }
            set 
            {
                // Reload only when a different connection object is assigned; assigning the same
                // one again does nothing.
                bool changed = _activeDBConnection != value;
                _activeDBConnection = value;
                if (changed)
                    AutoCompleteExecuteUpdate();
            }
        }

        /// <summary>
        /// Updates the auto-complete word source
        /// </summary>
        public override void AutoCompleteExecuteUpdate()
        {
            // If a worker is still loading, this request is marked pending instead of starting a
            // second worker, and the old word list is dropped at once in either case.
            AutoCompleteUpdateRequestPending = _currentWorker != null;
            AutoCompleteWordSource = null;

            if (DBConnection == null)
                return;

            // For example, connection A starts a worker; switching to B before it finishes sets
            // pending, A's completion then reruns this method, and a worker for B starts.
            if (_currentWorker == null)
            {
                _currentWorker = new DatabaseSchemaWorker();
                _currentWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_currentWorker_RunWorkerCompleted);
                _currentWorker.RunWorkerAsync(new DatabaseSchemaWorkerParams(DBConnection, true));
            }
        }

        void _currentWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DatabaseSchemaWorkerResult result = (DatabaseSchemaWorkerResult)e.Result;

            // A failed load leaves the word source empty and starts no rerun, even when a request
            // is pending.
            if (result.Success)
            {
                AutoCompleteWordSource = result.WordSource;
                if (AutoCompleteUpdateRequestPending)
                {
                    AutoCompleteUpdateRequestPending = false;
                    _currentWorker = null;
                    AutoCompleteExecuteUpdate();
                }
            }

            // After a rerun, the field holds the new worker rather than the sender, so only a
            // worker that is still current is cleared here.
            if (ReferenceEquals(_currentWorker, sender))
                _currentWorker = null;
        }
    }
}
