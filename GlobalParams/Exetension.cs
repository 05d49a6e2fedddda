/*
 * Extension methods that turn loosely typed values into ints, decimals, strings, dates and colors,
 * and convert between hotkey text such as "Control+A" and M_HotKey objects. The conversions do not
 * throw on bad input; they fall back to 0, a caller default, DateTime.MinValue, an empty string or
 * null. ConvertHotKey passes its text through GetKeysChar, which maps each piece to a Keys value
 * with ConvertShortKey, then sorts modifier keys from the main key with IsKeyModifiers and
 * GetKeyModifier. GetHotKeyChar and GetHotKeyCode turn an M_HotKey back into display text or a
 * numeric code. No state is shared between calls.
 */
using M_Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace GlobalParams
{
    public static class Exetension
    {
        /// <summary>
        /// 将Obeject类型转为Int类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ObjectToInt(this object obj)
        {
            // The object's ToString text must be a whole integer, so a decimal 3.7 becomes "3.7",
            // fails int.TryParse and yields 0 rather than 3.
            return obj == null ? 0 : obj.ToString().ToIntGlobal();
        }

        /// <summary>
        /// 将Obeject类型转为decimal类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static decimal ObjectToDecimal(this object obj, decimal d = 0)
        {
            if (obj != null)
            {
                string val = obj.ToString();
                decimal temp;
                // decimal.TryParse reads the text with the current culture's number format.
                var bo = decimal.TryParse(val, out temp);
                if (bo)
                {
                    return temp;
                }
            }
            // Reached for null input and for text that does not parse, giving the caller's default
            // d.
            return d;
        }

        /// <summary>
        /// 将Obeject类型转为String类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToStringNewG(this object obj)
        {
            return obj == null ? "" : obj.ToString();
        }
        /// <summary>
        /// 将Obeject类型转为DateTime类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this object obj)
        {
            if (obj == null)
            {
                return DateTime.MinValue;
            }
            string val = obj.ToString();
            DateTime temp = DateTime.MinValue;
            // Parses with the current culture; DateTime.MinValue also stands for null input, so
            // callers cannot tell the two apart.
            var bo = DateTime.TryParse(val, out temp);
            if (bo == false)
            {
                return DateTime.MinValue;
            }
            return temp;
        }

        /// <summary> 
        /// 将字符串转为Int类型
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ToIntGlobal(this string str)
        {
            int i;
            if (!int.TryParse(str, out i))
            {
                i = 0;
            }
            return i;
        }
        /// <summary> 
        /// 将字符串转为Int类型
        /// _default 为转换失败时的默认值
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ToIntGlobal(this string str, int _default = 0)
        {
            int i;
            i = _default;
            if (!int.TryParse(str, out i))
            {
                // int.TryParse sets i to 0 on failure, overwriting the default set above, so the
                // default has to be assigned again here.
                i = _default;
            }
            return i;
        }

        /// <summary>
        /// 转换HotKey为Char
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetHotKeyChar(this M_HotKey _hotKey)
        {
            var _s = "";
            if (_hotKey == null)
            {
                return _s;
            }
            if (_hotKey.KeyModifier != KeyModifiers.Null)
            {
                // Uses the text of RealKeyModifier, not of KeyModifier, so the result shows the
                // stored key such as "ControlKey".
                _s = string.Concat(_hotKey.RealKeyModifier);
            }
            if (_hotKey.Key != Keys.None)
            {
                // A "+" goes in only after modifier text, so Key A alone gives "A", and ControlKey
                // with A gives "ControlKey+A".
                if (!string.IsNullOrWhiteSpace(_s))
                {
                    _s += "+";
                }
                _s = _s + _hotKey.Key;
            }
            return _s;
        }

        /// <summary>
        /// 将字符串转为HotKey
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static M_HotKey ConvertHotKey(this string str)
        {
            var _hotKey = new M_HotKey();
            var _keys = GetKeysChar(str);
            foreach (var _key in _keys)
            {
                // Each modifier overwrites the previous one and each other key overwrites Key, so
                // "ShiftKey+ControlKey+A" keeps ControlKey as the modifier and A as the key.
                if (_key.IsKeyModifiers())
                {
                    _hotKey.RealKeyModifier = _key;
                    _hotKey.KeyModifier = _key.GetKeyModifier();
                    continue;
                }
                _hotKey.Key = _key;
            }
            return _hotKey;
        }

        /// <summary>
        /// 将字符串中的HotKey组合转换成List<Key>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<Keys> GetKeysChar(this string str)
        {
            var _keys = new List<Keys>();
            // Both "+" and "-" separate keys and empty pieces are dropped, so "A++B" gives A and
            // B; a piece that names no key still adds Keys.None.
            var _chars = str.Split(new string[] { "+", "-" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var _chr in _chars)
            {
                var _key = ConvertShortKey(_chr); _keys.Add(_key);
            }
            return _keys;
        }

        /// <summary>
        /// 转换HotKey为Code
        /// </summary> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetHotKeyCode(this M_HotKey _hotKey)
        {
            // Joins the numeric enum values with "-", for example ControlKey (17) and A (65) give
            // "17-65".
            return (int)_hotKey.RealKeyModifier + "-" + (int)_hotKey.Key + "";
        }

        /// <summary>
        /// 转换Char为Key
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Keys ConvertShortKey(object text)
        {
            string key;
            Keys rkey;
            if (string.IsNullOrWhiteSpace((string)text))
                return Keys.None;
            // Upper-casing and trimming let " a " match Keys.A, since enum names are upper-cased
            // the same way before comparing.
            text = text.ToString().ToUpper().Trim();
            // "RETURN" gives Keys.Enter (Keys.Return has the same value).
            if ((string)text == "Return".ToUpper())
                return Keys.Enter;

            // Compares the text against each Keys name in turn and returns the first match; text
            // that names no member gives Keys.None.
            foreach (var ekey in Enum.GetValues(typeof(Keys)))
            {
                if ((key = ekey.ToString().ToUpper().Trim()) == (string)text)
                {
                    rkey = (Keys)ekey;
                    return rkey;
                }
            }
            return Keys.None;
        }

        /// <summary>
        /// 转换Char为KeyModifiers
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static KeyModifiers GetKeyModifiers(this string _txt)
        {
            string enumStr;
            KeyModifiers mkey;
            // A null _txt makes the right side null, which equals no name, so null input returns
            // KeyModifiers.Null.
            foreach (var d in Enum.GetValues(typeof(KeyModifiers)))
            {
                // Both sides are upper-cased, so "alt" and "ALT" match alike.
                if ((enumStr = Enum.GetName(typeof(KeyModifiers), d).ToUpper()) == _txt?.ToUpper())
                {
                    mkey = (KeyModifiers)d;
                    return mkey;
                }
            }
            return KeyModifiers.Null;
        }
        /// <summary>
        /// 是否是特殊按键
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsKeyModifiers(this Keys _key)
        {
            // Alt counts only as the Keys.Alt modifier flag; Shift and Control count as the flag,
            // the generic key, and the left and right keys.
            return _key == Keys.Alt || _key == Keys.Shift || _key == Keys.LShiftKey || _key == Keys.LControlKey
                || _key == Keys.ControlKey || _key == Keys.Control || _key == Keys.ShiftKey || _key == Keys.RControlKey
                || _key == Keys.RShiftKey;
        }

        /// <summary>
        /// 获取特殊按键
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static KeyModifiers GetKeyModifier(this Keys _key)
        {
            // Collapses the left, right and generic variants of each key into one KeyModifiers
            // value, so LShiftKey and RShiftKey both give Shift.
            if (_key == Keys.Alt)
            {
                return KeyModifiers.Alt;
            }
            else if (_key == Keys.Shift || _key == Keys.LShiftKey || _key == Keys.RShiftKey || _key == Keys.ShiftKey)
            {
                return KeyModifiers.Shift;
            }
            else if (_key == Keys.Control || _key == Keys.LControlKey || _key == Keys.RControlKey || _key == Keys.ControlKey)
            {
                return KeyModifiers.Ctrl;
            }
            return KeyModifiers.Null;
        }

        /// <summary>
        /// string类型转为系统颜色
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color? ToColor(this string _str)
        {
            if (string.IsNullOrWhiteSpace(_str))
            {
                return null;
            }
            // Accepts an ASCII comma, a full-width comma or a colon as separators, so "255，0:128"
            // gives three parts; any count other than three returns null.
            var _rgb = _str.Split(new string[] { ",", "，", ":" }, StringSplitOptions.RemoveEmptyEntries);
            if (_rgb.Length != 3)
            {
                return null;
            }
            int[] _rval = new int[3];
            for (int i = 0; i < _rgb.Length; i++)
            {
                // Non-numeric parts become 0, and the byte cast wraps out-of-range numbers, so 300
                // becomes 44 and -1 becomes 255.
                _rval[i] = (byte)_rgb[i].ToIntGlobal();
            }
            // Color.FromArgb with three arguments makes the color fully opaque.
            return Color.FromArgb(_rval[0], _rval[1], _rval[2]);
        }
    }
}
