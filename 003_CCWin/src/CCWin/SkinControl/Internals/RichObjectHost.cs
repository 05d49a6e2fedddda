using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCWin.SkinControl.Internals
{
    /// <summary>An embedded object: its character position, its IUnknown and the user tag it was inserted with.</summary>
    public struct REOBJECT
    {
        public int posistion;
        public IntPtr poleobj;
        public uint dwUser;
    }

    /// <summary>
    /// Embeds controls in a rich text box, the way a rich edit holds OLE objects: each object
    /// takes one character of the text at its position, an em space set in a font whose em is
    /// the control's width so that it makes the control's room in the line, and is shown as a
    /// child control placed over that character. The objects are listed in text order with their current
    /// positions, their IUnknown (which gives the control back) and their user tag; an object
    /// whose character is gone from the text is dropped. This managed host runs alike on Windows
    /// and under Mono, which has no rich-edit OLE interface.
    /// </summary>
    public class RichObjectHost
    {
        public const char ObjectChar = '\u2003';

        private readonly RichTextBox owner;
        private readonly List<Entry> entries = new List<Entry>();

        private class Entry
        {
            public Control Control;
            public uint User;
        }

        public RichObjectHost(RichTextBox owner)
        {
            this.owner = owner;
            owner.TextChanged += (s, e) => Layout();
            owner.VScroll += (s, e) => Layout();
            owner.HScroll += (s, e) => Layout();
            owner.Resize += (s, e) => Layout();
        }

        /// <summary>Inserts the control at the caret with no user tag.</summary>
        public void ForInsertControl(Control control)
        {
            InsertControl(control, owner.SelectionStart, 0);
        }

        public void InsertControl(Control control, int position, uint dwUser)
        {
            position = Math.Max(0, Math.Min(position, owner.TextLength));
            int before = 0;
            string text = owner.Text;
            for (int i = 0; i < position && i < text.Length; i++)
                if (text[i] == ObjectChar)
                    before++;
            Sync();
            entries.Insert(Math.Min(before, entries.Count), new Entry { Control = control, User = dwUser });
            owner.Controls.Add(control);
            owner.Select(position, 0);
            owner.SelectedText = ObjectChar.ToString();
            owner.Select(position, 1);
            owner.SelectionFont = new Font(owner.Font.FontFamily, Math.Max(1, control.Width), GraphicsUnit.Pixel);
            owner.Select(position + 1, 0);
            Layout();
        }

        public List<REOBJECT> GetObjectList()
        {
            Sync();
            var list = new List<REOBJECT>();
            string text = owner.Text;
            int k = 0;
            for (int i = 0; i < text.Length && k < entries.Count; i++)
                if (text[i] == ObjectChar)
                {
                    list.Add(new REOBJECT { posistion = i, poleobj = Marshal.GetIUnknownForObject(entries[k].Control), dwUser = entries[k].User });
                    k++;
                }
            return list;
        }

        /// <summary>Drops the objects whose characters were removed from the text (from the end).</summary>
        private void Sync()
        {
            int count = 0;
            foreach (char c in owner.Text)
                if (c == ObjectChar)
                    count++;
            while (entries.Count > count)
            {
                Entry gone = entries[entries.Count - 1];
                entries.RemoveAt(entries.Count - 1);
                owner.Controls.Remove(gone.Control);
            }
        }

        private void Layout()
        {
            Sync();
            string text = owner.Text;
            int k = 0;
            for (int i = 0; i < text.Length && k < entries.Count; i++)
                if (text[i] == ObjectChar)
                    entries[k++].Control.Location = owner.GetPositionFromCharIndex(i);
        }
    }
}
