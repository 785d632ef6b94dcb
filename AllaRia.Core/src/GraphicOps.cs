using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Xml.Serialization;
using System.Windows.Forms;
using	AllaRia.Core.Graphix;

namespace AllaRia.Core
{
	/// <summary>
	/// GraphicOps is a collection of frequently used graphic operators.
	/// </summary>
	public class GraphicOps
	{

		# region HEX / Color Byte Code Methods
		public static Color HexToColor(string p_strHexColor)
		{
			if (p_strHexColor ==null)
				return Color.Empty;

			Color c;
			int r=0,g=0,b=0,s=0;

			// get rid of a leading # symbol if there is one
			if (p_strHexColor.StartsWith("#"))
				s++;

			try
			{
				// Only six hex digits, with or without a leading #, are accepted; three-digit or
				// eight-digit forms give Color.Empty.
				if (p_strHexColor.Length - s == 6)
				{
					// Parse the HEX string which has a config of:
					// {Red}{Green}{Blue}
					r = int.Parse(p_strHexColor.Substring(s,2),System.Globalization.NumberStyles.AllowHexSpecifier);
					g = int.Parse(p_strHexColor.Substring(s+2,2),System.Globalization.NumberStyles.AllowHexSpecifier);
					b = int.Parse(p_strHexColor.Substring(s+4,2),System.Globalization.NumberStyles.AllowHexSpecifier);
					// FromArgb with three components gives a fully opaque colour, e.g. "#FF8000"
					// gives alpha 255, red 255, green 128, blue 0.
					c = Color.FromArgb(r,g,b);
				}
				else
				{
					c = Color.Empty;
				}
			}
			catch(Exception)
			{
				// Non-hex digits make int.Parse throw, which maps to Color.Empty like every other
				// rejected input.
				c = Color.Empty;
			}

			return c;
		}

		public static Color HexToColor(string p_strHexColor, Color p_oDefaultColor)
		{
			Color c = GraphicOps.HexToColor(p_strHexColor);
			// Because Color.Empty marks failure, a parse result equal to Color.Empty falls back to
			// the default.
			if (c != Color.Empty)
				return c;
			else 
				return p_oDefaultColor;
		}

		/// <summary>
		/// Converts a color to a byte code
		/// </summary>
		public static string ColorToHex(Color p_oColor)
		{
			// Alpha is dropped; each channel is two uppercase hex digits, e.g. red 255, green 128,
			// blue 0 gives "FF8000".
			return p_oColor.R.ToString("X2") + 
					p_oColor.G.ToString("X2") + 
					p_oColor.B.ToString("X2");
		}

		/// <summary>
		/// Returns a hex color string that is a valid HTML color code.
		/// </summary>
		public static string ColorToHex2(Color p_oColor)
		{
			return "#" + ColorToHex(p_oColor);
		}

		#endregion

		#region Image downloading methods

		private const string MIME_JPEG = "image/jpeg";
		private const string MIME_PJPEG = "image/pjpeg";
		private const string MIME_GIF = "image/gif";
		private const string MIME_BMP = "image/bmp";
		private const string MIME_TIFF = "image/tiff";
		private const string MIME_PNG = "image/png";
		private const string MIME_XPNG = "image/x-png";

		private static string[] BMPsupportedMimeTypes = new string[] {MIME_GIF, MIME_JPEG, MIME_PJPEG, MIME_TIFF, MIME_XPNG, MIME_PNG, MIME_BMP};

		/// <summary>
		/// Given a valid URI string, return a bitmap that the image provides
		/// </summary>
		public static Bitmap GetBitmapFromUri(string uri)
		{
			try
			{
				System.Uri uriImage = new System.Uri(uri);
				Bitmap oRet = GetBitmapFromUri(uriImage);
				return oRet;
			}
			catch(Exception)
			{
				// Any failure, including a null or malformed URI string, yields null.
				return null;
			}
		}

		public static Bitmap GetBitmapFromUri(System.Uri uri)
		{
			// The default timeout is 10000 milliseconds.
			return GetBitmapFromUri(uri, 10000);
		}

		/// <summary>
		/// Unlike the string overload without a timeout, a malformed URI string here throws from
		/// the Uri constructor instead of returning null.
		/// </summary>
		public static Bitmap GetBitmapFromUri(string uri, int timeoutMs)
		{
			System.Uri uriImage = new System.Uri(uri);
			Bitmap oRet = GetBitmapFromUri(uriImage, timeoutMs);
			return oRet;
		}

		public static Bitmap GetBitmapFromUri(System.Uri uri, int timeoutMs)
		{
			Bitmap newBmp = null; 
			try
			{
				WebRequest webreq = WebRequest.Create(uri);
				webreq.Timeout = timeoutMs;  
				WebResponse webresp = webreq.GetResponse();
				// Only the listed MIME types are accepted, compared by exact string match, so a
				// content type carrying parameters such as a charset is rejected.
				if (Array.IndexOf(BMPsupportedMimeTypes, webresp.ContentType) == -1)
				{
					string fileType = webresp.ContentType;
					webresp.Close();
					// This exception is caught below, so callers only ever see null for an
					// unsupported type.
					throw new System.Exception(String.Format("The image at the URL you provided is in an unsupported format ({0}).  Uploaded images must be in either JPEG, GIF, BMP, TIFF, PNG, or WMF formats.", fileType));
				}
				// The response is closed after the bitmap is built from its stream.
				using (Bitmap streamBmp = new Bitmap(webresp.GetResponseStream()))
				{
					newBmp = new Bitmap(streamBmp);
				}
				webresp.Close();  
			}
			catch (Exception)
			{
				newBmp = null;
			}
			
			return newBmp;

		}
		#endregion

		#region Masking/region pealing methods
		/// <summary>
		/// Given a bitmap, and a color that should be made transparent, return a Region
		/// object that casts holes everywhere that the given color exists.
		/// </summary>
		public static Region BitmapToRegion(Bitmap p_oBitmap, Color p_oTransColor)
		{
			if (p_oBitmap == null)
				throw new ArgumentNullException("Mask",
					"Mask cannot be null!");

			// Get the height and width of the Bitmap
			Int32 iHeight = p_oBitmap.Height;
			Int32 iWidth = p_oBitmap.Width;

			GraphicsPath graphicsPath = new GraphicsPath();
			// Scan each pixel of the Bitmap from top to bottom
			for (Int32 j = 0; j < iHeight; j++)
			{
				// Scan each pixel of the bitmap from left to right
				for (Int32 i = 0; i < iWidth; i++)
				{

					// We scan untill we find a pixel that is not the transparency color
					if (p_oBitmap.GetPixel(i, j) == p_oTransColor)
						continue;

					// Set the (X) coordinate of the first non transparent pixel
					Int32 originalXPosition = i;

					// Search for a pixel that is the transparency color
					while (i < iWidth && p_oBitmap.GetPixel(i, j) != p_oTransColor)
						i++;

					// Add the rectangle formed by the position of the first non transparent
					// pixel, the (Y) coordinate, and the with by using the (X) position of the
					// first transparent pixel, and the (Y) coordinate
					graphicsPath.AddRectangle(new Rectangle(originalXPosition,j,i-originalXPosition,1));
				}//End for i < iWidth
			}//End for j < iHeight

			// Construct a region from the finaly lookin graphics path;
			// Note: This is a very slow operation.
			Region newRegion = new Region(graphicsPath);

			// We are done, clean the graphics path.
			graphicsPath.Dispose();

			// Return the newly constructed region
			return newRegion;

		}//End BitmapToRegion
		#endregion

		#region Rounded Corner Image Rendering
		public static GraphicsPath DrawRoundedImage(Graphics p_oG, Point p_oDest, Image p_oImage, int p_nCornerRadius)
		{
			return DrawRoundedImage(p_oG, p_oDest, p_oImage, p_nCornerRadius, null);
		}
		/// <summary>
		/// The caller owns the returned path and should dispose it; it is also the outline that was
		/// drawn.
		/// </summary>
		public static GraphicsPath DrawRoundedImage(Graphics p_oG, Point p_oDest, Image p_oImage, int p_nCornerRadius, Pen p_penOutline)
		{

			// First the mask is calculated.
			GraphicsPath p = CalcRoundRect(new Rectangle(p_oDest.X, p_oDest.Y,
				p_oImage.Width, p_oImage.Height),
				(float)p_nCornerRadius);

			// draw the image into the mask region
			DrawMaskedImage(p_oG, p_oDest, p, p_oImage);

			// if an outline was specified, draw it
			if (p_penOutline != null)
			{
				p_oG.DrawPath(p_penOutline, p);
			}

			return p;
		}

		public static void DrawMaskedImage(Graphics p_oG, Point p_oDest, GraphicsPath p_oPath, Image p_oImage)
		{
			// Save the original clip region.
			Region oOrigClip = p_oG.Clip;

			// Set the render clip to the mask path.
			p_oG.Clip = new Region(p_oPath);

			// draw the image, which will be clipped to the path specified.
			p_oG.DrawImage(p_oImage, p_oDest);

			// restore the original clip path
			p_oG.Clip = oOrigClip;
		}

		/// <summary>
		/// Deprecated.  This is a backcompat function, which has been superceded
		/// by the full function below.
		/// </summary>
		public static void DrawRoundedArea(Graphics g, System.Drawing.Rectangle rectArea, int cornerRadius, System.Drawing.Color outlineColor, float outlineThickness, System.Drawing.Color interiorFillColor)
		{
			DrawRoundedArea(g, rectArea, cornerRadius, cornerRadius, cornerRadius, cornerRadius, outlineColor, outlineThickness, interiorFillColor);
		}

		public static void DrawRoundedArea(Graphics g, System.Drawing.Rectangle rectArea, Roundness roundness, System.Drawing.Color outlineColor, float outlineThickness, System.Drawing.Color interiorFillColor)
		{
			DrawRoundedArea(g, rectArea, roundness.UpperLeft, roundness.UpperRight, roundness.BottomLeft, roundness.BottomRight, outlineColor, outlineThickness, interiorFillColor);
		}

		public static void DrawRoundedArea(Graphics g, System.Drawing.Rectangle rectArea, Roundness roundness, System.Drawing.Color outlineColor, float outlineThickness, System.Drawing.Color interiorFillColor, 	System.Drawing.Color interiorFillColor2)
		{
			DrawRoundedArea(g, rectArea, roundness.UpperLeft, roundness.UpperRight, roundness.BottomLeft, roundness.BottomRight, outlineColor, outlineThickness, interiorFillColor, interiorFillColor2);
		}

		public static void DrawRoundedArea(Graphics g, System.Drawing.Rectangle rectArea, int radiusTopLeft, int radiusTopRight, int radiusBottomLeft, int radiusBottomRight, System.Drawing.Color outlineColor, float outlineThickness, System.Drawing.Color interiorFillColor)
		{
			DrawRoundedArea(g, rectArea, radiusTopLeft, radiusTopRight, radiusBottomLeft, radiusBottomRight, outlineColor, outlineThickness, interiorFillColor, System.Drawing.Color.Empty);
		}
		public static void DrawRoundedArea(Graphics g, System.Drawing.Rectangle rectArea, int radiusTopLeft, int radiusTopRight, int radiusBottomLeft, int radiusBottomRight, System.Drawing.Color outlineColor, float outlineThickness, System.Drawing.Color interiorFillColor, 	System.Drawing.Color interiorFillColor2)
		{
			LinearGradientMode mode = LinearGradientMode.Vertical;
			// Only when all four radii are zero is the area drawn as a plain rectangle; any
			// non-zero radius takes the path-based branch with its one-pixel shrink and pen inset.
			if (radiusTopLeft == 0 && radiusTopRight == 0 && radiusBottomLeft == 0 && radiusBottomRight == 0)
			{
				//Straight rectangle
				if (interiorFillColor != Color.Transparent)
				{
					if (interiorFillColor2 == Color.Empty)
					{
						using (Brush b = new SolidBrush(interiorFillColor))
						{
							g.FillRectangle(b, rectArea);
						}
					}
					else
					{
						using (LinearGradientBrush b = new LinearGradientBrush(rectArea, interiorFillColor, interiorFillColor2, mode))
						{
							g.FillRectangle(b, rectArea);
						}
					}
				}

				if (outlineColor != Color.Transparent)
				{
					using (Pen p = new Pen(outlineColor, outlineThickness))
					{
						g.DrawRectangle(p, rectArea);
					}
				}
			}
			else
			{
				// Shrinks by one pixel so the path's right and bottom edges fall inside the area
				// when the outline is stroked.
				rectArea.Width -= 1;
				rectArea.Height -= 1;
				GraphicsPath path;
				// Insets by half the pen width so a thick outline is not clipped at the area's
				// edges; the cast truncates, so a thickness of 1 gives no inset and 3 gives 1.
				int off = (int)(outlineThickness / 2.0F);
				rectArea.Inflate(-off, -off);
				// The helper's parameter order is top-left, top-right, bottom-right, bottom-left,
				// while this method's is top-left, top-right, bottom-left, bottom-right, so the
				// third and fourth radii are swapped when passed.
				path = CalcRoundRect(rectArea, radiusTopLeft, radiusTopRight, radiusBottomRight, radiusBottomLeft);
				if (interiorFillColor != Color.Transparent)
				{
					if (interiorFillColor2 == Color.Empty)
					{
						using (Brush b = new SolidBrush(interiorFillColor))
						{
							g.FillPath(b, path);
						}
					}
					else
					{
						using (LinearGradientBrush b = new LinearGradientBrush(rectArea, interiorFillColor, interiorFillColor2, mode))
						{
							g.FillPath(b, path);
						}
					}
				}

				if (outlineColor != Color.Transparent)
				{
					using (Pen p = new Pen(outlineColor, outlineThickness))
					{
						g.DrawPath(p, path);
					}
				}
			}
		}
		#endregion

		#region Rounded Corner Path Calcification
		public static GraphicsPath CalcRoundRect(Rectangle p_rc, float p_radius)
		{
			return CalcRoundRect((float)p_rc.X, (float)p_rc.Y, (float)p_rc.Width, (float)p_rc.Height, p_radius);
		}
		public static GraphicsPath CalcRoundRect(float p_X, float p_Y, float p_width, float p_height, float p_radius)
		{
			return CalcRoundRect(p_X, p_Y, p_width, p_height, p_radius, p_radius, p_radius, p_radius);
		}
		public static GraphicsPath CalcRoundRect(float p_X, float p_Y, float p_width, float p_height, float p_LeftTopRadius, float p_RightTopRadius, float p_RightBottomRadius, float p_LeftBottomRadius)
		{
			GraphicsPath r = new GraphicsPath();

			// The top edge's end point is where the top-right arc is placed, so the arc and line
			// meet; with no radii the edge runs the full width.
			r.AddLine(p_X + p_LeftTopRadius, p_Y, p_X + p_width - 2 * p_RightTopRadius, p_Y);
			// A zero radius skips the arc and the next line joins straight on, giving a square
			// corner.
			if (p_RightTopRadius != 0)
				r.AddArc(p_X + p_width - 2 * p_RightTopRadius, p_Y, p_RightTopRadius*2, p_RightTopRadius*2, 270, 90);

			r.AddLine(p_X + p_width, p_Y + p_RightTopRadius, p_X + p_width, p_Y + p_height - p_RightTopRadius - p_RightBottomRadius);
			if (p_RightBottomRadius != 0)
				r.AddArc(p_X + p_width - 2 * p_RightBottomRadius,
					p_Y + p_height - 2 * p_RightBottomRadius,
					p_RightBottomRadius * 2,
					p_RightBottomRadius * 2,
					0, 90);

			r.AddLine(p_X + p_width - 2 * p_RightBottomRadius, p_Y + p_height, p_X + p_LeftBottomRadius, p_Y + p_height);
			if (p_LeftBottomRadius != 0)
				r.AddArc(p_X, p_Y + p_height - 2 * p_LeftBottomRadius, p_LeftBottomRadius*2, p_LeftBottomRadius*2, 90, 90);

			// CloseFigure after the last arc joins it back to the start of the top edge.
			r.AddLine(p_X, p_Y + p_height - p_LeftBottomRadius - p_LeftTopRadius, p_X, p_Y + p_LeftTopRadius);
			if (p_LeftTopRadius != 0)
				r.AddArc(p_X, p_Y, p_LeftTopRadius*2, p_LeftTopRadius*2, 180, 90);

			r.CloseFigure();

			return r;
		}

		public static GraphicsPath CalcRoundRect(Rectangle p_rc, float p_LeftTopRadius, float p_RightTopRadius, float p_RightBottomRadius, float p_LeftBottomRadius)
		{
			return CalcRoundRect((float)p_rc.X, (float)p_rc.Y, (float)p_rc.Width, (float)p_rc.Height, p_LeftTopRadius, p_RightTopRadius, p_RightBottomRadius, p_LeftBottomRadius);
		}

		public static GraphicsPath CalcRoundRect(Rectangle p_rc, float p_TopRadius, float p_BottomRadius)
		{
			return CalcRoundRect((float)p_rc.X, (float)p_rc.Y, (float)p_rc.Width, (float)p_rc.Height, p_TopRadius, p_TopRadius, p_BottomRadius, p_BottomRadius);
		}
		#endregion

		#region Font String Serialization/Deserialization
		/// <summary>
		/// Parse a font string that has the following format:
		/// {Font Family};{Size}[;Style]
		/// </summary>
		public static Font FontFromString(string p_strString, Font p_oDefaultFont)
		{
			// given a default font, try to get the font from the string.
			Font retFont = FontFromString(p_strString);

			// if we got null back, just use the default font.
			if (retFont != null)
				return retFont;
			else
				return p_oDefaultFont;

		}//end def FontFromString

		/// <summary>
		/// Parse a font string that has the following format:
		/// {Font Family};{Size}[;Style]
		/// </summary>
		public static Font FontFromString(string p_strString)
		{
			Font oRetFont = null;
			try
			{
				// Semicolons, commas and colons are all treated as separators, so "Arial,10,Bold"
				// parses the same as "Arial;10;Bold".
				string[] chunks = p_strString.Split(new char[]{';', ',', ':'});
				if (chunks == null || chunks.Length < 2)
					return null;

				// The size is parsed with the current culture, so the decimal separator depends on
				// the machine's culture settings.
				float fSize = float.Parse(chunks[1]);
				FontStyle fStyle = FontStyle.Regular;
				if (chunks.Length > 2)
					fStyle = (FontStyle)Enum.Parse(typeof(FontStyle), chunks[2], true);
				oRetFont = new Font(chunks[0], fSize, fStyle);
			}
			catch
			{
				oRetFont = null;
			}
			return oRetFont;
		}
		#endregion

		#region Divits
		public static void DrawDivits(Graphics g, int left, int top, int height, bool vertical)
		{
			DrawDivits(g, left, top, height, SystemBrushes.ControlDark, SystemBrushes.ControlLightLight, vertical);
		}

		public static void DrawDivits(Graphics g, int left, int top, int height, Brush brushDark, Brush brushLight, bool vertical)
		{
			// Each divit spans _divitSize plus the light square offset by _divitSize/2, then
			// _divitSpacing of gap: 2 + 1 + 1 = 4 pixels per step with the current values.
			int divitStep = _divitSize + _divitSize / 2 + _divitSpacing;
			int divitCount = height / divitStep;

			// Centres the run of divits in the given length, e.g. height 18 gives 4 divits
			// occupying 4*4-1 = 15 pixels, so the first starts 1 pixel in (integer division drops
			// the remainder).
			int start = (height - (divitCount * divitStep - _divitSpacing)) / 2;
			// The loop stops when the next divit's visible part would pass top + height, so a
			// length shorter than one step draws nothing.
			for (int y = top + start; y + divitStep - _divitSpacing < top + height; y += divitStep)
			{
				if (vertical)
					DrawDivit(g, left, y, brushDark, brushLight);
				else
					DrawDivit(g, y - top + left, top, brushDark, brushLight);
			}
		}

		public static void DrawDivit(Graphics g, int left, int top, Brush brushDark, Brush brushLight)
		{
			// The light square is drawn first and offset down and right by half a divit, so the
			// dark square painted after it overlaps it and only its lower-right edge shows.
			g.FillRectangle(brushLight, left + _divitSize / 2, top + _divitSize / 2, _divitSize, _divitSize);
			g.FillRectangle(brushDark, left, top, _divitSize, _divitSize);
		}

		private static int _divitSize = 2;
		private static int _divitSpacing = 1;
		#endregion

		#region Static Render Objects
		public static AllaRia.Core.Graphix.DefaultRender DefaultRender = new AllaRia.Core.Graphix.DefaultRender();
		public static AllaRia.Core.Graphix.DefaultShapedRender DefaultShapedRender = new AllaRia.Core.Graphix.DefaultShapedRender();
		#endregion
	}
}
