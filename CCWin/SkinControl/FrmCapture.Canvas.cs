/*
 * Handles drawing on a screen-capture selection. Shapes are drawn into a transparent overlay
 * bitmap (cursorBitmap) that matches the selection size, and text is drawn into the working
 * capture (captureBitmap). Snapshots saved by AddCaptureToList go into capturedBitmaps, which
 * painting and undo read. Releasing the mouse after a selection first creates both bitmaps and
 * shows the toolbar, so the drawing handlers depend on that step having happened. A right-click
 * release, or undo with no snapshots left, drops the drawing state. dragOrigin, anchorPoint and
 * isDragging are shared between the mouse handlers.
 */
namespace CCWin.SkinControl
{
    using CCWin;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class FrmCapture : Form
    {
        #region 裁剪

        private void CanvasMouseDown(object sender, MouseEventArgs e)
        {
            // anchorPoint holds the latest pointer position and is used as the arrow's end point
            // further down.
            this.anchorPoint = e.Location;
            Rectangle bounds = this.imageProcessBox.SelectedRectangle;
            // Shows a cross only when the pointer is inside a finished selection and a tool button
            // is enabled, and shows the default cursor only outside the selection. Otherwise the
            // cursor is left unchanged.
            if (bounds.Contains(e.Location) && this.AnyButtonEnabled() && this.imageProcessBox.IsDrawed)
            {
                this.Cursor = Cursors.Cross;
            }
            else
            {
                Rectangle selectedRectangle = this.imageProcessBox.SelectedRectangle;
                if (!selectedRectangle.Contains(e.Location))
                {
                    this.Cursor = Cursors.Default;
                }
            }
            if (this.imageProcessBox.IsStartDraw && this.mainPanel.Visible)
            {
                this.LayoutToolBar();
            }
            // Shape drawing needs a drag in progress and the overlay bitmap. The overlay exists
            // only after a release has finished the selection.
            if (!this.isDragging || (this.cursorBitmap == null))
            {
                return;
            }
            Graphics graphics = Graphics.FromImage(this.cursorBitmap);
            try
            {
                // Sets the stroke width for the chosen size, 1, 3 or 5 pixels. If both size
                // buttons are selected, the brush width of 5 wins because it is checked last.
                int penWidth = 1;
                if (this.btnLine.IsSelected)
                {
                    penWidth = 3;
                }
                if (this.btnBrush.IsSelected)
                {
                    penWidth = 5;
                }
                using (Pen pen = new Pen(this.colorBox.SelectedColor, penWidth))
                {
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    Rectangle selection = this.imageProcessBox.SelectedRectangle;
                    if (this.btnEllipse.IsSelected)
                    {
                        // Finds the top-left corner of the ellipse's bounding box as the smaller
                        // coordinate on each axis. For example, with dragOrigin (100,80), the
                        // pointer at (60,120) and the selection at (50,50), the ellipse is drawn
                        // at (10,30) with size 40x40 in overlay coordinates.
                        int x = e.X;
                        if ((x - this.dragOrigin.X) > 0)
                        {
                            x = this.dragOrigin.X;
                        }
                        int y = e.Y;
                        if ((y - this.dragOrigin.Y) > 0)
                        {
                            y = this.dragOrigin.Y;
                        }
                        // Each shape tool clears the overlay first, so only the current
                        // rubber-band shape shows while the pointer moves.
                        graphics.Clear(Color.Transparent);
                        graphics.DrawEllipse(pen, x - selection.Left, y - selection.Top, Math.Abs((int) (e.X - this.dragOrigin.X)), Math.Abs((int) (e.Y - this.dragOrigin.Y)));
                        this.imageProcessBox.Invalidate();
                    }
                    if (this.btnRectangle.IsSelected)
                    {
                        graphics.Clear(Color.Transparent);
                        int left = Math.Min(e.X, this.dragOrigin.X);
                        int top = Math.Min(e.Y, this.dragOrigin.Y);
                        graphics.DrawRectangle(pen, left - selection.Left, top - selection.Top, Math.Abs((int) (e.X - this.dragOrigin.X)), Math.Abs((int) (e.Y - this.dragOrigin.Y)));
                        this.imageProcessBox.Invalidate();
                    }
                    if (this.btnArrow.IsSelected)
                    {
                        graphics.Clear(Color.Transparent);
                        AdjustableArrowCap customEndCap = new AdjustableArrowCap(5f, 5f, true);
                        pen.CustomEndCap = customEndCap;
                        // Converts screen-form points to overlay coordinates by subtracting the
                        // selection's top-left corner. The arrow runs from dragOrigin to
                        // anchorPoint, which was set to the current pointer position above.
                        Point start = (Point) (new Size(this.dragOrigin) - new Size(selection.Location));
                        Point end = (Point) (new Size(this.anchorPoint) - new Size(selection.Location));
                        graphics.DrawLine(pen, start, end);
                        this.imageProcessBox.Invalidate();
                    }
                    // Freehand drawing does not clear the overlay. It adds one segment per call
                    // and then moves dragOrigin to the current point, so successive calls join
                    // into a continuous stroke.
                    if (this.arrowButton.IsSelected)
                    {
                        Point point = (Point) (new Size(this.dragOrigin) - new Size(selection.Location));
                        pen.LineJoin = LineJoin.Round;
                        graphics.DrawLine(pen, point, (Point) (new Size(e.Location) - new Size(selection.Location)));
                        this.dragOrigin = e.Location;
                        this.imageProcessBox.Invalidate();
                    }
                }
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        private void CanvasMouseUp(object sender, MouseEventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            // Right-click release cancels the capture. It clears the selection, disposes every
            // snapshot and both bitmaps, and hides the toolbar and the colour panel.
            if (e.Button == MouseButtons.Right)
            {
                this.Capture = false;
                this.imageProcessBox.ClearDraw();
                this.imageProcessBox.CanReset = false;
                this.capturedBitmaps.ForEach(bitmap => bitmap.Dispose());
                this.capturedBitmaps.Clear();
                this.captureBitmap?.Dispose();
                this.captureBitmap = null;
                this.cursorBitmap?.Dispose();
                this.cursorBitmap = null;
                this.DisableButtons();
                this.mainPanel.Visible = false;
                this.colorPanel.Visible = false;
            }
            // The first release after a finished selection shows the toolbar. It takes the
            // selected image as the working capture and creates an empty overlay of the same size
            // for the drawing tools.
            if (!this.imageProcessBox.IsDrawed)
            {
                this.Capture = false;
                this.imageProcessBox.CanReset = false;
            }
            else if (!this.mainPanel.Visible)
            {
                this.LayoutToolBar();
                this.mainPanel.Visible = true;
                this.captureBitmap = (Bitmap) this.imageProcessBox.GetResultBmp();
                this.cursorBitmap = new Bitmap(this.captureBitmap.Width, this.captureBitmap.Height);
            }
            // When the selection itself was moved, the working capture is taken again so that it
            // matches the new area.
            if ((this.imageProcessBox.Cursor == Cursors.SizeAll) && (this.dragOrigin != e.Location))
            {
                this.captureBitmap.Dispose();
                this.captureBitmap = (Bitmap) this.imageProcessBox.GetResultBmp();
            }
            if (!this.isDragging)
            {
                return;
            }
            // Frees the mouse from any clipping region set for the drag before the drag is ended.
            Cursor.Clip = Rectangle.Empty;
            this.isDragging = false;
            // A click without any movement records nothing, except with the freehand tool, where a
            // click still adds a snapshot.
            if ((e.Location == this.dragOrigin) && !this.arrowButton.IsSelected)
            {
                return;
            }
            this.AddCaptureToList();
        }

        private void OnPaintCanvas(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // Paints the newest snapshot and then the live overlay on top of it, both placed at
            // the selection's top-left corner.
            if (this.capturedBitmaps.Count > 0)
            {
                graphics.DrawImage(this.capturedBitmaps[this.capturedBitmaps.Count - 1], this.imageProcessBox.SelectedRectangle.Location);
            }
            if (this.cursorBitmap != null)
            {
                graphics.DrawImage(this.cursorBitmap, this.imageProcessBox.SelectedRectangle.Location);
            }
        }

        private void ValidateTextInput(object sender, CancelEventArgs e)
        {
            // Losing focus commits the text. Blank or whitespace-only input only hides the box and
            // empties it.
            this.inputTextBox.Visible = false;
            if (string.IsNullOrEmpty(this.inputTextBox.Text.Trim()))
            {
                this.inputTextBox.Text = "";
                return;
            }
            Graphics graphics = Graphics.FromImage(this.captureBitmap);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                using (SolidBrush brush = new SolidBrush(this.colorBox.SelectedColor))
                {
                    // The text is drawn at the text box's position relative to the selection, in
                    // the chosen colour and the box's current font. It is then saved as a
                    // snapshot.
                    graphics.DrawString(this.inputTextBox.Text, this.inputTextBox.Font, brush, (float) (this.inputTextBox.Left - this.imageProcessBox.SelectedRectangle.Left), (float) (this.inputTextBox.Top - this.imageProcessBox.SelectedRectangle.Top));
                }
                this.inputTextBox.Text = "";
                this.AddCaptureToList();
                this.imageProcessBox.Invalidate();
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        private void UpdateFontSize(object sender, EventArgs e)
        {
            // Font size follows the chosen size button, 10, 12 or 14 points. The brush button wins
            // if both are selected.
            int fontSize = 10;
            if (this.btnLine.IsSelected)
            {
                fontSize = 12;
            }
            if (this.btnBrush.IsSelected)
            {
                fontSize = 14;
            }
            // A new Font is only created when the size in points differs, so the FontChanged it
            // raises ends here.
            if (this.inputTextBox.Font.Size != fontSize)
            {
                this.inputTextBox.Font = new Font(this.Font.FontFamily, fontSize);
            }
        }

        private void ResizeTextInput(object sender, EventArgs e)
        {
            Size size = TextRenderer.MeasureText(this.inputTextBox.Text, this.inputTextBox.Font);
            // When the text measures as empty, the box falls back to 50 pixels wide and one line
            // high, so it stays visible and can still be clicked.
            this.inputTextBox.Size = size.IsEmpty ? new Size(50, this.inputTextBox.Font.Height) : size;
        }

        private void UndoLastStep(object sender, EventArgs e)
        {
            // Undo always clears the overlay first, which removes any shape that was not yet
            // recorded.
            Graphics graphics = Graphics.FromImage(this.cursorBitmap);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.Clear(Color.Transparent);
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            // Removes and disposes the newest snapshot. The working capture is then rebuilt as a
            // copy of the snapshot now on top, or from the selection when none are left; the copy
            // keeps the list entry separate from the working bitmap. For example, with three
            // snapshots, undo leaves two, and the working capture becomes a clone of the second.
            if (this.capturedBitmaps.Count > 0)
            {
                this.capturedBitmaps[this.capturedBitmaps.Count - 1].Dispose();
                this.capturedBitmaps.RemoveAt(this.capturedBitmaps.Count - 1);
                this.captureBitmap.Dispose();
                if (this.capturedBitmaps.Count > 0)
                {
                    this.captureBitmap = this.capturedBitmaps[this.capturedBitmaps.Count - 1].Clone() as Bitmap;
                }
                else
                {
                    this.captureBitmap = (Bitmap) this.imageProcessBox.GetResultBmp();
                }
                this.imageProcessBox.Invalidate();
            }
            else
            {
                // With no snapshots left, undo leaves drawing mode. It clears the selection and
                // hides both panels, but unlike a right-click it does not dispose the bitmaps.
                this.Capture = false;
                this.imageProcessBox.ClearDraw();
                this.imageProcessBox.CanReset = false;
                this.mainPanel.Visible = false;
                this.colorPanel.Visible = false;
            }
        }

        #endregion
    }
}
