/*
 * Abstract description of a document type: the file extensions it claims with their dialog
 * filters, a group, availability and visibility flags, and virtual hooks that create, load, save
 * or print a document and return an editor Control. DocTypeDefinitionList reads Extensions to
 * build its filters and lookup, and calls OnLoadFile to open files. Subclasses must implement
 * OnCreateNew(string). They must also override OnLoadFile, because the base returns null, which
 * the list treats as a failed open.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AllaRia.Core
{
    public abstract class DocTypeDefintion : BaseNamedObject
    {
        #region ENUMERATIONS
        public class FileExtensionDef
        {
            private string _extension;
            public string Extension
            {
                get { return _extension; }
                set { _extension = value; }
            }

            private string _filter;
            public string Filter
            {
                get { return _filter; }
                set { _filter = value; }
            }

            /// <summary>
            /// Every constructor sets IsDefault explicitly, so this initializer never shows; the
            /// two-argument constructor makes it false.
            /// </summary>
            private bool _isDefault = true;
            public bool IsDefault
            {
                get { return _isDefault; }
                set { _isDefault = value; }
            }

            private bool _canBeDropped = true;
            public bool CanBeDropped
            {
                get { return _canBeDropped; }
                set { _canBeDropped = value; }
            }

            public FileExtensionDef(string extension, string filter)
                : this(extension, filter, false)
            { }

            public FileExtensionDef(string extension, string filter, bool isDefault)
                : this(extension, filter, isDefault, true)
            {
            }

            public FileExtensionDef(string extension, string filter, bool isDefault, bool canBeDropped)
            {
                this.Extension = extension;
                this.Filter = filter;
                this.IsDefault = isDefault;
                this.CanBeDropped = canBeDropped;
            }
        }

        public class FileExtensions : Dictionary<string, FileExtensionDef>
        {
            public void Add(FileExtensionDef def)
            {
                // Keyed by the extension exactly as given, so a second entry with the same
                // extension makes Dictionary.Add throw ArgumentException, while extensions
                // differing only in case become separate keys.
                base.Add(def.Extension, def);
            }
        }
        #endregion

        #region Properties
        private FileExtensions _extensions;

        public FileExtensions Extensions
        {
            get
            {
                if (_extensions == null)
                {
                    _extensions = new FileExtensions();
                }
                return _extensions;
            }
            // Assigning null is allowed; the next read creates an empty collection.
            set { _extensions = value; }
        }

        private string _group;
        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }
        #endregion

        /// <summary>
        /// Creates a new blank file and returns the editor for it.
        /// </summary>
        public virtual Control OnCreateNew()
        {
            // Passes a null file name to the abstract overload to get a blank document.
            return OnCreateNew((string)null);
        }

        /// <summary>
        /// Creates a new file and returns the editor for it.
        /// </summary>
        public abstract Control OnCreateNew(string filename);

        /// <summary>
        /// Loads the file and returns the editor for it
        /// </summary>
        public virtual Control OnLoadFile(string filename)
        {
            return null;
        }

        /// <summary>
        /// Saves the file
        /// </summary>
        /// <param name="editor">Must be an instance of the editor returned by OnLoadFile</param>
        public virtual void OnSaveFile(object editor)
        {
            
        }

        /// <summary>
        /// Like OnSaveFile, does nothing unless overridden.
        /// </summary>
        public virtual void OnPrintFile(object editor)
        { }

        /// <summary>
        /// Returning false makes DocTypeDefinitionList.OpenFile show an upgrade message instead of
        /// loading.
        /// </summary>
        public virtual bool IsAvailable { get { return true; } }

        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        private bool _isVisible = true;

        protected DocTypeDefintion()
        {

        }
    }
}
