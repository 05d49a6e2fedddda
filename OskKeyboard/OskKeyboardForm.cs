/*
 * Implements an on-screen keyboard form whose button clicks reach HandleKeyActivity, which passes
 * each GradientButton to ProcessKeyButton. ProcessKeyButton uses the button's Key and the static
 * buttonsByGroup table to choose between a paired ApplyKeyState and ApplyKeyLayout call and a
 * single call picked by the button's IsPressed state. The static constructor fills two string
 * tables, and the display table's values are keys of keyNames. While subscribed through
 * SetHookSubscriptions, activityHook sends key and mouse events to OnKeyDown, OnKeyUp and
 * OnMouseEvent. On closing, pressed grouped keys get ApplyKeyLayout first, and the hook is
 * detached and stopped only when the close is not cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using GradientControls;
using OskHook;
#pragma warning disable CS1591

namespace OskKeyboard
{
    /// <summary>
    /// OskKeyboardForm provides an on-screen keyboard with programmatically configurable displays.
    /// </summary>
    public partial class OskKeyboardForm : FormBase
    {
        #region variables
        //hook variables//
        private OskHook.UserActivityHook activityHook;

        //Form variables//
        static readonly IDictionary < string, string > keyNames;
        /// <summary>
        /// Maps DISPLAY_xx names to KEY_xx names, and each of those is a key in keyNames, so a
        /// display name resolves in two lookups.
        /// </summary>
        static IDictionary < string, string > keyDisplayNames = null;
        /// <summary>
        /// Each key code maps to a list, so several buttons can share one Int16 code.
        /// </summary>
        static IDictionary < Int16, IList < GradientButton >>
            buttonsByKeyCode;
        /// <summary>
        /// Its keys are the codes that ProcessKeyButton treats as grouped. It is null until
        /// assigned, and ProcessKeyButton and OnClosing use it without a null check, so it must be
        /// filled before any click or close. OnClosing reads element 0 of each list, so no list may
        /// be empty.
        /// </summary>
        static IDictionary < Int16, IList < GradientButton >>
            buttonsByGroup = null;
        private readonly int hookMessageId;
        private readonly int secondaryMessageId;
        private readonly int refreshMessageId;

        //Component Variables//
        private System.ComponentModel.IContainer components = null;

        //keyboard key variables//
        GradientButton keyButton1;
        GradientButton keyButton2;
        GradientButton keyButton3;
        GradientButton keyButton4;
        GradientButton keyButton5;
        GradientButton keyButton6;
        GradientButton keyButton7;
        GradientButton keyButton8;
        GradientButton keyButton9;
        GradientButton keyButton10;
        GradientButton keyButton11;
        GradientButton keyButton12;
        GradientButton keyButton13;
        GradientButton keyButton14;
        GradientButton keyButton15;
        GradientButton keyButton16;
        GradientButton keyButton17;
        GradientButton keyButton18;
        GradientButton keyButton19;
        GradientButton keyButton20;
        GradientButton activeButton;
        GradientButton keyButton22;
        GradientButton keyButton23;
        GradientButton keyButton24;
        GradientButton keyButton25;
        GradientButton keyButton26;
        GradientButton keyButton27;
        GradientButton keyButton28;
        GradientButton keyButton29;
        GradientButton keyButton30;
        GradientButton keyButton31;
        GradientButton keyButton32;
        GradientButton keyButton33;
        GradientButton keyButton34;
        GradientButton keyButton35;
        GradientButton keyButton36;
        GradientButton keyButton37;
        GradientButton keyButton38;
        GradientButton keyButton39;
        GradientButton keyButton40;
        GradientButton keyButton41;
        GradientButton keyButton42;
        GradientButton keyButton43;
        GradientButton keyButton44;
        GradientButton keyButton45;
        GradientButton keyButton46;
        GradientButton keyButton47;
        GradientButton keyButton48;
        GradientButton keyButton49;
        GradientButton keyButton50;
        GradientButton keyButton51;
        GradientButton keyButton52;
        GradientButton keyButton53;
        GradientButton keyButton54;
        GradientButton keyButton55;
        GradientButton keyButton56;
        GradientButton keyButton57;
        GradientButton keyButton58;
        GradientButton keyButton59;
        GradientButton keyButton60;
        GradientButton keyButton61;
        GradientButton keyButton62;
        GradientButton keyButton63;
        GradientButton keyButton64;
        GradientButton keyButton65;
        GradientButton keyButton66;
        GradientButton keyButton67;
        GradientButton keyButton68;
        GradientButton keyButton69;
        GradientButton keyButton70;
        GradientButton keyButton71;
        GradientButton keyButton72;
        GradientButton keyButton73;
        GradientButton keyButton74;
        GradientButton keyButton75;
        GradientButton keyButton76;
        GradientButton keyButton77;
        GradientButton keyButton78;
        #endregion //variables

        /// <summary>
        /// Declares the user32 SendMessage function with int wParam and lParam. It blocks until the
        /// target window has handled the message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Runs once, before the type is first used, so both tables exist before any instance
        /// handles a click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static OskKeyboardForm()
        {
            keyNames = new Dictionary < string, string >
            {
                {
                    "KEY_01", "NAME_01"
                }
                , {
                    "KEY_02", "NAME_02"
                }
                , {
                    "KEY_03", "NAME_03"
                }
                , {
                    "KEY_04", "NAME_04"
                }
                , {
                    "KEY_05", "NAME_05"
                }
                , {
                    "KEY_06", "NAME_06"
                }
                , {
                    "KEY_07", "NAME_07"
                }
                , {
                    "KEY_08", "NAME_08"
                }
                , {
                    "KEY_09", "NAME_09"
                }
                , {
                    "KEY_10", "NAME_10"
                }
                , {
                    "KEY_11", "NAME_11"
                }
                , {
                    "KEY_12", "NAME_12"
                }
                , {
                    "KEY_13", "NAME_13"
                }
                , {
                    "KEY_14", "NAME_14"
                }
                , {
                    "KEY_15", "NAME_15"
                }
                , {
                    "KEY_16", "NAME_16"
                }
                , {
                    "KEY_17", "NAME_17"
                }
                , {
                    "KEY_18", "NAME_18"
                }
                , {
                    "KEY_19", "NAME_19"
                }
                , {
                    "KEY_20", "NAME_20"
                }
                , {
                    "KEY_21", "NAME_21"
                }
            };
            // The order is not monotonic. For example, DISPLAY_04 maps to KEY_15 and DISPLAY_06
            // maps to KEY_14. So DISPLAY_06 goes to KEY_14, and keyNames then gives NAME_14.
            keyDisplayNames = new Dictionary < string, string >
            {
                {
                    "DISPLAY_01", "KEY_11"
                }
                , {
                    "DISPLAY_02", "KEY_12"
                }
                , {
                    "DISPLAY_03", "KEY_13"
                }
                , {
                    "DISPLAY_04", "KEY_15"
                }
                , {
                    "DISPLAY_05", "KEY_16"
                }
                , {
                    "DISPLAY_06", "KEY_14"
                }
                , {
                    "DISPLAY_07", "KEY_17"
                }
                , {
                    "DISPLAY_08", "KEY_18"
                }
                , {
                    "DISPLAY_09", "KEY_19"
                }
                , {
                    "DISPLAY_10", "KEY_20"
                }
                , {
                    "DISPLAY_11", "KEY_21"
                }
            };
        }

        #region EventHandlers

        /// <summary>
        /// Single function used to initiate an action every time a keyboard key is clicked
        /// </summary>
        /// <param name="e"></param>
        /// <param name="m"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void HandleKeyActivity(Object e, System.EventArgs m)
        {
            // Any sender that is not a GradientButton casts to null and the click is ignored.
            GradientButton o = e as GradientButton;

            if (o != null)
            {
                ProcessKeyButton(o);
            }
        }

        /// <summary>
        /// Sends the key of a clicked button: ordinary keys are pressed and released,
        /// grouped keys are pressed or released depending on their current state.
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ProcessKeyButton(GradientButton e)
        {
            Int16 m = e.Key;
            // Only membership in buttonsByGroup decides between the two branches below. The key
            // code itself is not inspected.
            bool o = buttonsByGroup.ContainsKey(m);

            if (!o)
            {
                // Ungrouped keys get both calls on every click. Thread.Sleep(10) blocks the
                // calling thread for 10 ms between them, so the two calls are always spaced apart.
                ApplyKeyState(m);
                Thread.Sleep(10);
                ApplyKeyLayout(m);
            }
            else if (!e.IsPressed)
            {
                // For grouped keys, exactly one call runs per click. Which one depends only on
                // e.IsPressed at the moment of the click: ApplyKeyState when it is false,
                // ApplyKeyLayout when it is true.
                ApplyKeyState(m);
            }
            else
            {
                ApplyKeyLayout(m);
            }
        }

        /// <summary>
        /// Refreshes the buttons and moves the form to the bottom centre of its working area.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CenterForm(Object sender, EventArgs e)
        {
            Rectangle m;
            int o;
            int x;
            // Button states are updated before the form is positioned.
            UpdateButtonStates();
            m = Screen.GetWorkingArea(this);
            x = m.Width;
            o = m.Height;
            // Centres the form horizontally and puts its bottom edge on the bottom of the working
            // area. For example, with a working area at (0, 0) of size 1920×1040 and a form of
            // 800×300, Location becomes (0 + (1920 − 800) / 2, 0 + 1040 − 300) = (560, 740).
            // Integer division drops any odd leftover pixel.
            Location = new Point(m.X + (x - Width) / 2, m.Y + o - Height);
        }

        #endregion EventHandlers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetHookSubscriptions(bool subscribe)
        {
            // Calling this with true twice adds each handler twice, so each event would then be
            // handled twice.
            if (subscribe)
            {
                activityHook.KeyDown +=
                    new EventHandler < KeyExEventArgs >(OnKeyDown);
                activityHook.KeyUp +=
                    new EventHandler < KeyExEventArgs >(OnKeyUp);
                activityHook.MouseActivity +=
                    new EventHandler < MouseExEventArgs >(OnMouseEvent);
            }

            else
            {
                // Removal works even though new delegate objects are built, because delegates
                // compare equal by target and method. Removing a handler that was never added does
                // nothing.
                activityHook.KeyDown -=
                    new EventHandler < KeyExEventArgs >(OnKeyDown);
                activityHook.KeyUp -=
                    new EventHandler < KeyExEventArgs >(OnKeyUp);
                activityHook.MouseActivity -=
                    new EventHandler < MouseExEventArgs >(OnMouseEvent);
            }
        }

        /// <summary>
        /// On formclosing, release held keys and destroy the UAHook
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            KeyValuePair < Int16, IList < GradientButton >> m;
            IList < GradientButton > o;
            IEnumerator < KeyValuePair <Int16, IList < GradientButton >> > x;

            // Walks the table with an explicit enumerator inside try/finally, which is the same as
            // a foreach loop.
            x = buttonsByGroup.GetEnumerator();

            try
            {
                while (x.MoveNext())
                {
                    m = x.Current;

                    o = m.Value;

                    // Only the first button of each group is checked, so all buttons in a group
                    // are read as sharing one pressed state. Each group with a pressed first
                    // button gets one ApplyKeyLayout call with its key code.
                    if (o[0].IsPressed)
                    {
                        ApplyKeyLayout(m.Key);
                    }
                }
            }

            finally
            {
                bool y = x == null;

                if (!y)
                {
                    x.Dispose();
                }
            }

            // The base handler runs after the keys are released and before the hook is removed, so
            // a cancelled close still leaves those keys released, and keeps the hook.
            base.OnClosing(e);
            if (e.Cancel)
                return;

            // Runs only for a close that was not cancelled. Handlers are removed before Stop so
            // that the hook has no subscribers when it stops. Clearing the field afterwards means
            // the form no longer holds the hook object.
            SetHookSubscriptions(false);
            activityHook.Stop();
            activityHook = null;
        }
    }
}
#pragma warning restore CS1591
