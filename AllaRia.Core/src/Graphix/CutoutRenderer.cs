/*
 * Draws a filled GraphicsPath as a two-tone cut-out effect. It caches two half-scale bitmaps of
 * the path, one tinted dark and one bright, and stretches them back over the path bounds, with the
 * bright copy moved down by Depth. Setting Path, either colour or Depth rebuilds both bitmaps
 * through Recalc, unless HoldRecalc is true. Clearing HoldRecalc triggers one rebuild, so several
 * changes can be batched. Draw and DrawShadow rebuild lazily when a bitmap is missing, and draw
 * nothing if no path is set or a bitmap could not be made.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System;

namespace AllaRia.Core.Graphix
{
    //Used to render digitally cut-out text
    public class CutoutRenderer
    {
        private bool _holdRecalc;

        public bool HoldRecalc
        {
            get { return _holdRecalc; }
            set {
                _holdRecalc = value;
                // Any assignment of false rebuilds, even when the flag was already false.
                if (!_holdRecalc) Recalc();
            }
        }

        private GraphicsPath _graphPath;

        public GraphicsPath Path
        {
            get { return (_graphPath); }
            set
            {
                _graphPath = value;
                Recalc();
            }
        }

        private Bitmap _darkBmp;
        private Bitmap _brightBmp;
        private Matrix _xform;

        private Color _darkColor = Color.FromArgb(128, SystemColors.ControlDarkDark);

        public Color HilightDark
        {
            get { return(_darkColor); }
            set
            {
                _darkColor = value;
                Recalc();
            }
        }

        private Color _brightColor = Color.FromArgb(128, SystemColors.ControlLightLight);

        public Color HilightBright
        {
            get { return(_brightColor); }
            set
            {
                _brightColor = value;
                Recalc();
            }
        }

        private int _depth = 4;

        public int Depth
        {
            get { return (_depth); }
            set
            {
                _depth = value;
                Recalc();
            }
        }

        /// <summary>
        /// Divisor applied to the path when rendering the cached bitmaps; 2 halves their
        /// resolution.
        /// </summary>
        private float _shrinkFactor = 2.0f;

        public CutoutRenderer()
        {
        }

        public void Recalc()
        {
            // Returning here leaves any previous bitmaps in place, so they can be stale until the
            // next rebuild.
            if (HoldRecalc || _graphPath == null) return;
            _xform = new Matrix(1.0f / _shrinkFactor, 0.0f, 0.0f,
                1.0f / _shrinkFactor, 0.0f, 0.0f);
            if (_darkBmp != null) _darkBmp.Dispose();
            if (_brightBmp != null) _brightBmp.Dispose();
            _darkBmp = CreateShadowBitmap(Path, HilightDark);
            _brightBmp = CreateShadowBitmap(Path, HilightBright);
        }

        private Bitmap CreateShadowBitmap(GraphicsPath path, Color shadowColor)
        {
            Bitmap bmp = null;
            try
            {
                System.Drawing.RectangleF tsize = path.GetBounds();

                // With bounds Left 10 and Width 200, the scaled path spans 5 to 105, and the
                // bitmap is 10 + 100 + 2 = 112 pixels wide.
                bmp = new Bitmap((int)(tsize.Left + tsize.Width / _shrinkFactor) + 2,
                    (int)(tsize.Top + tsize.Height / _shrinkFactor) + 2);
                Graphics gr = Graphics.FromImage(bmp);
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gr.Transform = _xform;
                // Alpha is forced to 128, so the alpha of the colour passed in has no effect.
                gr.FillPath(new SolidBrush(Color.FromArgb(128, (int)shadowColor.R,
                    (int)shadowColor.G, (int)shadowColor.B)), path);
                gr.Dispose();
            }
            catch (Exception)
            {
                // Any failure yields null, which makes both draw methods skip drawing.
                bmp = null;
            }
            return (bmp);
        }

        public void Draw(Graphics destGraphics)
        {
            if (_graphPath == null) return;
            if (_darkBmp == null || _brightBmp == null) Recalc();
            // Checked again because Recalc returns early while HoldRecalc is set, and bitmap
            // creation can fail.
            if (_darkBmp == null || _brightBmp == null) return;
            System.Drawing.RectangleF tsize = Path.GetBounds();
            destGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            destGraphics.DrawImage(_darkBmp, tsize.Left, tsize.Top, (int)tsize.Width + 2, (int)tsize.Height);
            // Drawn second, so the bright copy covers the dark one wherever the two overlap.
            destGraphics.DrawImage(_brightBmp, tsize.Left, tsize.Top + Depth, (int)tsize.Width + 2, (int)tsize.Height);
        }

        public void DrawShadow(Graphics destGraphics,int xOffset, int yOffset)
        {
            if (_graphPath == null) return;
            if (_darkBmp == null) Recalc();
            if (_darkBmp == null) return;
            System.Drawing.RectangleF tsize = Path.GetBounds();
            destGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Uses only the dark bitmap, shifted by the caller's offsets.
            destGraphics.DrawImage(_darkBmp, tsize.Left+xOffset, tsize.Top+yOffset, (int)tsize.Width + 2, (int)tsize.Height);
        }
    }
}
