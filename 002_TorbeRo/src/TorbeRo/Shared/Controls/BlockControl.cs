/*
 * Draws one block of text in a window styled to let the parent's surface show around it.
 * Horizontal alignment comes from a StringFormat. Vertical alignment comes from m_rectangle, a
 * full-width band as tall as the measured text, which is recomputed when text, font, size or
 * visibility changes. Changes that alter the drawn area also invalidate the parent's region under
 * the control, and InitLayout hooks the parent's next paint once so the text is drawn again on top
 * of it.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

#endregion


namespace TorbeRo.Shared.Controls
{  
    public class BlockControl : Control
    {
        private ContentAlignment m_contentAlignment = ContentAlignment.TopLeft;
        /// <summary>
        /// Full-width band the text is drawn into, set at the top, middle or bottom of the client
        /// area by CalculateRectangle.
        /// </summary>
        private Rectangle        m_rectangle = new Rectangle(0, 0, 0, 0);
        private Color            m_foreColoreDisabled = SystemColors.GrayText;
        private StringFormat     m_stringFormat;
        private Container        components;

        public BlockControl()
        {
            InitializeComponent();
            m_stringFormat = new StringFormat(0, CultureInfo.CurrentUICulture.LCID);
            // Opaque stops background erasing, so only the text is painted over what the parent
            // drew.
            SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

         
        public ContentAlignment TextAlignment
        {
            get { return m_contentAlignment;}
            set
            {
                m_contentAlignment = value;
                SetStringFormatFromContentAlignment();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_stringFormat.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = SystemColors.Control;
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Sets only the horizontal alignment; the vertical part of m_contentAlignment is used by
        /// CalculateRectangle.
        /// </summary>
        private void SetStringFormatFromContentAlignment()
        {
            switch (m_contentAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    m_stringFormat.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    m_stringFormat.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    m_stringFormat.Alignment = StringAlignment.Far;
                    break;
            }
        }

        private void CalculateRectangle()
        {
            Graphics gr = CreateGraphics();

            // The client width is the wrap limit, so long text grows taller rather than wider.
            SizeF size = gr.MeasureString(Text, Font, ClientRectangle.Width);
            
            switch(m_contentAlignment) 
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    m_rectangle = new Rectangle(0, 0, ClientRectangle.Width, (int)size.Height);
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    // Centers the band vertically: with a client height of 50 and a measured
                    // height of 14.7, truncated to 14, the top is (50 - 14) / 2 = 18; bottom
                    // alignment would give 50 - 14 = 36.
                    m_rectangle = new Rectangle(0, (ClientRectangle.Height - (int)size.Height)/2, ClientRectangle.Width, (int)size.Height);
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    m_rectangle = new Rectangle(0, ClientRectangle.Height - (int)size.Height, ClientRectangle.Width, (int)size.Height);
                    break;
            }
            gr.Dispose();
        }
        /// <summary>
        /// Location and Size are in parent coordinates, so this invalidates exactly the parent area
        /// under the control, child controls included, letting the parent redraw what shows
        /// through.
        /// </summary>
        public virtual void RefreshParentArea()
        {
            if (Parent == null)
                return;

            Rectangle rc = new Rectangle(Location, Size);
            Parent.Invalidate(rc, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended style, under which siblings beneath
                // the window are painted first.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            SetStringFormatFromContentAlignment();
            CalculateRectangle();
            // InitLayout runs once the control is in a container, so Parent is set here; the
            // handler removes itself after one call.
            Parent.Paint +=new PaintEventHandler(OnParentPaint);
        }

        private void OnParentPaint(object sender, PaintEventArgs e)
        {
            // Repaints the text after the parent's first paint, then unhooks; a new delegate for
            // the same method and target compares equal, so it removes the earlier one.
            Invalidate();
            Parent.Paint -= new PaintEventHandler(OnParentPaint);
        }
                                             
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalculateRectangle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color color = ForeColor;
            
            // Disabled text uses GrayText instead of ForeColor; no background is drawn either way.
            if (!Enabled)
                color = m_foreColoreDisabled;

            using (SolidBrush brush = new SolidBrush(color))
                e.Graphics.DrawString(Text, Font, brush, m_rectangle, m_stringFormat);
        }
       
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);  
            // The parent is invalidated too, because with no background erase the old text stays
            // until the parent's surface covers it.
            RefreshParentArea();
            Invalidate();
        }

        
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            CalculateRectangle();
            RefreshParentArea();
            Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            RefreshParentArea();
            Invalidate();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            SetStringFormatFromContentAlignment();
            // Visibility, text and font changes can change the measured height, so the band is
            // recomputed before repainting.
            CalculateRectangle();
            RefreshParentArea();
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            SetStringFormatFromContentAlignment();
            CalculateRectangle();
            RefreshParentArea();
            Invalidate();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            RefreshParentArea();
            Invalidate();
        }
    }
}
