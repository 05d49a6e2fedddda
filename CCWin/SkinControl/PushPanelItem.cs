/*
 * Paints and controls one collapsible item of a SkinPushPanel, which it reaches through the owner
 * link set by SetOwnerPushPanel. Expand and Collapse pass the request to that owner, and the
 * owner's ImageStyle, ExpandImage and CollapseImage decide the caption indicator. The caption is
 * drawn in layers: a gradient background picked by caption state, then the text, then an image or
 * an arrow chosen by IsExpanded, then the border. DrawCaptionText reads the owner without a null
 * check, so the owner link is expected to be set before the caption is painted. Several inherited
 * layout and appearance properties are re-declared only to hide them from the designer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxItem(false)]
    [Designer(typeof(PushPanelDesign.PushPanelDesigner))]
    [DefaultProperty("Text")]
    [DefaultEvent("CaptionClick")]
    [DesignTimeVisible(false)]
    public partial class PushPanelItem : SkinCaptionPanel
    {
        /// <summary>
        /// Owning panel; while it is null, Expand and Collapse do nothing.
        /// </summary>
        private SkinPushPanel _owner;

        /// <summary>
        /// Selects ExpandImage or CollapseImage and an Up or Down arrow when the caption is drawn;
        /// only code in this assembly can change it.
        /// </summary>
        private bool _isExpanded;

        [Browsable(false)]
        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            internal set
            {
                this._isExpanded = value;
            }
        }

        /// <summary>
        /// These overrides only pass values through to the base class; their attributes hide them
        /// from the property grid and from code completion.
        /// </summary>
        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
            }
        }

        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int CaptionHeight
        {
            get
            {
                return base.CaptionHeight;
            }
            set
            {
                base.CaptionHeight = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override CaptionStyle CaptionStyle
        {
            get
            {
                return base.CaptionStyle;
            }
            set
            {
                base.CaptionStyle = value;
            }
        }

        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShowBorder
        {
            get
            {
                return base.ShowBorder;
            }
            set
            {
                base.ShowBorder = value;
            }
        }

        [System.ComponentModel.Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        /// <summary>
        /// Declared with new rather than override so the designer neither shows nor serializes
        /// position and size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        protected override CCWin.SkinClass.ControlState CaptionState
        {
            get
            {
                return base.CaptionState;
            }
            // Repaints only the caption area, and only when the state really changes, so assigning
            // the same state again costs no redraw.
            set
            {
                if (value != base.CaptionState)
                {
                    base.CaptionState = value;
                    base.Invalidate(this.CaptionRect);
                }
            }
        }

        internal SkinPushPanel GetOwnerPushPanel()
        {
            return this._owner;
        }

        internal void SetOwnerPushPanel(SkinPushPanel value)
        {
            this._owner = value;
        }

        /// <summary>
        /// Asks the owner to expand this item rather than setting IsExpanded directly.
        /// </summary>
        public void Expand()
        {
            if (this.GetOwnerPushPanel() != null)
            {
                this.GetOwnerPushPanel().ExpandItem(this);
            }
        }

        public void Collapse()
        {
            if (this.GetOwnerPushPanel() != null)
            {
                this.GetOwnerPushPanel().CollapseItem(this);
            }
        }

        protected override void OnCaptionMouseClick(MouseEventArgs e)
        {
            // A left click focuses the item before the base click handling runs.
            if (e.Button == MouseButtons.Left)
            {
                this.Focus();
            }
            base.OnCaptionMouseClick(e);
        }

        protected override void OnPaintCaption(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = this.CaptionRect;
            LinearGradientMode mode = LinearGradientMode.Vertical;
            RoundStyle style = RoundStyle.All;
            Color baseColor;
            // Pressed and Hover have their own back colours; every other state uses the normal
            // colour.
            switch (this.CaptionState)
            {
                case ControlState.Pressed:
                    baseColor = base.ColorTable.CaptionBackPressed;
                    break;

                case ControlState.Hover:
                    baseColor = base.ColorTable.CaptionBackHover;
                    break;

                default:
                    baseColor = base.ColorTable.CaptionBackNormal;
                    break;
            }
            // Anti-aliasing is scoped to the background only; text and border are drawn after the
            // block ends.
            using (new SmoothingModeGraphics(g))
            {
                CCWin.SkinClass.RenderHelper.RenderBackgroundInternal(g, rect, baseColor, base.ColorTable.Border, Color.White, style, base.Radius, true, true, mode);
            }
            this.DrawCaptionText(g, rect);
            this.DrawBorder(g, base.ClientRectangle);
        }

        private void DrawCaptionText(Graphics g, Rectangle rect)
        {
            Rectangle imageRect = Rectangle.Empty;
            Rectangle textRect = Rectangle.Empty;
            int borderWidth = base.BorderWidth;
            // Leaves 3 pixels above and below the image: a caption height of 24 gives an 18-pixel
            // square drawn at rect.Y + 3.
            int imageSize = this.CaptionHeight - 6;
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            bool rightToLeft = base.RightToLeft == RightToLeft.Yes;
            SkinPushPanel owner = this.GetOwnerPushPanel();
            bool hasImage = owner.ImageStyle == CaptionImageStyle.Draw || owner.ImageStyle == CaptionImageStyle.Image;
            if (rightToLeft)
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            if (hasImage)
            {
                imageRect = new Rectangle(borderWidth, rect.Y + 3, imageSize, imageSize);
            }
            else
            {
                // With no image, the rectangle keeps zero width and X is borderWidth - 3, so
                // imageRect.Right + 3 equals borderWidth and the text starts right at the border
                // (borderWidth 1 gives X -2 and text at 1).
                imageRect.X = borderWidth - 3;
            }
            // Text fills the width left after the image and its gap, minus the right border: width
            // 200, border 1 and an 18-pixel image give text X 22 and width 177.
            textRect = new Rectangle(imageRect.Right + 3, rect.Y, rect.Width - (imageRect.Right + 3) - borderWidth, rect.Height);
            if (rightToLeft)
            {
                // Mirrors the left-to-right layout across the caption: with rect.Right 200 the
                // image moves from 1–19 to 181–199 and the text from 22–199 to 1–178.
                imageRect.X = rect.Right - imageRect.Right;
                textRect.X = rect.Right - textRect.Right;
            }
            // Text is always centred vertically; only the horizontal part of TextAlign is used.
            format.LineAlignment = StringAlignment.Center;
            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            // Empty or null text draws nothing, but the indicator below is still drawn.
            if (!string.IsNullOrEmpty(base.Text))
            {
                using (Brush brush = new SolidBrush(base.ColorTable.CaptionFore))
                {
                    g.DrawString(base.Text, base.CaptionFont, brush, textRect, format);
                }
            }
            format.Dispose();
            // NoImage-style captions stop here, after the text.
            if (!hasImage)
            {
                return;
            }
            if (owner.ImageStyle == CaptionImageStyle.Image)
            {
                // A missing image for the current state just leaves the slot empty; otherwise the
                // whole image is scaled into the square slot.
                Image image = this._isExpanded ? owner.ExpandImage : owner.CollapseImage;
                if (image != null)
                {
                    g.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
            }
            else
            {
                // The arrow points up when the item is expanded and down when it is collapsed.
                ArrowDirection direction = this._isExpanded ? ArrowDirection.Up : ArrowDirection.Down;
                using (new SmoothingModeGraphics(g))
                {
                    using (Brush brush = new SolidBrush(base.ColorTable.CaptionFore))
                    {
                        CCWin.SkinClass.RenderHelper.RenderArrowInternal(g, imageRect, direction, brush);
                    }
                }
            }
        }
    }
}
