using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GradientControls;

namespace OskKeyboard
{
    public partial class OskKeyboardForm : FormBase
    {
        /// <summary>
        /// The keys in the order of their fields: virtual-key code, row, width in quarter keys.
        /// Within a row each key follows the one before it in this list.
        /// </summary>
        static readonly short[,] keyLayout =
        {
            { 0xC0, 1, 4 }, { 0x31, 1, 4 }, { 0x32, 1, 4 }, { 0x33, 1, 4 }, { 0x34, 1, 4 }, { 0x35, 1, 4 }, { 0x36, 1, 4 },
            { 0x37, 1, 4 }, { 0x38, 1, 4 }, { 0x39, 1, 4 }, { 0x30, 1, 4 }, { 0xBD, 1, 4 }, { 0xBB, 1, 4 }, { 0x08, 1, 8 },
            { 0x09, 2, 6 }, { 0x51, 2, 4 }, { 0x57, 2, 4 }, { 0x45, 2, 4 }, { 0x52, 2, 4 }, { 0x54, 2, 4 },
            { 0x10, 4, 9 }, { 0x14, 3, 7 },
            { 0x59, 2, 4 }, { 0x55, 2, 4 }, { 0x49, 2, 4 }, { 0x4F, 2, 4 }, { 0x50, 2, 4 }, { 0xDB, 2, 4 }, { 0xDD, 2, 4 }, { 0xDC, 2, 6 },
            { 0x41, 3, 4 }, { 0x53, 3, 4 }, { 0x44, 3, 4 }, { 0x46, 3, 4 }, { 0x47, 3, 4 }, { 0x48, 3, 4 }, { 0x4A, 3, 4 },
            { 0x4B, 3, 4 }, { 0x4C, 3, 4 }, { 0xBA, 3, 4 }, { 0xDE, 3, 4 }, { 0x0D, 3, 9 },
            { 0x5A, 4, 4 }, { 0x58, 4, 4 }, { 0x43, 4, 4 }, { 0x56, 4, 4 }, { 0x42, 4, 4 }, { 0x4E, 4, 4 }, { 0x4D, 4, 4 },
            { 0xBC, 4, 4 }, { 0xBE, 4, 4 }, { 0xBF, 4, 4 }, { 0x10, 4, 11 },
            { 0x11, 5, 5 }, { 0x5B, 5, 5 }, { 0x12, 5, 5 }, { 0x20, 5, 17 }, { 0x12, 5, 5 }, { 0x5B, 5, 5 }, { 0x5D, 5, 5 },
            { 0x11, 5, 5 }, { 0x25, 5, 4 }, { 0x27, 5, 4 },
            { 0x1B, 0, 4 }, { 0x70, 0, 4 }, { 0x71, 0, 4 }, { 0x72, 0, 4 }, { 0x73, 0, 4 }, { 0x74, 0, 4 }, { 0x75, 0, 4 },
            { 0x76, 0, 4 }, { 0x77, 0, 4 }, { 0x78, 0, 4 }, { 0x79, 0, 4 }, { 0x7A, 0, 4 }, { 0x7B, 0, 4 }, { 0x90, 0, 4 },
            { 0x91, 0, 4 },
        };

        /// <summary>Pixels a quarter key.</summary>
        const int quarter = 11;

        public OskKeyboardForm()
        {
            InitializeBackend();
            InitializeComponent();
            // Registered-style private message ids (WM_USER + n).
            hookMessageId = 0x0401;
            secondaryMessageId = 0x0402;
            refreshMessageId = 0x0403;
            activityHook = new OskHook.UserActivityHook();
            activityHook.Start();
            SetHookSubscriptions(true);
        }

        /// <summary>
        /// Every row of keyLayout sums to 60 quarters, giving a client area of 20 + 60·11 − 4 = 676
        /// by 20 + 24·11 − 4 = 280. For example, Backspace follows 13 keys of 4 quarters in row 1,
        /// so it lands at x = 10 + 52·11 = 582, y = 54, and is 8·11 − 4 = 84 px wide.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendControlLayout(this);
            var keys = new GradientButton[keyLayout.GetLength(0)];
            var rowWidth = new int[6];
            for (int i = 0; i < keys.Length; i++)
            {
                short code = keyLayout[i, 0];
                int row = keyLayout[i, 1], width = keyLayout[i, 2];
                var key = new GradientButton();
                keys[i] = key;
                SetControlName(key, "keyButton" + (i + 1));
                SetKeyCode(key, code);
                // Letters carry their character at index 3 of the tag, which relabelling reads.
                string name = code >= 0x41 && code <= 0x5A ? ((char)code).ToString() : ((Keys)code).ToString();
                key.Tag = "Key" + name;
                SetControlText(key, code >= 0x41 && code <= 0x5A ? ToLowerText(name) : code >= 0x30 && code <= 0x39 ? ((char)code).ToString() : name);
                SetControlLocation(key, new Point(10 + rowWidth[row] * quarter, 10 + row * 4 * quarter));
                SetControlSize(key, new Size(width * quarter - 4, 4 * quarter - 4));
                rowWidth[row] += width;
                SetControlFont(key, new Font(FontFamily.GenericSansSerif, 8F));
                SetForeColor(key, GetWhiteColor());
                SetBorderColor(key, MakeColor(70, 70, 70));
                SetNormalGradientStart(key, MakeColor(60, 60, 60));
                SetNormalGradientEnd(key, MakeColor(25, 25, 25));
                SetPressedGradientStart(key, MakeColor(30, 90, 160));
                SetPressedGradientEnd(key, MakeColor(20, 60, 110));
                SetHoverBorderColor(key, MakeColor(140, 140, 140));
                SetHoverGradientStart(key, MakeColor(80, 80, 80));
                SetHoverGradientEnd(key, MakeColor(45, 45, 45));
                SetHideFocusRectangle(key, true);
                SetTabStop(key, false);
                SetTabIndex(key, i);
                SetUseMnemonic(key, false);
                SetSecondaryFlag(key, code == KeyCodes.KeyCodeTable.ShiftKey || code == KeyCodes.KeyCodeTable.ControlKey || code == KeyCodes.KeyCodeTable.AltKey || code == KeyCodes.KeyCodeTable.LeftWinKey || code == 0x14 || code == 0x90 || code == 0x91);
                AddClickHandler(key, new EventHandler(HandleKeyActivity));
                AddControl(GetControls(this), key);
            }
            keyButton1 = keys[0];
            keyButton2 = keys[1];
            keyButton3 = keys[2];
            keyButton4 = keys[3];
            keyButton5 = keys[4];
            keyButton6 = keys[5];
            keyButton7 = keys[6];
            keyButton8 = keys[7];
            keyButton9 = keys[8];
            keyButton10 = keys[9];
            keyButton11 = keys[10];
            keyButton12 = keys[11];
            keyButton13 = keys[12];
            keyButton14 = keys[13];
            keyButton15 = keys[14];
            keyButton16 = keys[15];
            keyButton17 = keys[16];
            keyButton18 = keys[17];
            keyButton19 = keys[18];
            keyButton20 = keys[19];
            activeButton = keys[20];
            keyButton22 = keys[21];
            keyButton23 = keys[22];
            keyButton24 = keys[23];
            keyButton25 = keys[24];
            keyButton26 = keys[25];
            keyButton27 = keys[26];
            keyButton28 = keys[27];
            keyButton29 = keys[28];
            keyButton30 = keys[29];
            keyButton31 = keys[30];
            keyButton32 = keys[31];
            keyButton33 = keys[32];
            keyButton34 = keys[33];
            keyButton35 = keys[34];
            keyButton36 = keys[35];
            keyButton37 = keys[36];
            keyButton38 = keys[37];
            keyButton39 = keys[38];
            keyButton40 = keys[39];
            keyButton41 = keys[40];
            keyButton42 = keys[41];
            keyButton43 = keys[42];
            keyButton44 = keys[43];
            keyButton45 = keys[44];
            keyButton46 = keys[45];
            keyButton47 = keys[46];
            keyButton48 = keys[47];
            keyButton49 = keys[48];
            keyButton50 = keys[49];
            keyButton51 = keys[50];
            keyButton52 = keys[51];
            keyButton53 = keys[52];
            keyButton54 = keys[53];
            keyButton55 = keys[54];
            keyButton56 = keys[55];
            keyButton57 = keys[56];
            keyButton58 = keys[57];
            keyButton59 = keys[58];
            keyButton60 = keys[59];
            keyButton61 = keys[60];
            keyButton62 = keys[61];
            keyButton63 = keys[62];
            keyButton64 = keys[63];
            keyButton65 = keys[64];
            keyButton66 = keys[65];
            keyButton67 = keys[66];
            keyButton68 = keys[67];
            keyButton69 = keys[68];
            keyButton70 = keys[69];
            keyButton71 = keys[70];
            keyButton72 = keys[71];
            keyButton73 = keys[72];
            keyButton74 = keys[73];
            keyButton75 = keys[74];
            keyButton76 = keys[75];
            keyButton77 = keys[76];
            keyButton78 = keys[77];

            // Modifier keys latch as groups; lock keys follow their lock state.
            buttonsByGroup = new Dictionary<short, IList<GradientButton>>();
            buttonsByKeyCode = new Dictionary<short, IList<GradientButton>>();
            foreach (var key in keys)
            {
                var table = key.Level == 0x14 || key.Level == 0x90 || key.Level == 0x91 ? buttonsByKeyCode
                    : key.Level == KeyCodes.KeyCodeTable.ShiftKey || key.Level == KeyCodes.KeyCodeTable.ControlKey
                        || key.Level == KeyCodes.KeyCodeTable.AltKey || key.Level == KeyCodes.KeyCodeTable.LeftWinKey ? buttonsByGroup : null;
                if (table == null)
                    continue;
                if (!table.ContainsKey(key.Level))
                    table[key.Level] = new List<GradientButton>();
                table[key.Level].Add(key);
            }

            SetAutoScaleMode(this, AutoScaleMode.None);
            SetClientSize(this, new Size(20 + 60 * quarter - 4, 20 + 24 * quarter - 4));
            SetFormBorderStyle(this, FormBorderStyle.FixedToolWindow);
            SetMaximizeBox(this, false);
            SetMinimizeBox(this, false);
            SetStartPosition(this, FormStartPosition.Manual);
            SetTopMost(this, true);
            SetDoubleBuffered(this, true);
            SetFormName(this, "OskKeyboardForm");
            AddLoadHandler(this, new EventHandler(CenterForm));
            AddShownHandler(this, new EventHandler(CenterForm));
            ResumeControlLayout(this, false);
        }
    }
}
