/*
 * Holds the visibility, foreground and background colors and opacity shared by graph styles;
 * LineStyle and GraphAxis derive from it and add their own settings. Every property simply stores
 * its value, so defaults come from field initializers or derived constructors.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace AllaRia.Core.Controls.Graph
{
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
		
	public class BaseStyle {
		public BaseStyle() {  }
		/// <summary>
		/// Chains to the parameterless constructor, so field defaults apply first and the given
		/// color then replaces the WindowText default.
		/// </summary>
		public BaseStyle(Color color) : this() {
			this.Color = (SerializableColor)color;
		}
		private bool _visible = true;
		private SerializableColor _backColor;
		[Description("Background color of the element"), Category("Colors"), DeepCopy]
		public SerializableColor BackColor {
			get {
				return _backColor;
			}
			set {
				_backColor = value;
			}
		}
		private SerializableColor _color = (SerializableColor)SystemColors.WindowText;
		[CategoryAttribute("Style"), Description("Whether or not to display the object")]
		public bool Visible {
			get {
				return _visible;
			}
			set {
				_visible = value;
			}
		}
        [CategoryAttribute("Style"), Description("Color used to render the object"), DeepCopy]
		public SerializableColor Color {
			get {
                return _color;
            }
            set {
                _color = value;
            }
        }

        /// <summary>
        /// Defaults to 1.0; the setter stores any value without checking it.
        /// </summary>
        private float _opacity = 1.0f;
        [Description("Percent opactiy used to render the object"), Category("Style")]
        public float Opacity {
            get {
                return _opacity;
            }
            set {
                _opacity = value;
            }
        }
    } 
	
}
