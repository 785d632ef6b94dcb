/*
 * Holds the registered document type definitions and opens files by routing each extension to its
 * definition. OnOpen builds one OpenFileDialog lazily, using the filter string and extension
 * lookup that CalculateFilters produces together, then hands the chosen file to OpenFile.
 * OpenFile, IsRegisteredExtension and GetFromExtension all go through DefLookup, keyed by
 * upper-cased extension. The lookup is built once on first use, so definitions added later are
 * missing until CalculateFilters runs again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace AllaRia.Core
{
    public class DocTypeDefinitionList : List<DocTypeDefintion>
    {
        #region Member Variables
        OpenFileDialog _opendlg = null;
        private string _baseDirectory;
        public string BaseDirectory
        {
            get { return _baseDirectory; }
            set
            {
                _baseDirectory = value;
                // A dialog that already exists takes the new directory at once; otherwise OnOpen
                // reads it when it creates the dialog.
                if (!string.IsNullOrEmpty(_baseDirectory) && _opendlg != null)
                {
                    _opendlg.InitialDirectory = _baseDirectory;
                }
            }
        }

        private int _defaultFilterIndex = -1;
        private Dictionary<string, DocTypeDefintion> _lookup;
        #endregion

        public virtual string OnOpen(string filename, bool suppressDialog)
        {
            if (_opendlg == null)
            {
                _opendlg = new OpenFileDialog();
                _opendlg.Multiselect = false;
                _opendlg.Filter = CalculateFilters();
                if (_defaultFilterIndex >= 0)
                {
                    // FilterIndex counts from 1, while _defaultFilterIndex counts from 0.
                    _opendlg.FilterIndex = _defaultFilterIndex + 1;
                }

                _opendlg.InitialDirectory = !string.IsNullOrEmpty(this.BaseDirectory) ? this.BaseDirectory :
                    Utils.GetAppRootFolder();
            }

            if (filename != null) _opendlg.FileName = filename;

            // The dialog is skipped only when a file name is given and suppressDialog is true;
            // cancelling the dialog returns null.
            if ((filename == null || !suppressDialog))
            {
                if (_opendlg.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
            }

            // A failed load returns null; success returns the opened path.
            if (!OpenFile(_opendlg.FileName))
            {
                return null;
            }

            return _opendlg.FileName;
        }

        public virtual bool OpenFile(string filename)
        {
            // Path.GetExtension keeps the leading dot, so "report.txt" gives ".TXT"; definitions
            // must register extensions with the dot to be found.
            string ext = Path.GetExtension(filename).ToUpper();
            if (DefLookup.ContainsKey(ext))
            {
                DocTypeDefintion def = DefLookup[ext];
                if (def.IsAvailable)
                {
                    // A definition whose OnLoadFile returns null counts as a failed open.
                    return def.OnLoadFile(filename) != null;
                }
                else
                {
                    MessageBoxProvider.Instance.Show(
                        string.Format("Access to document type '{0}' is not available in your version of the application. Please upgrade in order to access this file type.", ext),
                        "File Type Unavailable"
                    );
                }
            }
            return false;
        }

        public virtual bool IsRegisteredExtension(string extension)
        {
            if (extension == null || extension.Trim().Length == 0) return false;
            return DefLookup.ContainsKey(extension.ToUpper());
        }

        /// <summary>
        /// Gets the specified DTD for the extension
        /// </summary>
        public virtual DocTypeDefintion GetFromExtension(string extension)
        {
            string s = extension.ToUpper();
            if (!DefLookup.ContainsKey(s)) return null;

            return DefLookup[s];
        }

        #region INTERNAL
        protected Dictionary<string, DocTypeDefintion> DefLookup
        {
            get
            {
                if (_lookup == null)
                {
                    CalculateFilters();
                }
                return _lookup;
            }
        }

        protected virtual string CalculateFilters()
        {
            _lookup = new Dictionary<string, DocTypeDefintion>();
            int n = 0;
            StringBuilder sb = new StringBuilder(); 
            StringBuilder sb2 = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                foreach (DocTypeDefintion.FileExtensionDef def in this[i].Extensions.Values)
                {
                    if (sb.Length > 0) sb.Append("|");
                    sb.Append(def.Filter);

                    if (sb2.Length > 0) sb2.Append(";");
                    sb2.Append("*" + def.Extension);
                    
                    // A later definition claiming the same extension overwrites the earlier one in
                    // the lookup.
                    _lookup[def.Extension.ToUpper()] = this[i];

                    // Only the first default extension across all definitions sets the filter the
                    // dialog preselects.
                    if (def.IsDefault && _defaultFilterIndex < 0)
                    {
                        _defaultFilterIndex = n;
                    }
                    
                    n++;
                }
            }

            if (sb.Length > 0) sb.Append("|");
            // Two final entries follow: all files, then a single pattern list of every registered
            // extension, e.g. "App Files (*.txt;*.csv)|*.txt;*.csv".
            sb.Append("All Files (*.*)|*.*");
            sb.Append(string.Format("|App Files ({0})|{0}", sb2.ToString()));

            if (_defaultFilterIndex < 0)
            {
                // With no default, the index points past All Files to App Files. For example,
                // three single-pair extension filters give index 4, which is FilterIndex 5, the
                // fifth filter.
                _defaultFilterIndex = _lookup.Keys.Count + 1;
            }

            return sb.ToString();
        }
        #endregion
    }
}
