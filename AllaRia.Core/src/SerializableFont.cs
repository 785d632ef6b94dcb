using System;
using System.Drawing;
using System.ComponentModel;

namespace AllaRia.Core;

/// <summary>
/// A serializable font class that allows fonts to be serialized and deserialized
/// from XML, binary, or other serialization formats.
/// </summary>
[Serializable]
[Description("Font Settings")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class SerializableFont : IDisposable
{
  /// <summary>
  /// Default name is null; Size starts at 10 and Unit at Point until set or copied from a font.
  /// </summary>
  private string _name;
  private FontStyle _style;
  private float _size = 10.0f;
  private GraphicsUnit _unit = GraphicsUnit.Point;

  [System.Xml.Serialization.XmlIgnore]
  private Font _font;
  private bool _disposed;

  /// <summary>
  /// Gets or sets the face name of the font
  /// </summary>
  [Category("Font"), Description("The face name of the font")]
  public string Name
  {
    get { return _name; } 
    set
    {
      // A changed value drops the cached font so the next Instance read builds one from the new
      // settings. Assigning an equal value keeps the cached font.
      var reset = _name != value;

      _name = value;
      if (reset)
      {
        _font = null;
      }
    }
  }

  /// <summary>
  /// Gets or sets the style of the font
  /// </summary>
  [Category("Font"), Description("The style of the font such as bold, italic, etc.")]
  public FontStyle Style
  {
    get { return _style; } 
    set
    {
      var reset = _style != value;

      _style = value;
      if (reset)
      {
        _font = null;
      }
    }
  }

  /// <summary>
  /// Gets or sets the em size of the font
  /// </summary>
  [Category("Font"), Description("The em size of the font")]
  public float Size
  {
    get { return _size; } 
    set
    {
      var reset = _size != value;

      _size = value;
      if (reset)
      {
        _font = null;
      }
    }
  }

  /// <summary>
  /// Gets or sets the graphics unit used to render the font
  /// </summary>
  [Category("Font"), Description("Graphics unit used to render the font")]
  public GraphicsUnit Unit
  {
    get { return _unit; } 
    set
    {
      var reset = _unit != value;

      _unit = value;
      if (reset)
      {
        _font = null;
      }
    }
  }

  /// <summary>
  /// Gets an instance of the Font class, based on the Font object that was
  /// assigned to this class instance.
  /// </summary>
  [Browsable(false)]
  [System.Xml.Serialization.XmlIgnore]
  [Category("Font")]
  public Font Instance
  {
    get  
    {
      // Built on first read and reused until a property changes or the object is disposed.
      if (_font == null)
        _font = CreateFont();

      return _font;
    }
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  public SerializableFont()
  {
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  /// <param name="font">Font object</param>
  public SerializableFont(Font font)
  {
    CopyFrom(font);
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  /// <param name="font">Font object</param>
  /// <param name="style">Font style</param>
  public SerializableFont(Font font, FontStyle style)
  {
    // Style is applied after CopyFrom so the given style overrides the one copied from the font.
    CopyFrom(font);
    Style = style;
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  /// <param name="faceName">Font face name</param>
  public SerializableFont(string faceName)
  { 
    Name = faceName;
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  /// <param name="faceName">Font face name</param>
  /// <param name="size">Em size</param>
  public SerializableFont(string faceName, float size)
  { 
    Name = faceName; 
    Size = size;
  }

  /// <summary>
  /// Initializes a new instance of the SerializableFont class
  /// </summary>
  /// <param name="faceName">Font face name</param>
  /// <param name="size">Em size</param>
  /// <param name="style">Font style</param>
  public SerializableFont(string faceName, float size, FontStyle style)
  {
    Name = faceName;
    Size = size;
    Style = style;
  }

  /// <summary>
  /// Called before the garbage collector destroys an instance of this class
  /// </summary>
  ~SerializableFont()
  {
    // Finalizer path passes false, so _font is left alone; only an explicit Dispose releases it.
    Dispose(false);
  }

  /// <summary>
  /// Dispose the font object instance and releases any resources associated with it
  /// </summary>
  public void Dispose()
  {
    Dispose(true);
    // Suppress the call to our destructor since we already destroyed ourselves
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Disposes of the objects and frees any resources allocated by them.
  /// </summary>
  /// <param name="disposeManagedResources">True to dispose managed objects.</param>
  protected virtual void Dispose(bool disposeManagedResources)
  {
    // Repeated calls do nothing once _disposed is set.
    if (!this._disposed)
    {
      if(disposeManagedResources)
      {
        // Dispose of the corresponding managedFont here...
        if (_font != null)
        {
          _font.Dispose();
          _font = null;
        }
      }
      _disposed = true;        
    }
  }

  /// <summary>
  /// Implicit cast operator. Enables implicit casting from a serializable font object
  /// to a standard Font object.
  /// </summary>
  /// <param name="serfont">Serializable Font object</param>
  /// <returns>Font object</returns>
  public static implicit operator Font(SerializableFont serfont)
  {
    // Returns the cached font rather than a copy, so disposing this object also disposes fonts
    // obtained through this cast.
    return serfont.Instance;
  }

  /// <summary>
  /// Implicit cast operator. Enables implicit casting from a Font object to a
  /// serializable font object instance.
  /// </summary>
  /// <param name="font">Font object</param>
  /// <returns>SerializableFont object</returns>
  public static implicit operator SerializableFont(Font font)
  {
    // Only the settings are copied; the new object creates its own Font when Instance is first
    // read.
    return new SerializableFont(font);
  }

  /// <summary>
  /// Copies the properties of the specified font object to the object instance.
  /// </summary>
  /// <param name="font">Font object to copy from</param>
  public void CopyFrom(Font font)
  {
    Name = font.Name;
    Style = font.Style;
    // Size is measured in the font's Unit, so both must be copied together to keep the same
    // rendered size.
    Size = font.Size;
    Unit = font.Unit;
  }

  /// <summary>
  /// Creates a new font instance from the object instance
  /// </summary>
  /// <returns>Font instance</returns>
  public Font CreateFont()
  {
    // The Font constructor throws ArgumentException when Size is zero, negative, infinite or NaN.
    return new Font(Name, Size, Style, Unit);
  }
}
