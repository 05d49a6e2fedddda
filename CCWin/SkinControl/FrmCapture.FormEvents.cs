/*
 * Event handlers for the capture form. Closing releases the mouse hook and disposes the bitmaps,
 * while loading and showing reset the cursor to the default. Two panels get a one-pixel steel-blue
 * border. The cancel paths set DialogResult.Cancel before closing, and a color-change event
 * recolors the input text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace CCWin.SkinControl
{
    public  partial class FrmCapture : System.Windows.Forms.Form
    {
        private void OnClosingUnhookMouse(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(mouseHook);
            DisposeBitmaps();
        }

        private void OnLoadResetCursor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void OnClosingReleaseHook(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(mouseHook);
            DisposeBitmaps();
        }

        private void OnShownResetCursor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void PaintPreviewBorder(object sender, PaintEventArgs e)
        {
            // Width and height are reduced by one because DrawRectangle covers one pixel more than
            // its size, which keeps the border inside the panel.
            e.Graphics.DrawRectangle((Pen)GetSteelBluePen(), 0, 0, GetControlWidth(mainPanel) - 1, mainPanel.Height - 1);
        }

        private void PaintOverlayBorder(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle((Pen)GetSteelBluePen(), 0, 0, GetControlWidth(colorPanel) - 1, colorPanel.Height - 1);
        }

        private void HandleCancelClick(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so code that opened the form with ShowDialog reads
            // Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void HandleColorChanged(object sender, ColorChangedEventArgs e)
        {
            inputTextBox.ForeColor = GetChangedColor(e);
        }

        private void DisableCapture()
        {
            // Disabling the form stops input to it and all its child controls.
            this.Enabled = false;
        }

        private void CancelCapture()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
