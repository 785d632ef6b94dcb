using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using AllaRia.Scripting.UI;

namespace AllaRia.Scripting.Templates
{
    /// <summary>
    /// A script template: its list entry (name, description, group, image) and the file holding
    /// its code. Only user templates are editable.
    /// </summary>
    [Serializable]
    public class CodeTemplate
    {
        private string _name;
        private string _description;
        private string _group;
        private string _codeFile;
        private int _imageIndex;
        private bool _isEditable;
        private CodeEditor.DotNetLanguage _codeLanguage = CodeEditor.DotNetLanguage.CSharp;

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlAttribute]
        public string Group
        {
            get { return _group ?? String.Empty; }
            set { _group = value; }
        }

        /// <summary>
        /// Path of the code file; a relative path in the XML file is taken from that file's folder.
        /// </summary>
        [XmlAttribute]
        public string CodeFile
        {
            get { return _codeFile; }
            set { _codeFile = value; }
        }

        /// <summary>
        /// Index into the dialog's template images.
        /// </summary>
        [XmlAttribute]
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        [XmlAttribute]
        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }

        [XmlAttribute]
        public CodeEditor.DotNetLanguage CodeLanguage
        {
            get { return _codeLanguage; }
            set { _codeLanguage = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A list of code templates, read from and saved to an XML file.
    /// </summary>
    [Serializable]
    [XmlRoot("CodeTemplates")]
    public class CodeTemplateList : List<CodeTemplate>
    {
        /// <summary>
        /// The templates installed with the program, in its "Templates" folder.
        /// </summary>
        public static string DefaultFileName
        {
            get { return Path.Combine(Path.Combine(AllaRia.Core.Utils.GetAppRootFolder(), "Templates"), "ScriptTemplates.xml"); }
        }

        public static CodeTemplateList LoadFromXML(string filename)
        {
            CodeTemplateList list;
            using (XmlTextReader reader = new XmlTextReader(filename))
            {
                reader.XmlResolver = null;
                list = (CodeTemplateList)new XmlSerializer(typeof(CodeTemplateList)).Deserialize(reader);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
            foreach (CodeTemplate template in list)
            {
                if (!String.IsNullOrEmpty(template.CodeFile) && !Path.IsPathRooted(template.CodeFile))
                    template.CodeFile = Path.Combine(folder, template.CodeFile);
            }
            return list;
        }

        public void SaveToXML(string filename)
        {
            using (XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                new XmlSerializer(typeof(CodeTemplateList)).Serialize(writer, this);
            }
        }

        /// <summary>
        /// The group names, each once whatever its case, sorted.
        /// </summary>
        public List<string> GetUniqueGroupNames()
        {
            List<string> names = new List<string>();
            foreach (CodeTemplate template in this)
            {
                if (!names.Exists(delegate(string n) { return String.Compare(n, template.Group, StringComparison.OrdinalIgnoreCase) == 0; }))
                    names.Add(template.Group);
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }
}
