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
    /// child control placed over that character. Each object keeps its own character position,
    /// moved by every edit of the text before it; an object whose character is removed is dropped.
    /// The objects are listed in text order with their current positions, their IUnknown (which
    /// gives the control back) and their user tag. This managed host runs alike on Windows and
    /// under Mono, which has no rich-edit OLE interface.
    /// </summary>
    public class RichObjectHost
    {
        public const char ObjectChar = '\u2003';

        private readonly RichTextBox owner;
        private readonly List<Entry> entries = new List<Entry>();
        private string text = "";

        private class Entry
        {
            public Control Control;
            public uint User;
            public int Position;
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
            Sync();
            foreach (Entry entry in entries)
                if (entry.Position >= position)
                    entry.Position++;
            entries.Add(new Entry { Control = control, User = dwUser, Position = position });
            entries.Sort((a, b) => a.Position.CompareTo(b.Position));
            owner.Controls.Add(control);
            text = text.Insert(position, ObjectChar.ToString());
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
            foreach (Entry entry in entries)
                list.Add(new REOBJECT { posistion = entry.Position, poleobj = Marshal.GetIUnknownForObject(entry.Control), dwUser = entry.User });
            return list;
        }

        /// <summary>
        /// Follows the edit since the last look at the text: the changed range lies between the
        /// common start (no further than the caret, which an edit leaves at its end) and the common
        /// end. Objects in the removed part are dropped, those after it move by the change in length.
        /// </summary>
        private void Sync()
        {
            string now = owner.Text;
            if (now == text)
                return;
            int start = 0, end = 0;
            int limit = Math.Min(Math.Min(text.Length, now.Length), owner.SelectionStart);
            while (start < limit && text[start] == now[start])
                start++;
            while (end < text.Length - start && end < now.Length - start && text[text.Length - 1 - end] == now[now.Length - 1 - end])
                end++;
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                if (entries[i].Position >= text.Length - end)
                    entries[i].Position += now.Length - text.Length;
                else if (entries[i].Position >= start)
                {
                    owner.Controls.Remove(entries[i].Control);
                    entries.RemoveAt(i);
                }
            }
            text = now;
        }

        private void Layout()
        {
            Sync();
            foreach (Entry entry in entries)
                entry.Control.Location = owner.GetPositionFromCharIndex(entry.Position);
        }
    }
}
