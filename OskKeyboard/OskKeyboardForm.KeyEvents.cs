/*
 * Mirrors the physical keyboard on the form's buttons and injects key events into the system. Hook
 * key events go through OnKeyDown and OnKeyUp to GetButtonsForKey and change the matching buttons'
 * Pressed state. The custom window messages and the refresh tick go through WndProc to
 * UpdateButtonStates, which rereads live key state with GetKeyState. Both paths then call
 * UpdateButtonLabels, so label text follows activeButton and keyButton22. OnMouseEvent switches
 * whether clicking the form can activate it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OskHook;

namespace OskKeyboard
{
    public partial class OskKeyboardForm : FormBase
    {

        #region Input methods

        /// <summary>
        /// Sends one key-down for keyCode through SendInput. Type 1 marks a keyboard entry and no
        /// flags are set, so it is a press. If fewer events are inserted than passed, the Win32
        /// error is only written to the console and nothing is thrown.
        /// </summary>
        private void ApplyKeyState(short keyCode)
        {
            InputNative.KeyInput[] inputs = { new InputNative.KeyInput { Type = 1, Keyboard = { KeyCode = keyCode, ExtraInfo = NativeMethods.NativeApi.GetMessageExtraInfo() } } };
            var sent = NativeMethods.NativeApi.SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(inputs[0])) >= inputs.Length;

            if (!sent)
                Console.WriteLine("Couldn't send mouse key down: " + Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Same as ApplyKeyState but with the key-up flag, so calling both for one keyCode gives a
        /// full keystroke.
        /// </summary>
        private void ApplyKeyLayout(short keyCode)
        {
            InputNative.KeyInput[] inputs =
            {
                new InputNative.KeyInput {
                    Type = 1,
                    Keyboard = {
                        KeyCode = keyCode,
                        Flags = KeyCodes.KeyCodeTable.KEYEVENTF_KEYUP,
                        ExtraInfo = NativeMethods.NativeApi.GetMessageExtraInfo()
                    }
                }
            };

            var sent = NativeMethods.NativeApi.SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(inputs[0])) >= inputs.Length;

            if (!sent)
                Console.WriteLine("Couldn't send key up: " + Marshal.GetLastWin32Error());
        }

        private void OnKeyDown(object sender, KeyExEventArgs e) =>
            this.HandleKeyEvent(e, true);

        private void OnKeyUp(object sender, KeyExEventArgs e) =>
            this.HandleKeyEvent(e, false);

        /// <summary>
        /// The title bar is taken as a strip CaptionHeight tall across the top of the form at its
        /// Location, so e.Location is compared in the form's screen coordinates.
        /// </summary>
        private void OnMouseEvent(object sender, MouseExEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            var location = e.Location;
            var titleBar = new Rectangle(this.Location, new Size(this.Width, SystemInformation.CaptionHeight));

            var inside = titleBar.Contains(location);

            // Outside the title bar, WS_EX_NOACTIVATE is OR-ed into the extended style so the
            // click does not take focus from the window getting the injected keys. Inside it, the
            // bit is cleared and WM_SETFOCUS is sent.
            if (!inside)
                NativeMethods.NativeApi.SetWindowLong(this.Handle, KeyCodes.KeyCodeTable.GWL_EXSTYLE, NativeMethods.NativeApi.GetWindowLong(this.Handle, KeyCodes.KeyCodeTable.GWL_EXSTYLE) | KeyCodes.KeyCodeTable.WS_EX_NOACTIVATE);
            else
            {
                NativeMethods.NativeApi.SetWindowLong(this.Handle, KeyCodes.KeyCodeTable.GWL_EXSTYLE, NativeMethods.NativeApi.GetWindowLong(this.Handle, KeyCodes.KeyCodeTable.GWL_EXSTYLE) & ~KeyCodes.KeyCodeTable.WS_EX_NOACTIVATE);
                NativeMethods.NativeApi.SendMessage(this.Handle, KeyCodes.KeyCodeTable.WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A raw key code found in buttonsByKeyCode acts as a toggle: only its key-up flips the
        /// first listed button, so one press changes it once and its key-down changes nothing. Any
        /// other key sets every mapped button to its down or up state.
        /// </summary>
        private void HandleKeyEvent(KeyExEventArgs e, bool isDown)
        {
            IList<GradientControls.GradientButton> buttons;
            short keyCode;

            buttons = this.GetButtonsForKey(e);

            if (buttons.Count <= 0)
                return;

            keyCode = (short)e.KeyCode;

            if (!buttonsByKeyCode.ContainsKey(keyCode))
            {
                foreach (var button in buttons) button.Pressed = isDown;
            }
            else if (!isDown)
            {
                var button = buttonsByKeyCode[keyCode][0];
                button.Pressed = !button.Pressed;
            }

            this.UpdateButtonLabels();
        }

        private IList<GradientControls.GradientButton> GetButtonsForKey(KeyExEventArgs e)
        {
            var keyValue = (short)e.KeyValue;

            // Left and right variants collapse to one code, so both physical keys light the same
            // button.
            if (keyValue == KeyCodes.KeyCodeTable.LeftControlKey || keyValue == KeyCodes.KeyCodeTable.RightControlKey)
                keyValue = KeyCodes.KeyCodeTable.ControlKey;
            else if (keyValue == KeyCodes.KeyCodeTable.LeftShiftKey || keyValue == KeyCodes.KeyCodeTable.RightShiftKey)
                keyValue = KeyCodes.KeyCodeTable.ShiftKey;
            else if (keyValue == KeyCodes.KeyCodeTable.LeftAltKey || keyValue == KeyCodes.KeyCodeTable.RightAltKey)
                keyValue = KeyCodes.KeyCodeTable.AltKey;
            else if (keyValue == KeyCodes.KeyCodeTable.RightWinKey)
                keyValue = KeyCodes.KeyCodeTable.LeftWinKey;

            // A hit returns the stored list itself. Otherwise direct child GradientButtons whose
            // Level equals the code are gathered, possibly none.
            if (buttonsByGroup.ContainsKey(keyValue))
                return buttonsByGroup[keyValue];

            var buttons = new List<GradientControls.GradientButton>();

            foreach (var control in this.Controls)
            {
                var button = control as GradientControls.GradientButton;

                if (button == null)
                    continue;

                var level = button.Level;
                if (level == keyValue)
                    buttons.Add(button);
            }

            return buttons;
        }

        /// <summary>
        /// buttonsByKeyCode entries follow the toggle bit and buttonsByGroup entries follow the
        /// down bit. Groups are applied second, so they win for a button listed in both.
        /// </summary>
        private void UpdateButtonStates()
        {
            foreach (var entry in buttonsByKeyCode)
            {
                var toggled = this.IsKeyToggled(entry.Key);

                foreach (var button in entry.Value) button.Pressed = toggled;
            }

            foreach (var entry in buttonsByGroup)
            {
                var pressed = this.IsKeyPressed(entry.Key);

                foreach (var button in entry.Value) button.Pressed = pressed;
            }

            this.UpdateButtonLabels();
        }

        private void UpdateButtonLabels()
        {
            var shifted = this.activeButton.Pressed;
            var locked = this.keyButton22.Pressed;

            foreach (var control in this.Controls)
            {
                var button = control as System.Windows.Forms.Button;

                if (button == null)
                    continue;

                // Every Button directly on the form needs a string Tag: a null Tag throws at
                // Length, and a non-string one fails the cast.
                var tag = (string)button.Tag;

                // A four-character tag holds its label at index 3. Digits show their keyNames
                // symbol when shifted. Letters are uppercase when shifted XOR locked, so both true
                // gives lowercase. Other tags listed in keyDisplayNames show that name, or its
                // keyNames entry when shifted.
                if (tag.Length == 4)
                {
                    if (char.IsDigit(tag[3]))
                        button.Text = shifted ? keyNames[tag[3].ToString()] : tag[3].ToString();
                    else
                    {
                        var upper = shifted ^ locked;
                        button.Text = upper ? tag[3].ToString() : tag[3].ToString().ToLower();
                    }
                }
                else if (keyDisplayNames.ContainsKey(tag))
                    button.Text = shifted ? keyNames[keyDisplayNames[tag]] : keyDisplayNames[tag];
            }
        }

        private bool IsKeyPressed(short keyCode)
        {
            var state = NativeMethods.NativeApi.GetKeyState(keyCode);
            // The short is sign-extended, so -127 (0xFF81) masks to 0xFF80 and gives true, while 1
            // gives false.
            var pressed = (state & 0xFF80) == 0xFF80;

            return pressed;
        }

        private bool IsKeyToggled(short keyCode)
        {
            var state = NativeMethods.NativeApi.GetKeyState(keyCode);
            // The low bit of GetKeyState is the toggle state.
            var toggled = (state & 1) == 1;

            return toggled;
        }

        /// <summary>
        /// The three custom ids never reach base.WndProc. The hook and secondary ids are turned
        /// into a refresh message to this window, which lands in the UpdateButtonStates branch.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            bool passOn = m.Msg != this.hookMessageId && m.Msg != this.secondaryMessageId && m.Msg != this.refreshMessageId;

            if (passOn)
                base.WndProc(ref m);
            else if (m.Msg == this.refreshMessageId)
                UpdateButtonStates();
            else
                SendMessage(this.Handle, this.refreshMessageId, 0, 0);
        }

        /// <summary>
        /// Refreshes through the same message path as hook notifications.
        /// </summary>
        private void OnRefreshTick(object sender, EventArgs e) =>
            SendMessage(this.Handle, this.refreshMessageId, 0, 0);

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and when it exists. base.Dispose
            // runs in every case.
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

    }
}
