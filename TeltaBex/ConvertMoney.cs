/*
 * Turns a decimal amount into a Chinese uppercase money string. ConvertSum formats the value to
 * two decimals, splits it at the point, and sends the integer digits to ConvertInt and the decimal
 * digits to ConvertSmall. ConvertInt cuts the integer digits from the right into groups of at most
 * four and converts each group with ConvertGroup. ConvertGroup picks the 4-, 3-, 2- or 1-digit
 * converter by length, and all of them are built on ConvertDigit. ConvertInt then joins the groups
 * with 万 and 亿 and tidies the text with string replacements whose search strings come from
 * LookupText.
 */
using System;

namespace TeltaBex
{
    public class ConvertMoney
    {
        /// <summary>
        /// 将金额转换等中文大写金额
        /// </summary>
        /// <param name="_money">小写金额   如：1354564.57</param>
        /// <returns>返回str  金额的中文大写</returns>
        public string ConvertSum(decimal _money)
        {
            // InvariantCulture fixes the decimal separator to '.', so the Split below finds it,
            // and F2 yields exactly two decimal digits, e.g. 1354564.57 gives "1354564.57".
            string str = _money.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            string strReturn;
            // The limit is tested on the unrounded value, and larger amounts get a fixed text
            // instead of a conversion, which keeps the integer part within the 12 digits
            // ConvertInt accepts.
            if (_money > 999999999999.99m)    // 超出可转换的范围
            {
                strReturn = "超过万亿";
            }
            else
            {
                string[] s = str.Split('.');
                if (s.Length == 1)          // 如果是整数
                {
                    strReturn = ConvertInt(str);
                }
                else
                {
                    // For "1354564.57" the parts are "1354564" and "57", and the result is the
                    // integer text followed by the decimal text.
                    string a = ConvertInt(s[0]);                           // 转换整数部分
                    string b = ConvertSmall(s[1]);                         // 转换小数部分
                    strReturn = a + b;
                }
            }
            return strReturn;
        }


        /// <summary>
        /// Returns an empty string for more than 12 characters; otherwise groups the digits from
        /// the right in fours and inserts the unit separators between groups.
        /// </summary>
        private string ConvertInt(string str)
        {
            string result = "", str_1, str_2, str_3;
            int len = str.Length;
            if (len > 12)
            {
                result = "";
            }
            else if (len > 8)
            {
                // For 12 digits such as "123456789012" the groups are "9012", "5678" and the
                // leading "1234"; a 9-digit string leaves a one-digit leading group.
                str_3 = str.Substring(len - 4, 4);
                result = ConvertGroup(str_3);
                str_2 = str.Substring(len - 8, 4);
                result = ConvertGroup(str_2) + "万" + result;
                str_1 = str.Substring(0, len - 8);
                result = ConvertGroup(str_1) + "亿" + result;
                // Each replacement runs on the output of the one before, so their order matters;
                // the same pattern is replaced twice because one String.Replace pass can leave new
                // matches where replaced text meets its neighbours.
                result = result.Replace(LookupText(292), "亿");
                result = result.Replace(LookupText(300), "零");
                result = result.Replace(LookupText(272), "零");
                result = result.Replace(LookupText(272), "零");
            }
            else if (len > 4)
            {
                // For "1354564" the low group is "4564" and the high group "135", giving 壹佰叁拾伍 + 万
                // + the low group's text before the cleanup replacement.
                str_2 = str.Substring(len - 4, 4);
                result = ConvertGroup(str_2);
                str_1 = str.Substring(0, len - 4);
                result = ConvertGroup(str_1) + "万" + result;
                result = result.Replace(LookupText(272), "零");
            }
            else
            {
                result = ConvertGroup(str);
            }

            // If the last two characters equal one of four looked-up strings, they are collapsed
            // into the single unit character chosen for that case.
            len = result.Length;
            if (len >= 2)
            {
                string lastTwo = result.Substring(len - 2, 2);
                if (lastTwo == LookupText(308))
                    result = result.Substring(0, len - 2) + "佰";
                else if (lastTwo == LookupText(316))
                    result = result.Substring(0, len - 2) + "仟";
                else if (lastTwo == LookupText(324))
                    result = result.Substring(0, len - 2) + "万";
                else if (lastTwo == LookupText(332))
                    result = result.Substring(0, len - 2) + "亿";
            }
            return result;
        }

        /// <summary>
        /// 将小数部分逐位转换成中文大写
        /// </summary>
        private string ConvertSmall(string str)
        {
            // The text starts with 圆 and then gets one digit character per decimal place, with no
            // unit between, so "57" gives 圆伍柒.
            string result = "圆";
            if (str.Length == 1)
            {
                result = ConvertDigit(str);
            }
            else
            {
                result += ConvertDigit(str.Substring(0, 1));
                result += ConvertDigit(str.Substring(1, 1));
            }
            return result;
        }

        /// <summary>
        /// 按位数将不超过四位的数转换成中文大写
        /// </summary>
        private string ConvertGroup(string str)
        {
            // Lengths other than 1 to 4, such as an empty group, fall to the default and yield an
            // empty string before the replacement.
            string result = "";
            switch (str.Length)
            {
                case 4:
                    result = Convert4Digit(str);
                    break;
                case 3:
                    result = Convert3Digit(str);
                    break;
                case 2:
                    result = Convert2Digit(str);
                    break;
                case 1:
                    result = ConvertDigit(str);
                    break;
                default:
                    break;
            }
            result = result.Replace(LookupText(358), "拾");
            return result;
        }

        /// <summary>
        /// 将四位数转换成中文大写金额
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string Convert4Digit(string str)
        {
            string firstDigit = str.Substring(0, 1);
            string secondDigit = str.Substring(1, 1);
            string thirdDigit = str.Substring(2, 1);
            string fourthDigit = str.Substring(3, 1);
            string result = "";
            // Each digit is followed by its place unit, so "4564" first becomes 肆仟伍佰陆拾肆 before the
            // replacements.
            result = result + ConvertDigit(firstDigit) + "仟";
            result = result + ConvertDigit(secondDigit) + "佰";
            result = result + ConvertDigit(thirdDigit) + "拾";
            result = result + ConvertDigit(fourthDigit);
            result = result.Replace(LookupText(372), "零");
            result = result.Replace(LookupText(380), "零");
            result = result.Replace(LookupText(388), "零");
            result = result.Replace(LookupText(272), "零");
            result = result.Replace(LookupText(272), "零");
            result = result.Replace(LookupText(272), "零");

            // restAllZero ends true only when every digit after the first is '0'.
            bool restAllZero = true;
            if (str.Length > 1)
            {
                string restStr = str.Substring(1);
                int i = 0;
                while (i < restStr.Length)
                {
                    if (restStr[i] != '0')
                    {
                        restAllZero = false;
                    }
                    i++;
                }
            }
            // For "3000" the tail "000" is all zeros and the first digit is 3, so every remaining
            // 零 is removed; for "0300" the leading '0' keeps them.
            if (restAllZero && str[0] != '0')
                result = result.Replace("零", "");
            return result;
        }

        /// <summary>
        /// 将三位数转换成中文大写金额
        /// </summary>
        private string Convert3Digit(string str)
        {
            string firstDigit = str.Substring(0, 1);
            string secondDigit = str.Substring(1, 1);
            string thirdDigit = str.Substring(2, 1);
            string result = "";
            // "135" becomes 壹佰叁拾伍 before the zero handling below.
            result = result + ConvertDigit(firstDigit) + "佰";
            result = result + ConvertDigit(secondDigit) + "拾";
            result = result + ConvertDigit(thirdDigit);

            bool restAllZero = true;
            if (str.Length > 1)
            {
                string restStr = str.Substring(1);
                int i = 0;
                while (i < restStr.Length)
                {
                    if (restStr[i] != '0')
                    {
                        restAllZero = false;
                    }
                    i++;
                }
            }
            result = result.Replace(LookupText(380), "零");
            result = result.Replace(LookupText(388), "零");
            result = result.Replace(LookupText(272), "零");
            result = result.Replace(LookupText(272), "零");
            // As in Convert4Digit, 零 is dropped only when the first digit is non-zero and both
            // later digits are zero, e.g. "500".
            if (restAllZero && str[0] != '0')
                result = result.Replace("零", "");
            return result;
        }

        /// <summary>
        /// Public, unlike the other helpers; "10" becomes 壹拾零 before its two replacements.
        /// </summary>
        public string Convert2Digit(string str)
        {
            string result = "";
            result = ConvertDigit(str.Substring(0, 1)) + "拾";
            result += ConvertDigit(str.Substring(1, 1));
            result = result.Replace(LookupText(388), "零");
            result = result.Replace(LookupText(272), "零");
            return result;
        }


        //数字转换为大写金额
        private string ConvertDigit(string digit)
        {
            // Any input other than a single ASCII digit, such as "-" or an empty string, returns
            // an empty string.
            string result = "";
            switch (digit)
            {
                case "0":
                    result = "零";
                    break;
                case "1":
                    result = "壹";
                    break;
                case "2":
                    result = "贰";
                    break;
                case "3":
                    result = "叁";
                    break;
                case "4":
                    result = "肆";
                    break;
                case "5":
                    result = "伍";
                    break;
                case "6":
                    result = "陆";
                    break;
                case "7":
                    result = "柒";
                    break;
                case "8":
                    result = "捌";
                    break;
                case "9":
                    result = "玖";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Fetches a string by numeric id from another class and casts it to string; the search
        /// strings for most of the Replace calls in this class come from here.
        /// </summary>
        private static string LookupText(int id)
        {
            return (string)ECA8FACy11eFZ6rhfx.C0900LwD3WJ7aqeNuN.sUhVyDkJB(id);
        }
    }
}
