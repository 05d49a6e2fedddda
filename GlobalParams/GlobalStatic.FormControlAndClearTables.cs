/*
 * Static settings properties keep each value in a backing field and write every change through to
 * a configuration store, so the in-memory value and the stored value move together. The string and
 * int setters compare the incoming value with the cached one and only on a difference call
 * SetSetUpIni (text) or SetSetUpIniValue (int) with a fixed key, then update the field. Point and
 * Rectangle settings are turned into comma-separated text before the comparison and the write. The
 * four M_ClearTable list settings skip the comparison and hand the whole list to
 * ConfigInfo.SetSetClearTable on every assignment. The getters only return the fields, so a read
 * reflects the last assignment or whatever was loaded into the field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
#region using M_Model
using M_Model;
#endregion

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        public static string SerailMoitorSRegex
        {
            // NoInlining tells the JIT to keep this accessor as its own method call rather than
            // folding it into callers; every accessor in this file carries the same attribute.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _SerailMoitorSRegex;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // String != is an ordinal value comparison, so assigning identical text does no
                // store write, while null and "" count as different and assigning one over the
                // other does write.
                if (_SerailMoitorSRegex != value)
                {
                    //写入配制文件
                    SetSetUpIni("SerailMoitorSRegex", value);
                    // The field is updated only after the store call returns, so if SetSetUpIni
                    // throws, the getter keeps returning the old value.
                    _SerailMoitorSRegex = value;
                }
            }
        }
        public static string OCRWindowClassInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _OCRWindowClassInfo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_OCRWindowClassInfo != value)
                {
                    // Same write-on-change pattern, stored under the key "OCRWindowClassInfo".
                    SetSetUpIni("OCRWindowClassInfo", value);
                    _OCRWindowClassInfo = value;
                }
            }
        }
        public static Point FormControlPosionNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlPosionNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                //写入配制
                string valueold = "";
                string valuenew = "";
                // Point.Empty is (0,0), so a point at the origin is stored as "" rather than
                // "0,0"; for example (120,45) becomes "120,45".
                if (value != Point.Empty)
                {
                    valuenew = value.X.ToString() + "," + value.Y.ToString();
                }
                // The old value is formatted with the same rule, so the comparison below works on
                // text: assigning (0,0) when the field is already (0,0) gives "" against "" and
                // does nothing.
                if (_FormControlPosionNew != Point.Empty)
                {
                    valueold = _FormControlPosionNew.X.ToString() + "," + _FormControlPosionNew.Y.ToString();
                }
                // Comparing the formatted strings acts like comparing the points, because X and Y
                // each map to distinct text; only a real change reaches the store and the field.
                if (!valueold.Equals(valuenew))
                {
                    SetSetUpIni("FormControlPosionNew", valuenew);
                    _FormControlPosionNew = value;
                }
            }
        }
        public static Rectangle FormControlRectangleNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlRectangleNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                //写入配制
                string valueold = "";
                string valuenew = "";
                // Rectangle.Empty has X, Y, Width and Height all zero and is stored as ""; only
                // the all-zero case maps to "", so (0,0,100,50) is stored as "0,0,100,50" and
                // (10,20,300,200) as "10,20,300,200".
                if (value != Rectangle.Empty)
                {
                    valuenew = value.X.ToString() + "," + value.Y.ToString() + "," + value.Width.ToString() + "," + value.Height.ToString();
                }
                if (_FormControlRectangleNew != Rectangle.Empty)
                {
                    valueold = _FormControlRectangleNew.X.ToString() + "," + _FormControlRectangleNew.Y.ToString() + "," + _FormControlRectangleNew.Width.ToString() + "," + _FormControlRectangleNew.Height.ToString();
                }
                // As with the position, the old and new rectangles are compared as formatted text,
                // so setting an equal rectangle does no write.
                if (!valueold.Equals(valuenew))
                {
                    // The text is written in X,Y,Width,Height order, and anything reading this key
                    // back has to split it in that order.
                    SetSetUpIni("FormControlRectangleNew", valuenew);
                    _FormControlRectangleNew = value;
                }
            }
        }
        //键盘控件类名
        public static string FormControlClassNameNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlClassNameNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormControlClassNameNew != value)
                {
                    // Write-on-change under the key "FormControlClassNameNew"; the field changes
                    // only after the store call returns.
                    SetSetUpIni("FormControlClassNameNew", value);
                    _FormControlClassNameNew = value;
                }
            }
        }
        public static Rectangle FormControlPatrentRectangleNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlPatrentRectangleNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                //写入配制
                string valueold = "";
                string valuenew = "";
                // Uses the same X,Y,Width,Height text format and the same Empty-to-"" rule as
                // FormControlRectangleNew, but under its own key.
                if (value != Rectangle.Empty)
                {
                    valuenew = value.X.ToString() + "," + value.Y.ToString() + "," + value.Width.ToString() + "," + value.Height.ToString();
                }
                if (_FormControlPatrentRectangleNew != Rectangle.Empty)
                {
                    valueold = _FormControlPatrentRectangleNew.X.ToString() + "," + _FormControlPatrentRectangleNew.Y.ToString() + "," + _FormControlPatrentRectangleNew.Width.ToString() + "," + _FormControlPatrentRectangleNew.Height.ToString();
                }
                if (!valueold.Equals(valuenew))
                {
                    SetSetUpIni("FormControlPatrentRectangleNew", valuenew);
                    _FormControlPatrentRectangleNew = value;
                }
            }
        }
        //键盘父窗体句柄类名
        public static string FormControlParentClassNameNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlParentClassNameNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormControlParentClassNameNew != value)
                {
                    // Write-on-change under the key "FormControlParentClassNameNew".
                    SetSetUpIni("FormControlParentClassNameNew", value);
                    _FormControlParentClassNameNew = value;
                }
            }
        }
        //键盘父窗体句柄标题
        public static string FormControlParentTextNew
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormControlParentTextNew;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormControlParentTextNew != value)
                {
                    // Write-on-change under the key "FormControlParentTextNew".
                    SetSetUpIni("FormControlParentTextNew", value);
                    _FormControlParentTextNew = value;
                }
            }
        }
        #region 界面不需要改，暂时不修改
        //键盘窗体句柄类名
        public static string FormclassName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormclassName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormclassName != value)
                {
                    // The store key is spelled "Formclassname", which differs in case from the
                    // property name, so anything reading this entry has to use that exact
                    // spelling.
                    SetSetUpIni("Formclassname", value);
                    _FormclassName = value;
                }
            }
        }
        public static string FormLoaction
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormLoaction;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormLoaction != value)
                {
                    // The key keeps the property's spelling "FormLoaction".
                    SetSetUpIni("FormLoaction", value);
                    _FormLoaction = value;
                }
            }
        }
        public static string FormText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormText;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormText != value)
                {
                    SetSetUpIni("FormText", value);
                    _FormText = value;
                }
            }
        }
        public static string FormCindex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormCindex;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormCindex != value)
                {
                    // The key is "FormCIndex" with a capital I, unlike the property name
                    // FormCindex.
                    SetSetUpIni("FormCIndex", value);
                    _FormCindex = value;
                }
            }
        }
        public static int FormErrorRange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormErrorRange;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Int comparison; the value goes through SetSetUpIniValue rather than SetSetUpIni,
                // so no text formatting happens here.
                if (_FormErrorRange != value)
                {
                    SetSetUpIniValue("FormErrorRange", value);
                    _FormErrorRange = value;
                }
            }
        }
        public static int FormErrorRangeVertical
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormErrorRangeVertical;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormErrorRangeVertical != value)
                {
                    // Same int write-on-change as FormErrorRange, under the key
                    // "FormErrorRangeVertical".
                    SetSetUpIniValue("FormErrorRangeVertical", value);
                    _FormErrorRangeVertical = value;
                }
            }
        }
        public static string FormWindowDisplay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormWindowDisplay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_FormWindowDisplay != value)
                {
                    // Write-on-change under the key "FormWindowDisplay".
                    SetSetUpIni("FormWindowDisplay", value);
                    _FormWindowDisplay = value;
                }
            }
        }
        public static int FormTimeRead
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _FormTimeRead;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // At least 1000, in the store and in the field alike.
                value = value < 1000 ? 1000 : value;
                // The comparison runs after the clamp, so with the field already at 1000,
                // assigning 300 or -5 is clamped to 1000, compares equal, and writes nothing;
                // assigning 2500 writes 2500.
                if (_FormTimeRead != value)
                {
                    SetSetUpIniValue("FormTimeRead", value);
                    _FormTimeRead = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Unlike the settings above, this setter has no equality check, so every assignment writes
        /// the whole list to the store, even when the same list is assigned again.
        /// </summary>
        public static List<M_ClearTable> ClearTablesTongyong
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _ClearTablesTongyong;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // The store write comes first; if SetSetClearTable throws, the field keeps the
                // previous list.
                ConfigInfo.SetSetClearTable(value, "#111ClearTablesTongyong");
                // The field holds the reference that was assigned, so later edits to that list
                // show up through the getter but reach the store only when the list is assigned
                // again.
                _ClearTablesTongyong = value;
            }
        }
        public static List<M_ClearTable> ClearTableZhifubao
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _ClearTableZhifubao;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Same unconditional write-then-store pattern, under the key
                // "#111ClearTableZhifubao".
                ConfigInfo.SetSetClearTable(value, "#111ClearTableZhifubao");
                _ClearTableZhifubao = value;
            }
        }
        public static List<M_ClearTable> ClearTableWeChat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _ClearTableWeChat;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Same unconditional write-then-store pattern, under the key
                // "#111ClearTableWeChat".
                ConfigInfo.SetSetClearTable(value, "#111ClearTableWeChat");
                _ClearTableWeChat = value;
            }
        }
        public static List<M_ClearTable> ClearTableYunshanfu
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _ClearTableYunshanfu;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Same unconditional write-then-store pattern, under the key
                // "#111ClearTableYunshanfu"; as with the other lists, changing the list in place
                // does not update the store.
                ConfigInfo.SetSetClearTable(value, "#111ClearTableYunshanfu");
                _ClearTableYunshanfu = value;
            }
        }
    }
}
