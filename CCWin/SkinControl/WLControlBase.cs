using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A control without a window of its own: it is drawn inside its owner, takes the owner's
    /// mouse and paint events while visible and enabled, and invalidates only its bounds there.
    /// Mouse events arrive for every point of the owner; the element tests its bounds itself.
    /// </summary>
    public abstract class WLControlBase
    {
        private readonly EventHandlerList events = new EventHandlerList();
        private Rectangle bounds;
        private bool visible = true;
        private bool enabled = true;

        protected WLControlBase(Control owner)
        {
            Owner = owner;
            owner.Paint += (s, e) => { if (visible && e.ClipRectangle.IntersectsWith(bounds)) PaintAll(e.Graphics, e.ClipRectangle); };
            owner.MouseDown += (s, e) => { if (Routed) OnMouseDown(e); };
            owner.MouseUp += (s, e) => { if (Routed) OnMouseUp(e); };
            owner.MouseMove += (s, e) => { if (Routed) OnMouseMove(e); };
            owner.MouseLeave += (s, e) => { if (Routed) OnMouseLeave(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0)); };
        }

        public event PaintEventHandler Paint;

        public Control Owner { get; private set; }

        protected EventHandlerList Events
        {
            get { return events; }
        }

        private bool Routed
        {
            get { return visible && enabled; }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                if (bounds == value) return;
                Rectangle old = bounds;
                bounds = value;
                if (old.Size != value.Size) OnSizeChanged(EventArgs.Empty);
                if (old.Location != value.Location) OnLocationChanged(EventArgs.Empty);
                Invalidate(Rectangle.Union(old, value));
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                Invalidate();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                OnEnabledChanged(EventArgs.Empty);
                Invalidate();
            }
        }

        public void Invalidate()
        {
            Invalidate(bounds);
        }

        public void Invalidate(Rectangle rect)
        {
            Owner.Invalidate(rect);
        }

        private void PaintAll(Graphics g, Rectangle clip)
        {
            OnPaintBackground(g, clip);
            OnPaintBorder(g, clip);
            OnPaintContent(g, clip);
            if (Paint != null) Paint(this, new PaintEventArgs(g, bounds));
        }

        protected virtual void OnPaintBackground(Graphics g, Rectangle clipRect) { }

        protected virtual void OnPaintBorder(Graphics g, Rectangle clipRect) { }

        protected virtual void OnPaintContent(Graphics g, Rectangle clipRect) { }

        protected virtual void OnMouseDown(MouseEventArgs e) { }

        protected virtual void OnMouseUp(MouseEventArgs e) { }

        protected virtual void OnMouseMove(MouseEventArgs e) { }

        protected virtual void OnMouseLeave(MouseEventArgs e) { }

        protected virtual void OnSizeChanged(EventArgs e) { }

        protected virtual void OnLocationChanged(EventArgs e) { }

        protected virtual void OnEnabledChanged(EventArgs e) { }
    }

    /// <summary>
    /// A windowless element holding windowless children in the same owner; its bounds are in
    /// owner coordinates.
    /// </summary>
    public abstract class WLContainerBase : WLControlBase
    {
        private readonly List<WLControlBase> controls = new List<WLControlBase>();

        protected WLContainerBase(Control owner) : base(owner)
        {
        }

        public List<WLControlBase> WLControls
        {
            get { return controls; }
        }

        protected Size CtlSize
        {
            get { return Bounds.Size; }
        }

        protected int CtlLeft
        {
            get { return Bounds.Left; }
        }

        protected int CtlTop
        {
            get { return Bounds.Top; }
        }
    }
}
