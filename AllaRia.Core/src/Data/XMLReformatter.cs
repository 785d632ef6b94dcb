/*
 * Re-indents an XML string. Reformat parses InputXML, copies each node through an indenting
 * XmlWriter into an in-memory stream, and decodes that stream back into a string. The properties
 * only configure that one pass and are read when Reformat runs, so they must be set first. Null or
 * empty input returns null instead of throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace AllaRia.Core.Data
{
    /// <summary>
    /// Helper class used to format XML output. Used so that when it's
    /// saved to file it looks nicer when the consuming application reads it.
    /// </summary>
    public class XMLReformatter
    {
        private string _inputXML = null;
        public string InputXML
        {
            get { return _inputXML; }
            set { _inputXML = value; }
        }


        /// <summary>
        /// Number of IndentChar copies written per nesting level.
        /// </summary>
        private int _indent = 4;
        public int IndentLevel
        {
            get { return _indent; }
            set { _indent = value; }
        }


        private char _spacesChar = ' ';
        public char IndentChar
        {
            get { return _spacesChar; }
            set { _spacesChar = value; }
        }


        /// <summary>
        /// When true, each attribute is written on its own line.
        /// </summary>
        private bool _formatAttribs = true;
        public bool FormatAttributes
        {
            get { return _formatAttribs; }
            set { _formatAttribs = value; }
        }

        private Encoding _enc = Encoding.UTF8;
        public Encoding Encoding
        {
            get { return _enc; }
            set { _enc = value; }
        }


        public XMLReformatter()
            : this(null)
        {
        }
        public XMLReformatter(string inputXML)
        {
            InputXML = inputXML;
        }

        public string Reformat()
        {
            string outputxml = null;

            if (string.IsNullOrEmpty(InputXML))
                return null;
            
            XmlTextReader reader = null;
            XmlWriter writer = null;
            StreamWriter sw = null;
            MemoryStream ms = null;

            try
            {
                StringReader sr = new StringReader(InputXML);

                reader = new XmlTextReader(sr);
                // With a null resolver the reader does not fetch external DTDs or entities that
                // the document references.
                reader.XmlResolver = null;
                ms = new MemoryStream();
                sw = new StreamWriter(ms, Encoding);

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;                

                // With character checking off, the writer does not reject characters that are
                // invalid in XML.
                settings.CheckCharacters = false;

                settings.NewLineOnAttributes = FormatAttributes;
                string ident = "";
                // PadLeft on an empty string builds the indent unit: IndentLevel 4 with IndentChar
                // ' ' gives four spaces.
                settings.IndentChars = ident.PadLeft(IndentLevel, IndentChar);
                writer = XmlTextWriter.Create(sw, settings);

                // Write the XML into a formatting XmlTextWriter
                writer.WriteStartDocument();

                // Dropping the input's whitespace nodes leaves all line breaks and indentation to
                // the writer, so the old formatting does not mix with the new.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // Move to the first node - identify and skip any xml declarations.
                reader.Read();
                // WriteNode copies the current node and its subtree, then leaves the reader on the
                // following node, so the loop advances without an explicit Read.
                while (!reader.EOF)
                {
                    // An input declaration is skipped because WriteStartDocument has already
                    // written one.
                    if (reader.NodeType == System.Xml.XmlNodeType.XmlDeclaration)
                        reader.Read();

                    writer.WriteNode(reader, true);
                }

                writer.Flush();

            }
            catch (System.Exception)
            {                
                throw;
            }
            finally
            {
                // Have to read data back from memory stream after writer is closed.
                if (ms != null)
                {
                    // Writing left the stream position at the end, so it is rewound. The reader
                    // decodes with the same Encoding the StreamWriter used.
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    using (StreamReader sr = new StreamReader(ms, Encoding))
                    {
                        outputxml = sr.ReadToEnd();
                    }
                    ms.Close();
                }
            }

            return outputxml;
        }
    }
}
