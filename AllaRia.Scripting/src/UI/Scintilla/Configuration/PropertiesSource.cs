using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// A SciTE-style properties file: "key=value" lines, '#' comments, "import name" of another
  /// source, and "if key" blocks whose indented lines count only when the key is set and not "0".
  /// A line ending in '\' continues on the next.
  /// </summary>
  public abstract class PropertiesSource
  {
    public abstract string Name { get; }

    /// <summary>
    /// Null when the source does not exist.
    /// </summary>
    protected abstract TextReader OpenReader();

    /// <summary>
    /// The source an "import name" line names.
    /// </summary>
    public abstract PropertiesSource GetImport(string name);

    /// <summary>
    /// Hands every line to the handler until it returns false. Returns false when the source is
    /// missing.
    /// </summary>
    public virtual bool Read(PropertyReadDelegate handler, PropertyContainsKeyDelegate containsKey, PropertyGetValueDelegate getValue)
    {
      using (TextReader reader = OpenReader())
      {
        if (reader == null)
          return false;

        bool inIf = false;
        bool ifTrue = false;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
          while (line.EndsWith("\\"))
          {
            string next = reader.ReadLine();
            line = line.Substring(0, line.Length - 1) + (next == null ? String.Empty : next.TrimStart());
            if (next == null)
              break;
          }

          bool indented = line.Length > 0 && Char.IsWhiteSpace(line[0]);
          if (!indented)
            inIf = false;
          string text = line.Trim();

          PropertyType type;
          string key = null;
          string val = null;
          if (inIf && !ifTrue && text.Length > 0)
          {
            type = PropertyType.IgnoredLine;
          }
          else if (text.Length == 0)
          {
            type = PropertyType.EmptyLine;
          }
          else if (text.StartsWith("#"))
          {
            type = PropertyType.Comment;
          }
          else if (text.StartsWith("import "))
          {
            type = PropertyType.Import;
            key = text.Substring(7).Trim();
          }
          else if (text.StartsWith("if "))
          {
            type = PropertyType.If;
            key = text.Substring(3).Trim();
            string condition = containsKey(key) ? getValue(key) : null;
            inIf = true;
            ifTrue = !String.IsNullOrEmpty(condition) && condition != "0";
          }
          else if (text.IndexOf('=') > 0)
          {
            type = PropertyType.Property;
            key = text.Substring(0, text.IndexOf('=')).Trim();
            val = text.Substring(text.IndexOf('=') + 1).Trim();
          }
          else
          {
            type = PropertyType.IgnoredLine;
          }

          Queue<string> keyQueue = new Queue<string>(key == null ? new string[0] : key.Split('.'));
          if (!handler(this, type, keyQueue, key, val))
            break;
        }
      }
      return true;
    }
  }

  /// <summary>
  /// Properties held as manifest resources named "{resourceBase}.{name}.properties".
  /// </summary>
  public class EmbeddedPropertiesSource : PropertiesSource
  {
    private Assembly _assembly;
    private string _resourceBase;
    private string _name;

    /// <param name="assembly">Null for this assembly.</param>
    public EmbeddedPropertiesSource(Assembly assembly, string resourceBase, string name)
    {
      _assembly = assembly ?? typeof(EmbeddedPropertiesSource).Assembly;
      _resourceBase = resourceBase;
      _name = name;
    }

    public override string Name
    {
      get { return _name; }
    }

    protected override TextReader OpenReader()
    {
      Stream stream = _assembly.GetManifestResourceStream(_resourceBase + "." + _name + ".properties");
      return (stream == null) ? null : new StreamReader(stream);
    }

    public override PropertiesSource GetImport(string name)
    {
      return new EmbeddedPropertiesSource(_assembly, _resourceBase, name);
    }
  }
}
