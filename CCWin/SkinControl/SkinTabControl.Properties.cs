/*
 * Exposes the designer-visible skinning settings of the tab control: header and page images,
 * nine-grid regions, text colours and alignment, arrow colours, corner radius and tab-switch
 * animation. Nearly every setter stores its value in a private field declared elsewhere in the
 * class and then requests a repaint through either InvalidateControl(this) or
 * InvalidateWithChildren(this, true), so the painting code picks up the change on the next paint.
 * The boolean Palace switches repaint only when the value actually changes, while the image,
 * colour and rectangle setters repaint on every assignment. Several properties are backed by
 * fields whose names differ from the property names, so any change must follow the field each
 * property actually reads and writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// 标签背景
        /// </summary>
        [Category("Head"), Description("标签背景")]
        public Image HeadBack
        {
            get
            {
                return headBack;
            }
            set
            {
                // No null check is made, and assigning the same image again still triggers a
                // repaint.
                headBack = value;
                InvalidateControl(this);
            }
        }

        [Category("Head"), Description("Head是否开启九宫绘图"), DefaultValue(typeof(bool), "false")]
        public bool HeadPalace
        {
            get { return headPalace; }
            set
            {
                // Comparing first skips the repaint when the assigned value equals the stored one.
                if (headPalace != value)
                {
                    headPalace = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// Head九宫绘画区域
        /// </summary>
        [Category("Head"), Description("Head九宫绘画区域"), DefaultValue(typeof(Rectangle), "10,10,10,10")]
        public Rectangle HeadBackRectangle
        {
            get { return headBackRectangle; }
            // Any rectangle is accepted, including empty or negative sizes, and every assignment
            // repaints.
            set { headBackRectangle = value; InvalidateControl(this); }
        }

        [Category("Page"), Description("Page是否开启九宫绘图"), DefaultValue(typeof(bool), "false")]
        public bool PagePalace
        {
            get { return pagePalace; }
            set
            {
                if (pagePalace != value)
                {
                    pagePalace = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// Page九宫绘画区域
        /// </summary>
        [Category("Page"), Description("Page九宫绘画区域"), DefaultValue(typeof(Rectangle), "10,10,10,10")]
        public Rectangle PageBackRectangle
        {
            // The value is kept in the closeButtonBounds field, so any code that reads or writes
            // that field shares this property's value.
            get { return closeButtonBounds; }
            set { closeButtonBounds = value; InvalidateControl(this); }
        }

        /// <summary>
        /// PageArrow菜单箭头悬浮时背景
        /// </summary>
        [Category("PageArrow"), Description("PageArrow菜单箭头悬浮时背景")]
        public Image PageArrowHover
        {
            get
            {
                return pageArrowHover;
            }
            set
            {
                pageArrowHover = value;
                // The arrow image setters repaint through InvalidateWithChildren(this, true)
                // rather than InvalidateControl(this).
                InvalidateWithChildren(this, true);
            }
        }

        /// <summary>
        /// PageArrow菜单箭头按下时背景
        /// </summary>
        [Category("PageArrow"), Description("PageArrow菜单箭头按下时背景")]
        public Image PageArrowDown
        {
            get
            {
                return pageArrowDown;
            }
            set
            {
                pageArrowDown = value;
                InvalidateWithChildren(this, true);
            }
        }

        [Category("PageArrow"), Description("PageArrow菜单箭头是否显示"), DefaultValue(true)]
        public bool PageArrowVisble
        {
            // This property is backed by hasCustomIcon. DefaultValue(true) only tells the designer
            // what counts as the default and does not set the field, so the runtime default
            // depends on how hasCustomIcon is initialised.
            get { return hasCustomIcon; }
            set
            {
                // Unlike the Palace switches, there is no change check here, so assigning the
                // current value still repaints.
                hasCustomIcon = value;
                InvalidateWithChildren(this, true);
            }
        }

        [Category("PageArrow"), Description("PageArrow是否开启九宫绘图"), DefaultValue(typeof(bool), "false")]
        public bool PageArrowPalace
        {
            // This switch is backed by the isFocused field, which is read and written only through
            // this property in the code shown here.
            get { return isFocused; }
            set
            {
                if (isFocused != value)
                {
                    isFocused = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// PageArrow九宫绘画区域
        /// </summary>
        [Category("PageArrow"), Description("PageArrow九宫绘画区域"), DefaultValue(typeof(Rectangle), "4,4,4,4")]
        public Rectangle PageArrowRectangle
        {
            get { return pageArrowRectangle; }
            // As with the other nine-grid rectangles, the value is stored unchecked; the designer
            // default is 4,4,4,4.
            set { pageArrowRectangle = value; InvalidateControl(this); }
        }

        /// <summary>
        /// Page标签默认时字体色
        /// </summary>
        [Category("PageTxt"), Description("Page标签默认时字体色"), DefaultValue(typeof(Color), "0,0,0")]
        public Color PageNormlTxtColor
        {
            // Each of the three text colours is stored in its own field. Nothing here keeps them
            // consistent, so each colour must be set separately.
            get { return pageNormalTxtColor; }
            set { pageNormalTxtColor = value; InvalidateWithChildren(this, true); }
        }

        /// <summary>
        /// Page标签悬浮时字体色
        /// </summary>
        [Category("PageTxt"), Description("Page标签悬浮时字体色"), DefaultValue(typeof(Color), "0,0,0")]
        public Color PageHoverTxtColor
        {
            get { return pageHoverTxtColor; }
            set { pageHoverTxtColor = value; InvalidateWithChildren(this, true); }
        }

        /// <summary>
        /// Page标签按下时字体色
        /// </summary>
        [Category("PageTxt"), Description("Page标签按下时字体色"), DefaultValue(typeof(Color), "0,0,0")]
        public Color PageDownTxtColor
        {
            get { return pageDownTxtColor; }
            set { pageDownTxtColor = value; InvalidateWithChildren(this, true); }
        }

        /// <summary>
        /// Page标签默认背景
        /// </summary>
        [Category("PageBack"), Description("Page标签默认背景")]
        public Image PageNorml
        {
            get
            {
                // The normal, hover and down background images are independent fields. A null
                // image is stored as given.
                return pageNormal;
            }
            set
            {
                pageNormal = value;
                InvalidateWithChildren(this, true);
            }
        }

        /// <summary>
        /// Page标签悬浮时背景
        /// </summary>
        [Category("PageBack"), Description("Page标签悬浮时背景")]
        public Image PageHover
        {
            get
            {
                return pageHover;
            }
            set
            {
                pageHover = value;
                InvalidateWithChildren(this, true);
            }
        }

        /// <summary>
        /// Page标签按下时背景
        /// </summary>
        [Category("PageBack"), Description("Page标签按下时背景")]
        public Image PageDown
        {
            get
            {
                return pageDown;
            }
            set
            {
                pageDown = value;
                InvalidateWithChildren(this, true);
            }
        }

        /// <summary>
        /// 选项卡的圆角弧度
        /// </summary>
        [Category("Page")]
        [Description("选项卡的圆角弧度")]
        [DefaultValue(typeof(int), "6")]
        public int Radius
        {
            get { return cornerRadius; }
            // Values below 1 are clamped, so 0 and -5 both become 1, while 6 stays 6. The painting
            // code therefore never receives a radius below 1 from this setter.
            set { cornerRadius = (value < 1) ? 1 : value; InvalidateWithChildren(this, true); }
        }

        /// <summary>
        /// 指定选项卡上图像与文本的对齐方式
        /// </summary>
        [Category("Page")]
        [Description("指定选项卡上图像与文本的对齐方式")]
        [DefaultValue(typeof(ePageImagePosition), "Overlay")]
        public ePageImagePosition PageImagePosition { get { return imagePosition; } set { imagePosition = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 将在选项卡标签上显示的文本的对齐方式
        /// </summary>
        [Category("Page")]
        [Description("将在选项卡标签上显示的文本的对齐方式")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment PageTextAlign { get { return pageTextAlign; } set { pageTextAlign = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 动画效果控制
        /// </summary>
        [Category("Skin"), Description("动画效果控制")]
        public AnimationType AnimatorType
        {
            get
            {
                // There is no backing field of its own. The current type is read from the animator
                // object on every get.
                return GetAnimationType(GetAnimator());
            }
            set
            {
                // When AnimationStart is false, the assigned value is discarded silently. Set
                // AnimationStart to true before assigning AnimatorType.
                if (AnimationStart)
                {
                    // SetAnimationType is called only when the requested type differs from the
                    // current one.
                    if (value != GetAnimationType(GetAnimator()))
                    {
                        SetAnimationType(GetAnimator(), value);
                    }
                }
            }
        }

        /// <summary>
        /// 是否开启动画切换效果
        /// </summary>
        [Category("Skin"), Description("是否开启动画切换效果"), DefaultValue(typeof(bool), "false")]
        public bool AnimationStart
        {
            get { return animationStart; }
            set
            {
                // Changing this flag triggers no repaint; here it only gates AnimatorType's
                // setter.
                if (animationStart != value)
                {
                    animationStart = value;
                }
            }
        }

        /// <summary>
        /// 选项卡标签的背景色
        /// </summary>
        [Category("Page"), Description("选项卡标签的背景色"), DefaultValue(typeof(Color), "166, 222, 255")]
        public Color PageBaseColor { get { return pageBaseColor; } set { pageBaseColor = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 控件背景色
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Transparent")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Color BackColor
        {
            get { return backColor; }
            // The colour goes into the backColor field rather than base.BackColor, so the base
            // control's own BackColor is not updated by this setter.
            set { backColor = value; InvalidateWithChildren(this, true); }
        }

        /// <summary>
        /// The override exists to attach attributes: Browsable(true) shows the property in the
        /// Properties window, and Visible serialization writes its value into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override Image BackgroundImage
        {
            // Both the get and the set go to the base property.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// These attributes make the inherited layout browsable and serialized in the same way as
        /// BackgroundImage.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override ImageLayout BackgroundImageLayout
        {
            // Like BackgroundImage, the layout is read and written through the base property.
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        [Category("Page"), Description("边框颜色"), DefaultValue(typeof(Color), "23, 169, 254")]
        public Color PageBorderColor { get { return hoverTabColor; } set { hoverTabColor = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 左右选项卡的箭头颜色
        /// </summary>
        [Category("Arrow"), Description("左右选项卡的箭头颜色"), DefaultValue(typeof(Color), "0, 79, 125")]
        public Color ArrowColor { get { return arrowColor; } set { arrowColor = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 左右选项卡的箭头边框颜色
        /// </summary>
        [Category("Arrow"), Description("左右选项卡的箭头边框颜色"), DefaultValue(typeof(Color), "23, 169, 254")]
        public Color ArrowBorderColor { get { return arrowBorderColor; } set { arrowBorderColor = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// 左右选项卡的箭头背景色
        /// </summary>
        [Category("Arrow"), Description("左右选项卡的箭头背景色"), DefaultValue(typeof(Color), "166, 222, 255")]
        public Color ArrowBaseColor { get { return arrowBaseColor; } set { arrowBaseColor = value; InvalidateWithChildren(this, true); } }

        /// <summary>
        /// Forwards to FindUpDownHandle. Being internal, it is reachable from other types in the
        /// same assembly.
        /// </summary>
        internal IntPtr GetNativeHandle() { return FindUpDownHandle(); }

        public override Rectangle DisplayRectangle
        {
            get
            {
                // Starts from the base display area so that only the 4-pixel margins below are
                // changed.
                Rectangle rect = base.DisplayRectangle;
                // Each side grows by 4 pixels, so pages fill the border area. For example, a base
                // rectangle of (4, 30, 200, 100) becomes (0, 26, 208, 108).
                return new Rectangle(rect.Left - 4, rect.Top - 4, rect.Width + 8, rect.Height + 8);
            }
        }
    }
}
