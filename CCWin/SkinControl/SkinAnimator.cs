using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>How an animation runs: its speed and whether only the changed pixels move.</summary>
    public class Animation
    {
        /// <summary>Higher is slower: the slide takes 10 x TimeCoeff steps.</summary>
        public float TimeCoeff { get; set; } = 1f;
        public bool AnimateOnlyDifferences { get; set; }
    }

    /// <summary>
    /// Animates a change of a control's area: BeginUpdateSync takes a picture of the area before
    /// the change, and once the attached control has changed (a tab control's selection) the old
    /// picture slides out while the new one slides in, over the area (over the new page, for a tab
    /// control).
    /// </summary>
    public class SkinAnimator : IDisposable
    {
        private readonly Timer timer = new Timer();
        private Control control;
        private Rectangle clip;
        private Bitmap before, after;
        private Animation animation;
        private Control overlay;
        private Control host;
        private int frame, frames;

        public SkinAnimator()
        {
            DefaultAnimation = new Animation();
            Interval = 10;
            timer.Tick += Step;
        }

        public AnimationType AnimationType { get; set; }
        public Animation DefaultAnimation { get; private set; }

        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        /// <summary>Slides the area each time the tab control's selection changes.</summary>
        public void Attach(TabControl tabControl)
        {
            tabControl.SelectedIndexChanged += (s, e) => Play();
        }

        /// <summary>Takes the picture of the area before it changes (animation null: the default one).</summary>
        public void BeginUpdateSync(Control control, bool parallel, Animation animation, Rectangle clipRectangle)
        {
            this.control = control;
            this.animation = animation ?? DefaultAnimation;
            clip = Rectangle.Intersect(clipRectangle, control.ClientRectangle);
            before = clip.Width > 0 && clip.Height > 0 ? Picture() : null;
        }

        private Bitmap Picture()
        {
            var whole = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(whole, new Rectangle(Point.Empty, control.Size));
            Bitmap area = whole.Clone(clip, whole.PixelFormat);
            whole.Dispose();
            return area;
        }

        private void Play()
        {
            if (before == null || control == null || overlay != null)
                return;
            control.Update();
            after = Picture();
            frames = Math.Max(1, (int)(10 * animation.TimeCoeff));
            frame = 0;
            // The slide covers the area from inside it: a tab control takes only pages as children.
            host = (control as TabControl)?.SelectedTab ?? control;
            overlay = new Overlay(this) { Dock = DockStyle.Fill };
            host.Controls.Add(overlay);
            overlay.BringToFront();
            timer.Start();
        }

        private void Step(object sender, EventArgs e)
        {
            if (++frame < frames)
            {
                overlay.Invalidate();
                return;
            }
            timer.Stop();
            host.Controls.Remove(overlay);
            overlay.Dispose();
            overlay = null;
            before.Dispose();
            before = null;
            after.Dispose();
        }

        private void Paint(Graphics g)
        {
            bool horizontal = AnimationType == AnimationType.HorizSlide;
            int size = horizontal ? clip.Width : clip.Height;
            int offset = size * frame / frames;
            g.DrawImage(before, horizontal ? -offset : 0, horizontal ? 0 : -offset, clip.Width, clip.Height);
            g.DrawImage(after, horizontal ? size - offset : 0, horizontal ? 0 : size - offset, clip.Width, clip.Height);
        }

        public void Dispose()
        {
            timer.Dispose();
            before?.Dispose();
        }

        private class Overlay : Control
        {
            private readonly SkinAnimator animator;

            public Overlay(SkinAnimator animator)
            {
                this.animator = animator;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                animator.Paint(e.Graphics);
            }
        }
    }
}
