/*
 * Declares callbacks for reading properties sources, and the kinds of line a reader can classify.
 */
using System.Collections.Generic;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// A reader gets the line kind, a queue of keys, the key and its value.
  /// </summary>
  public delegate bool PropertyReadDelegate(PropertiesSource propSource, PropertyType propertyType, Queue<string> keyQueue, string key, string val);
  public delegate bool PropertyContainsKeyDelegate(string key);
  public delegate string PropertyGetValueDelegate(string key);

  /// <summary>
  /// Valid properties source infile types
  /// </summary>
  public enum PropertyType
  {
    Property,
    Comment,
    Import,
    If,
    IgnoredLine,
    EmptyLine
  }
}
