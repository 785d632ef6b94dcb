using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// The properties read from one or more sources; later values replace earlier ones, and
  /// "$(key)" in a value is replaced by that key's value when read.
  /// </summary>
  public class AppProperties
  {
    private Dictionary<string, string> _properties = new Dictionary<string, string>();

    public void Load(PropertiesSource source)
    {
      source.Read(OnPropertyRead, ContainsKey, GetValue);
    }

    private bool OnPropertyRead(PropertiesSource source, PropertyType propertyType, Queue<string> keyQueue, string key, string val)
    {
      if (propertyType == PropertyType.Property)
      {
        _properties[key] = val;
      }
      else if (propertyType == PropertyType.Import)
      {
        PropertiesSource import = source.GetImport(key);
        if (import != null)
          Load(import);
      }
      return true;
    }

    public bool ContainsKey(string key)
    {
      return _properties.ContainsKey(key);
    }

    /// <summary>
    /// Null when the key is not set.
    /// </summary>
    public string GetValue(string key)
    {
      return Expand(key, 0);
    }

    private string Expand(string key, int depth)
    {
      string val;
      if (!_properties.TryGetValue(key, out val))
        return null;
      if (depth > 10)
        return val;
      return Regex.Replace(val, @"\$\(([^)]+)\)", delegate(Match m) { return Expand(m.Groups[1].Value, depth + 1) ?? String.Empty; });
    }

    /// <summary>
    /// The language id set by "ext.{extension}" ("cs" for "cs" or ".CS"); null when none is.
    /// </summary>
    public string GetLanguageFromExtension(string extension)
    {
      if (String.IsNullOrEmpty(extension))
        return null;
      return GetValue("ext." + extension.TrimStart('.').ToLower());
    }
  }
}
