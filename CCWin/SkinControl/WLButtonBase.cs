/*
 * Runs a push-button state machine for a lightweight control that is painted inside an owner
 * Control. Mouse events move State among Normal, Hover, Pressed and PressLeave. A click is raised
 * only when a press that began inside Bounds is also released inside them. m_bCapture records
 * whether the current press started inside Bounds. Changing State or Text repaints only the
 * button's own bounds.
 */
using CCWin.SkinClass;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public abstract class WLButtonBase : WLControlBase
    {
        /// <summary>
        /// True from a mouse-down inside Bounds until the next mouse-up or leave. It decides
        /// between Pressed and PressLeave and gates OnClick.
        /// </summary>
        private bool m_bCapture;
        private SkinButtonState m_State;
        private string m_Text;

        public WLButtonBase(Control owner) : base(owner)
        {
        }

        /// <summary>
        /// Empty hook that subclasses override to react to a completed click.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle bounds = base.Bounds;
            // A press outside Bounds clears capture, so the matching mouse-up cannot click.
            if (!bounds.Contains(e.Location))
            {
                this.m_bCapture = false;
                return;
            }
            this.State = SkinButtonState.Pressed;
            this.m_bCapture = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.State = SkinButtonState.Normal;
            this.m_bCapture = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Rectangle bounds = base.Bounds;
            if (bounds.Contains(e.Location))
            {
                if (this.State == SkinButtonState.Normal)
                {
                    // While the owner holds mouse capture, the button stays Normal instead of
                    // showing hover.
                    if (!base.Owner.Capture)
                    {
                        this.State = SkinButtonState.Hover;
                    }
                    return;
                }
                // Dragging back inside during a captured press restores Pressed.
                if (this.State == SkinButtonState.PressLeave)
                {
                    this.State = SkinButtonState.Pressed;
                }
            }
            else
            {
                // Without a captured press, moving outside simply returns the button to Normal.
                if (!this.m_bCapture)
                {
                    this.State = SkinButtonState.Normal;
                    return;
                }
                this.State = SkinButtonState.PressLeave;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Rectangle bounds = base.Bounds;
            if (bounds.Contains(e.Location))
            {
                this.State = SkinButtonState.Hover;
                // Example: down inside sets Pressed, moving out gives PressLeave, moving back
                // gives Pressed, and releasing inside gives Hover and fires OnClick.
                if (this.m_bCapture)
                {
                    this.OnClick(EventArgs.Empty);
                }
            }
            else
            {
                this.State = SkinButtonState.Normal;
            }
            this.m_bCapture = false;
        }

        public bool Capture
        {
            get
            {
                return this.m_bCapture;
            }
        }

        public SkinButtonState State
        {
            get
            {
                return this.m_State;
            }
            set
            {
                // Skipping equal values avoids redundant invalidation and repainting.
                if (value != this.m_State)
                {
                    this.m_State = value;
                    base.Invalidate(base.Bounds);
                }
            }
        }

        public string Text
        {
            get
            {
                return this.m_Text;
            }
            set
            {
                if (this.m_Text != value)
                {
                    this.m_Text = value;
                    base.Invalidate(base.Bounds);
                }
            }
        }
    }
}
