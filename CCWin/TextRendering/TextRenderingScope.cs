/*
 * Temporarily switches a Graphics object's text rendering hint and restores the earlier hint on
 * disposal, so a using block limits the change to the text drawn inside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TextRendering {
    internal class TextRenderingScope : IDisposable {
        private readonly Graphics graphics;
        private readonly System.Drawing.Text.TextRenderingHint previousHint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingScope(Graphics graphics) : this(graphics, System.Drawing.Text.TextRenderingHint.AntiAlias) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingScope(Graphics graphics, System.Drawing.Text.TextRenderingHint renderingHint) {
            this.graphics = graphics;
            // Read before the overwrite so Dispose can put the caller's hint back.
            previousHint = graphics.TextRenderingHint;
            graphics.TextRenderingHint = renderingHint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() {
            // Restores the hint captured at construction, so a second Dispose call just reapplies
            // it.
            graphics.TextRenderingHint = previousHint;
        }
    }
}
