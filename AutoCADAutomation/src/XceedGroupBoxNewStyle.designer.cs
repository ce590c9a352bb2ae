using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using Xceed.Editors;

namespace AutoCADAutomation
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class XceedGroupBoxNewStyle : Control
    {
        private static readonly Size DefaultCornerSize = new Size( 4, 4 );
        private static readonly Color DefaultBorderColor = Color.FromArgb( 188, 188, 198 );
        private static readonly Font DefaultTextFont = new Font( "Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0 );
        private static readonly Color DefaultTextColor = Color.FromArgb( 216, 84, 2 );

        private Size  m_cornerSize  = DefaultCornerSize;
        private Color m_borderColor = DefaultBorderColor;
        private Font  m_textFont    = DefaultTextFont;
        private Color m_textColor   = DefaultTextColor;

        public XceedGroupBoxNewStyle()
        {
            this.SetStyle(
                ControlStyles.ContainerControl
              | ControlStyles.UserPaint
              | ControlStyles.ResizeRedraw
              | ControlStyles.SupportsTransparentBackColor,
                true );

            this.SetStyle( ControlStyles.Selectable, false );

            this.TabStop = false;
        }
       
        public Size CornerSize
        {
            get
            {
                return m_cornerSize;
            }
            set
            {
                m_cornerSize = value;
                this.Invalidate();
            }
        }

        private bool ShouldSerializeCornerSizeNewStyle()
        {
            return ( m_cornerSize != DefaultCornerSize );
        }

        private void ResetCornerSizeNewStyle()
        {
            m_cornerSize = DefaultCornerSize;
            this.Invalidate();
        }

        public Color BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
                this.Invalidate();
            }
        }

        private bool ShouldSerializeBorderColorNewStyle()
        {
            return ( m_borderColor != DefaultBorderColor );
        }

        private void ResetBorderColorNewStyle()
        {
            m_borderColor = DefaultBorderColor;
            this.Invalidate();
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        public Font TextFont
        {
            get
            {
                return m_textFont;
            }
            set
            {
                m_textFont = value;
                this.Invalidate();
            }
        }

        private bool ShouldSerializeTextFontNewStyle()
        {
            return !(m_textFont == DefaultTextFont);
        }

        private void ResetTextFontNewStyle()
        {
            m_textFont = DefaultTextFont;
            this.Invalidate();
        }

        public Color TextColor
        {
            get
            {
                return m_textColor;
            }
            set
            {
                m_textColor = value;
                this.Invalidate();
            }
        }

        private bool ShouldSerializeTextColorNewStyle()
        {
            return ( m_textColor != DefaultTextColor );
        }

        private void ResetTextColorNewStyle()
        {
            m_textColor = DefaultTextColor;
            this.Invalidate();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Rectangle bounds = this.ClientRectangle;
            int textOffset = (int)Math.Ceiling( this.Font.GetHeight( e.Graphics ) ) / 2;

            bounds.Y += textOffset;
            bounds.Height -= textOffset;

            bounds.Width--;
            bounds.Height--;

            GraphicsPath borderPath = new GraphicsPath();

            if ( m_cornerSize.Height > 0 && m_cornerSize.Width > 0 )
            {
                Size cornerSize = new Size( m_cornerSize.Width * 2, m_cornerSize.Height * 2 );

                borderPath.AddArc( bounds.X, bounds.Y, cornerSize.Width, cornerSize.Height, 180, 90 );
                borderPath.AddArc( bounds.Right - cornerSize.Width, bounds.Y, cornerSize.Width, cornerSize.Height, 270, 90 );
                borderPath.AddArc( bounds.Right - cornerSize.Width, bounds.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 0, 90 );
                borderPath.AddArc( bounds.X, bounds.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 90, 90 );
            }
            else
            {
                borderPath.AddRectangle( bounds );
            }

            borderPath.CloseFigure();

            bounds.Width++;
            bounds.Height++;

            Rectangle capmarginRectangle = Rectangle.Empty;

            using ( Brush textBrush = new SolidBrush( m_textColor ) )
            {
                int rectLeft = Math.Max( 10, this.CornerSize.Width + 3 );
                int rectRight = bounds.Width - ( rectLeft * 2 );

                if ( !string.IsNullOrEmpty( this.Text ) )
                {
                    SizeF size = e.Graphics.MeasureString( this.Text, m_textFont, rectRight );

                    capmarginRectangle = new Rectangle( ( rectLeft - 2 ), 0, (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );

                    e.Graphics.DrawString( this.Text, m_textFont, textBrush, capmarginRectangle );
                }
            }

            GraphicsContainer graphicsContainer = e.Graphics.BeginContainer();

            try
            {
                if ( capmarginRectangle.IsEmpty == false)
                {
                    capmarginRectangle.X += 2;
                    capmarginRectangle.Width -= 2;
                    capmarginRectangle.Inflate( 1, 0 );

                    e.Graphics.SetClip( capmarginRectangle, CombineMode.Exclude );
                }
                
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                using ( Pen borderPen = new Pen( m_borderColor, 1 ) )
                {
                    e.Graphics.DrawPath( borderPen, borderPath );
                }
            }
            finally
            {
                e.Graphics.EndContainer( graphicsContainer );
            }

            base.OnPaint( e );
        }
    }
}
