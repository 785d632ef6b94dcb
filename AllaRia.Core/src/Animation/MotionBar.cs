using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using AllaRia.Core.Graphix;
using AllaRia.Core.Collections;
using AllaRia.Core.Controls.Dialog.Bind;

namespace AllaRia.Core.Animation
{

	// ####################################################################################
	/// <summary>A bar that displays a motion indication to show processing in progress</summary>
	/// ####################################################################################
	[
		DefaultProperty( "Text" ),
		DefaultEvent( "Click" ),
		Description( "Bar that displays a motion graphic indicating that processing is occurring" )
	]
	public class MotionBar : AnimationControl
	{
		#region Private Data
		// ===================
		private MotionDirection _direction = MotionDirection.HorizontalRight;
		private int _indicatorLen = 33; // in percent of total bar length
		private Image _barImage;
		private Color _indicatorColor = Color.Empty;
		private Color _barColor = SystemColors.Control;
		private int _updateDistance = 10; // in pixels
		protected Point _currentPosition = new Point( 0, 0 );

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;
		private Bitmap _genBitmap;
		#endregion

		#region Public Data
		// =================
		public enum MotionDirection : int
		{
			HorizontalLeft = 0,
			HorizontalRight,
			VerticalDown,
			VerticalUp
		}

		#endregion

		#region Public Properties
		// =======================
		/// <summary>Motion direction</summary>
		[
			Category( "Extended" ),
			DefaultValue( MotionDirection.HorizontalRight ),
			Description( "Determines the direction of the motion in the bar." )
		]
		public MotionDirection Direction
		{
			get { return _direction; }
			set
			{
				_direction = value;
				ReCalcAll();
			}
		}

		/// <summary>If the motion bar moves left or right</summary>
		[Browsable( false ) ]
		public bool IsHorizontal
		{
			get { return (Direction == MotionDirection.HorizontalLeft || Direction == MotionDirection.HorizontalRight); }
		}

		/// <summary>If the motion bar moves up or down</summary>
		[Browsable( false ) ]
		public bool IsVertical
		{
			get { return !IsHorizontal; }
		}

		/// <summary>If the motion bar moves right or down</summary>
		[Browsable( false ) ]
		public bool IsForward
		{
			get { return (Direction == MotionDirection.HorizontalRight || Direction == MotionDirection.VerticalDown); }
		}

		/// <summary>If the motion bar moves left or up</summary>
		[Browsable( false ) ]
		public bool IsBackward
		{
			get { return !IsForward; }
		}

		/// <summary>Length of the animated indicator in percent of the bar's length</summary>
		[
			Category( "Extended" ),
			DefaultValue( 33 ),
			Description( "The length of the default indicator in percent of the bar's length" )
		]
		public int IndicatorLength
		{
			get { return _indicatorLen; }
			set
			{
				// make sure its between 1...100
				_indicatorLen = Math.Min( 100, Math.Max( 1, value ) );
				ReCalcAll();
			}
		}

		/// <summary>Color of the default animated indicator, light light color will be used if no color is provided</summary>
		[
			Category( "Extended" ),
			Description( "The color used to draw the default indicator" )
		]
		public Color IndicatorColor
		{
			// Color.Empty means no color was chosen; a lighter shade of BarColor is then derived
			// each time, so it follows later BarColor changes.
			get { return ( _indicatorColor == Color.Empty ? ControlPaint.LightLight( BarColor ) : _indicatorColor ); }
			set
			{
				_indicatorColor = value;
				ReCalcAll();
			}
		}

		/// <summary>The color of the bar</summary>
		[
			Category( "Extended" ),
			Description( "The color of the bar itself" )
		]
		public Color BarColor
		{
			get { return _barColor; }
			set
			{
				_barColor = value;
				ReCalcAll();
			}
		}

		/// <summary>The image drawn under the bar</summary>
		[
			Category( "Extended" ),
			Description( "The image used for the background of the bar" )
		]
		public Image BarImage
		{
			get { return _barImage; }
			set
			{
				_barImage = value;
				// Only a repaint is needed; the bar image is not part of the cached indicator
				// bitmap.
				Invalidate();
			}
		}

		/// <summary>The number of pixels to step forward/back after each update interval</summary>
		[
			Category( "Extended" ),
			DefaultValue( 10 ),
			Description( "The distance moved (in pixels) per update interval" )
		]
		public int UpdateDistance
		{
			get { return _updateDistance; }
			// The clamp keeps each step between 1 and 100 pixels so the indicator always moves. No
			// recalculation is needed because the step is read on every frame.
			set { _updateDistance = Math.Max( 1, Math.Min( value, 100 ) ); }
		}

	    /// <summary>specifies whether or not to wrap the image around an edge of the control</summary>
	    [
			Description( "If true, when the indicator goes beyond the bounds of the control it will immediately re-appear at the opposite end." ),
			Category( "Extended" ),
	        DefaultValue( true )
	    ]
		public override bool Seamless
	    {
            get { return base.Seamless; }
            set { base.Seamless = value; }
	    }
		#endregion

		// ##############################################################################
		/// <summary>Constructor</summary>
		// ##############################################################################
		public MotionBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		// ========================================
		// ------------------------------------------------------------------------------
		/// <summary>Clean up any resources being used.</summary>
		// ------------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		// ------------------------------------------------------------------------------
		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		// ------------------------------------------------------------------------------
		private void InitializeComponent()
		{
			//
			// MotionBar
			//
			this.Name = "MotionBar";
			OutlineThickness = 2;
			this.Size = new System.Drawing.Size(150, 16);
			RadiusBottomLeft = 5f;
			RadiusBottomRight = 5f;
			RadiusTopLeft = 5f;
			RadiusTopRight = 5f;
			Resize += new System.EventHandler(MotionBar_Resize);
			this.Seamless = true;
			DrawFrame +=new DrawFrameEventHandler(MotionBar_DrawFrame);
		}
		#endregion

		// ==============================================================================
		/// <summary>Recalculate any gizmo data necessary based on the current state</summary>
		// ==============================================================================
		protected override void ReCalcAll()
		{
			// Dropping the cached indicator bitmap forces DrawIndicator to rebuild it with the new
			// length, color or direction on the next frame; without this the old gradient would
			// keep being drawn.
			_genBitmap = null;
			base.ReCalcAll();
		}

		// ==============================================================================
		/// <summary>Perform the calculation to update the indicator's position</summary>
		/// <param name="currentPosition">The current position</param>
		/// <returns>The next position to draw the indicator at</returns>
		// ==============================================================================
		protected virtual Point CalcNextPosition( Point currentPosition )
		{
			Size indicatorSize = IndicatorSize();
			Rectangle paintRect = GetPaintRect();

			if( IsVertical )
			{
				// Only the motion axis accumulates; a step is UpdateDistance pixels, signed by
				// direction, and wrapping is handled by the caller.
				currentPosition.Y += ( ( IsForward ) ? 1 : -1 ) * _updateDistance;
				// The cross axis is recalculated on every step so the indicator stays centered
				// after a resize; the minus one keeps an odd leftover pixel on the far side.
				currentPosition.X = ( paintRect.Width - 1 - indicatorSize.Width ) / 2;
			}
			else
			{
				currentPosition.X += ( ( IsForward ) ? 1 : -1 ) * _updateDistance;
				currentPosition.Y = ( paintRect.Height - 1 - indicatorSize.Height ) / 2;
			}

			return currentPosition;
		}

		// ==============================================================================
		/// <summary>Call back to figure out where the indicator should go</summary>
		/// <param name="sender">object (this)</param>
		/// <param name="args">Info about the frame that we are drawing</param>
		// ==============================================================================
		private void MotionBar_DrawFrame(object sender, AnimateEventArgs args)
		{
			// if we need to get the next frame (based on the timing)
			if ( args.NextFrame )
			{
				// get the next position
				_currentPosition = CalcNextPosition( _currentPosition );

				// figure out the indicator dimensions
				Size indicatorSize = IndicatorSize();
				Rectangle paintRect = GetPaintRect();

				// if we move off the end... check to see if we need to wrap it around
				switch ( Direction )
				{
					case MotionDirection.VerticalDown:
						// The tracked position is the leading edge, so the indicator is fully off
						// the bottom only once Y passes the height plus its own length.
						if ( _currentPosition.Y >= paintRect.Height + indicatorSize.Height )
							_currentPosition.Y = paintRect.Top + ( ( Seamless ) ? 1 : -1 ) * indicatorSize.Height;
						break;

					case MotionDirection.VerticalUp:
						if ( _currentPosition.Y <= paintRect.Top - indicatorSize.Height )
							_currentPosition.Y = paintRect.Height - ( ( Seamless ) ? 1 : 0 ) * indicatorSize.Height;
						break;

					case MotionDirection.HorizontalLeft:
						if ( _currentPosition.X <= paintRect.Left - indicatorSize.Width )
							_currentPosition.X = paintRect.Width - ( ( Seamless ) ? 1 : 0 ) * indicatorSize.Width;
						break;

					case MotionDirection.HorizontalRight:
					default:
						// With a 150 pixel paint width and a 50 pixel indicator, the wrap happens
						// once X reaches 200, and a seamless restart sets X to Left plus 50.
						if ( _currentPosition.X >= paintRect.Width + indicatorSize.Width )
							_currentPosition.X = paintRect.Left + ( ( Seamless ) ? 1 : -1 ) * indicatorSize.Width;
						break;
				}
			}

			// make sure we draw it every time incase we expose
			DrawMotionBar( args.Graphics, RenderHint.Normal );
		}

		// ==============================================================================
		/// <summary>Determine the size of the indicator</summary>
		/// <returns>The size of the indicator</returns>
		// ==============================================================================
		protected virtual Size IndicatorSize()
		{
			// A user supplied Image sets the indicator size as it is, so IndicatorLength has no
			// effect on it.
			if ( Image != null )
				return Image.Size;

			Size indicatorSize;
			Rectangle paintRect = GetPaintRect();

			if ( IsVertical )
				indicatorSize = new Size( Math.Max( 1, paintRect.Width ), Math.Max( 1, (int) ( paintRect.Height * ( IndicatorLength / 100.0f ) ) ) );
			else
				indicatorSize = new Size( Math.Max( 1, (int) ( paintRect.Width * ( IndicatorLength / 100.0f ) ) ), Math.Max( 1, paintRect.Height ) );

			return indicatorSize;
		}

		// ==============================================================================
		/// <summary>Calculate the pixel rectangle gizmo for the animated indicator</summary>
		/// <param name="currentPosition">X, Y position of where to render the indicator</param>
		/// <returns>Rectangle of where to render the indicator</returns>
		// ==============================================================================
		protected virtual Rectangle CalcIndicatorRect( Point currentPosition )
		{
			Size indicatorSize = IndicatorSize();

			switch ( Direction )
			{
				// Down and right draw the indicator trailing behind the current position; up and
				// left use the same formulas, so the rectangle is only used for its size and
				// origin when the gradient is built.
				case MotionDirection.VerticalDown:
					return new Rectangle( currentPosition.X, currentPosition.Y - indicatorSize.Height, indicatorSize.Width, indicatorSize.Height );
				case MotionDirection.VerticalUp:
					return new Rectangle( currentPosition.X, currentPosition.Y - indicatorSize.Height, indicatorSize.Width, indicatorSize.Height );
				case MotionDirection.HorizontalLeft:
					return new Rectangle( currentPosition.X - indicatorSize.Width, currentPosition.Y, indicatorSize.Width, indicatorSize.Height );
				case MotionDirection.HorizontalRight:
				default:
					return new Rectangle( currentPosition.X - indicatorSize.Width, currentPosition.Y, indicatorSize.Width, indicatorSize.Height );
			}
		}

		// ==============================================================================
		/// <summary>Draw the motion bar anywhere</summary>
		/// <param name="g">Graphics object to draw with</param>
		/// <param name="style">Graphical RenderHint being used</param>
		// ==============================================================================
		protected void DrawMotionBar( Graphics g, RenderHint style )
		{
			// get the paint area
			Rectangle gizmo = GetPaintRect();
			g.SmoothingMode = SmoothingMode;

			// set up the shape path
			CalcShape( gizmo );
			// Without a shape there is nothing to clip or fill, so the whole frame is skipped.
			if ( _shape == null )
				return;

			// end if we don't have a shape to draw with
			IRenderText r = Renderer as IRenderText;
			Rectangle textRect = CalcTextRect();
			// The old clip is saved so that drawing with the clipping shape does not stop the
			// outline, drawn last, from reaching outside the shape.
			Region oldClip = g.Clip;
			// if we need to clip then update the clip bounds
			if ( DrawClipped )
				g.Clip = new Region( _shape );

			// draw backgrounds and decorations
			DrawBackground( g, RenderHint.Normal, _shape );

			// setup a default brush for filling in the outstanding bar data
			if ( BarImage == null 
				|| BarImage.Width < gizmo.Width 
				|| BarImage.Height < gizmo.Height )
			{
				Brush tmp = new SolidBrush( BarColor );
				g.FillPath( tmp, _shape );
				tmp.Dispose();
			}

			// draw the current image if we have one
			if ( BarImage != null )
				g.DrawImage( BarImage, 0, 0 );

			// draw the indicator over the bar
			DrawIndicator( g, style );

			// fore brush
			Brush fore = null;
			fore = new SolidBrush( ForeColor );

			// update the text if we should...
			if ( r != null )
			{
				TextRenderContext ctx = new TextRenderContext( this, g, textRect, style );

                  ctx.SetParams(Text, TextAlign, Font, fore);

				r.Render( ctx );
			}

			// clean up memory
			fore.Dispose();

			// restore clipping
			g.Clip = oldClip;

			// draw any decorations and outline
			DrawOutline( g, RenderHint.Normal, ( _outline == null ? _shape : _outline ) );
		}

		/// <summary>
		///  Determines how to draw the indicator
		/// </summary>
		/// <param name="g">Graphics object to draw with</param>
		/// <param name="style">Graphical RenderHint being used</param>
		protected virtual void DrawIndicator( Graphics g, RenderHint style )
		{
			// format string for text gizmo
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			// get the image of the current indicator
			Image i = Image;
			Rectangle rect = GetPaintRect();

			// if we don't have an image to draw... make one
			if ( i == null )
			{
				// figure out the indicator dimensions
				Rectangle indicatorRect = CalcIndicatorRect( _currentPosition );

				// setup the brush to use for painting
				if ( _genBitmap == null || DesignMode )
				{
					Brush brush;
					// figure out the brush flow based on the direction...
					switch ( Direction )
					{
						case MotionDirection.VerticalDown:
							// The gradient is built at the origin because it is rendered into a
							// bitmap of the indicator's own size, not into control coordinates.
							indicatorRect.Offset( 0, -indicatorRect.Y ); // set y=0
							// Transparent to IndicatorColor puts the bright end at the leading
							// edge in the direction of travel.
							brush = new LinearGradientBrush( indicatorRect, Color.Transparent, IndicatorColor, LinearGradientMode.Vertical );
							break;
						case MotionDirection.VerticalUp:
							indicatorRect.Offset( 0, -indicatorRect.Y ); // set y=0
							brush = new LinearGradientBrush( indicatorRect, IndicatorColor, Color.Transparent, LinearGradientMode.Vertical );
							break;
						case MotionDirection.HorizontalLeft:
							indicatorRect.Offset( -indicatorRect.X, 0 ); // set x=0
							brush = new LinearGradientBrush( indicatorRect, IndicatorColor, Color.Transparent, LinearGradientMode.Horizontal );
							break;
						case MotionDirection.HorizontalRight:
						default:
							indicatorRect.Offset( -indicatorRect.X, 0 ); // set x=0
							brush = new LinearGradientBrush( indicatorRect, Color.Transparent, IndicatorColor, LinearGradientMode.Horizontal );
							break;
					}

					using ( brush )
					{
						// get our shape while we are at it...
						GraphicsPath shape = GraphicOps.CalcRoundRect( indicatorRect, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft );

						// draw the image into a bitmap
						_genBitmap = new Bitmap( indicatorRect.Width, indicatorRect.Height );
						using ( Graphics gImage = Graphics.FromImage( _genBitmap ) )
						{
							gImage.SmoothingMode = this.SmoothingMode;

							// The bitmap is first filled with BackColor so the rounded corners
							// outside the path are not left transparent.
							using ( Brush back = new SolidBrush( BackColor ) )
								gImage.FillRectangle( back, indicatorRect );
							gImage.FillPath( brush, shape );
						}
					}
				}

				// The cached bitmap is reused on later frames; only ReCalcAll, a resize or design
				// mode will rebuild it.
				i = _genBitmap;
			}

			// if we had an image before or just made one...
			if ( i != null )
			{
				// draw the image based on the curent indicator type
				switch ( Direction )
				{
					case MotionDirection.VerticalDown:
						g.DrawImage( i, _currentPosition.X, _currentPosition.Y - i.Height, i.Width, i.Height );

						// if its seamless and we are over the edge, re-draw it as if it were at the top
						if ( Seamless && _currentPosition.Y > rect.Height )
							g.DrawImage( i, _currentPosition.X, _currentPosition.Y - rect.Height - i.Height, i.Width, i.Height );

						break;

					case MotionDirection.VerticalUp:
						g.DrawImage( i, _currentPosition.X, _currentPosition.Y, i.Width, i.Height );

						// if its seamless and we are over the edge, re-draw it as if it were at the bottom
						if ( Seamless && _currentPosition.Y < rect.Top )
							g.DrawImage( i, _currentPosition.X, _currentPosition.Y + rect.Height, i.Width, i.Height );
						break;

					case MotionDirection.HorizontalLeft:
						g.DrawImage( i, _currentPosition.X, _currentPosition.Y, i.Width, i.Height );
						
						// The copy shifted by one bar width fills in on the right whatever has
						// slid off the left edge.
						if ( Seamless && _currentPosition.X < rect.Left )
							g.DrawImage( i, _currentPosition.X + rect.Width, _currentPosition.Y, i.Width, i.Height );
						break;

					case MotionDirection.HorizontalRight:
					default:
						g.DrawImage( i, _currentPosition.X - i.Width, _currentPosition.Y, i.Width, i.Height );
						
						if ( Seamless && _currentPosition.X > rect.Width )
							g.DrawImage( i, _currentPosition.X - rect.Width - i.Width, _currentPosition.Y, i.Width, i.Height );

						break;
				}
			}
		}

		// ==============================================================================
		/// <summary>Re-init the _currentPosition </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		// ==============================================================================
		private void MotionBar_Resize(object sender, EventArgs e)
		{
	 		// The bitmap size depends on the paint rect, so it has to be rebuilt after a resize.
	 		_genBitmap = null;
			// Only in design mode is the indicator parked in the middle, so a static preview shows
			// it.
			if ( DesignMode )
			{
				Rectangle rect = GetPaintRect();

				if ( IsVertical )
					_currentPosition = new Point( 0, rect.Height / 2 );
				else
					_currentPosition = new Point( rect.Width / 2, 0 );
			}
			Invalidate();
		}
	}
}
