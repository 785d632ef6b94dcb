using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Xml.Serialization;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// A colour that the XmlSerializer and the binary formatter can both store. It converts to and
	/// from Color implicitly; a null reference reads as Color.Empty. It declares no == operator, so
	/// comparisons such as sc != Color.Empty use Color's own.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SerializableColorConverter))]
	[Editor(typeof(SerializableColorEditor), typeof(UITypeEditor))]
	public class SerializableColor
	{
		private Color _color = Color.Empty;

		public SerializableColor()
		{
		}

		public SerializableColor(Color color)
		{
			_color = color;
		}

		[XmlIgnore]
		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		/// <summary>
		/// The stored form: empty for Color.Empty, the name of a known colour, or #AARRGGBB.
		/// </summary>
		[Browsable(false)]
		public string Value
		{
			get
			{
				if (_color.IsEmpty) return string.Empty;
				if (_color.IsNamedColor) return _color.Name;
				return "#" + _color.ToArgb().ToString("X8");
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					_color = Color.Empty;
				else if (value[0] == '#')
					_color = Color.FromArgb(int.Parse(value.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
				else
					_color = Color.FromName(value);
			}
		}

		public static implicit operator Color(SerializableColor color)
		{
			return color == null ? Color.Empty : color._color;
		}

		public static implicit operator SerializableColor(Color color)
		{
			return new SerializableColor(color);
		}

		public override string ToString()
		{
			return _color.IsEmpty ? string.Empty : (_color.IsNamedColor ? _color.Name : string.Format("{0}, {1}, {2}, {3}", _color.A, _color.R, _color.G, _color.B));
		}
	}

	/// <summary>
	/// Converts a SerializableColor to and from text the way ColorConverter does for Color.
	/// </summary>
	public class SerializableColorConverter : TypeConverter
	{
		private static readonly ColorConverter _inner = new ColorConverter();

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || sourceType == typeof(Color) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is Color) return (SerializableColor)(Color)value;
			if (value is string)
			{
				string s = ((string)value).Trim();
				return s.Length == 0 ? new SerializableColor() : (SerializableColor)(Color)_inner.ConvertFrom(context, culture, s);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				Color c = value as SerializableColor;
				return c.IsEmpty ? string.Empty : _inner.ConvertToString(context, culture, c);
			}
			if (destinationType == typeof(Color))
				return (Color)(value as SerializableColor);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Edits a SerializableColor with the editor Windows Forms uses for Color.
	/// </summary>
	public class SerializableColorEditor : UITypeEditor
	{
		private UITypeEditor Inner
		{
			get { return (UITypeEditor)TypeDescriptor.GetEditor(typeof(Color), typeof(UITypeEditor)); }
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			UITypeEditor inner = Inner;
			return inner == null ? UITypeEditorEditStyle.None : inner.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			UITypeEditor inner = Inner;
			if (inner == null) return value;
			object result = inner.EditValue(context, provider, (Color)(value as SerializableColor));
			return result is Color ? (SerializableColor)(Color)result : value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			Color c = e.Value as SerializableColor;
			if (c.IsEmpty) return;
			using (SolidBrush brush = new SolidBrush(c))
				e.Graphics.FillRectangle(brush, e.Bounds);
		}
	}
}
