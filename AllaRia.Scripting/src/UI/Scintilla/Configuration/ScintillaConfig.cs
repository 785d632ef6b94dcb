using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Editor settings taken from AppProperties. A colour or value that is not set is Color.Empty
  /// or null.
  /// </summary>
  public class ScintillaConfig : IScintillaConfig
  {
    private int? _selectionAlpha;
    private Color _selectionBackColor;
    private int? _tabSize;
    private Color _foldMarginColor;
    private bool? _fold;
    private string _fileOpenFilter;
    private List<MenuItemConfig> _languageMenuItems = new List<MenuItemConfig>();

    /// <summary>
    /// props must not be null. A key that is missing or cannot be parsed leaves its setting unset.
    /// </summary>
    public ScintillaConfig(AppProperties props)
    {
      _selectionAlpha = GetInt(props, "selection.alpha");
      _selectionBackColor = GetColor(props, "selection.back");
      _tabSize = GetInt(props, "tabsize");
      _foldMarginColor = GetColor(props, "fold.margin.colour");
      int? fold = GetInt(props, "fold");
      // Any nonzero integer means true. A missing or non-numeric value leaves Fold null.
      _fold = fold.HasValue ? (bool?)(fold.Value != 0) : null;
      // The default filter ends with '|', as FileOpenFilter promises.
      _fileOpenFilter = props.GetValue("open.filter") ?? "All Files (*.*)|*.*|";

      // "Text|value|shortcut|" for each language
      string menu = props.GetValue("menu.language");
      if (!String.IsNullOrEmpty(menu))
      {
        string[] parts = menu.Split('|');
        // Entries come in groups of three and need at least text and value.
        // "C#|cs|Ctrl+D1|VB|vb||" splits into 7 parts and gives C# with a shortcut and VB without
        // one; the loop then stops at i = 6.
        for (int i = 0; i + 1 < parts.Length; i += 3)
        {
          // A group with empty text is skipped but still takes up its three parts.
          if (parts[i].Length == 0)
            continue;
          MenuItemConfig item = new MenuItemConfig();
          item.Text = parts[i];
          item.Value = parts[i + 1];
          if (i + 2 < parts.Length && parts[i + 2].Length > 0)
          {
            try
            {
              // The shortcut is in KeysConverter's invariant form. Text it cannot parse leaves
              // ShortcutKeys as Keys.None.
              item.ShortcutKeys = (Keys)new KeysConverter().ConvertFromInvariantString(parts[i + 2]);
            }
            catch (Exception)
            {
            }
          }
          _languageMenuItems.Add(item);
        }
      }
    }

    private static int? GetInt(AppProperties props, string key)
    {
      int val;
      // TryParse fails on null, so a missing key gives null.
      return Int32.TryParse(props.GetValue(key), out val) ? (int?)val : null;
    }

    private static Color GetColor(AppProperties props, string key)
    {
      string val = props.GetValue(key);
      int rgb;
      // Expects "#RRGGBB": "#FF8000" gives 255,128,0 with full alpha. Any digits above the low six
      // are masked away.
      if (val != null && val.StartsWith("#") &&
          Int32.TryParse(val.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out rgb))
      {
        return Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
      }
      return Color.Empty;
    }

    public int? SelectionAlpha
    {
      get { return _selectionAlpha; }
    }

    public Color SelectionBackColor
    {
      get { return _selectionBackColor; }
    }

    public int? TabSize
    {
      get { return _tabSize; }
    }

    public Color FoldMarginColor
    {
      get { return _foldMarginColor; }
    }

    public bool? Fold
    {
      get { return _fold; }
    }

    /// <summary>
    /// A file dialog filter that ends with '|'.
    /// </summary>
    public string FileOpenFilter
    {
      get { return _fileOpenFilter; }
    }

    /// <summary>
    /// MenuItemConfig entries, one per language.
    /// </summary>
    public IEnumerable LanguageMenuItems
    {
      get { return _languageMenuItems; }
    }
  }

  /// <summary>
  /// A language menu entry; Value is the language id.
  /// </summary>
  public class MenuItemConfig : IMenuItemConfig
  {
    private string _text;
    private string _value;
    private Keys _shortcutKeys;

    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }

    public string Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public Keys ShortcutKeys
    {
      get { return _shortcutKeys; }
      set { _shortcutKeys = value; }
    }

    public override string ToString()
    {
      return Text;
    }
  }
}
