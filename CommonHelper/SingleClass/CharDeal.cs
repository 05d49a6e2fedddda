/*
 * Keeps only the ASCII digits and decimal points of a trimmed string, in their original order.
 */
using System;

namespace CommonHelper.SingleClass
{
    public class CharDeal
    {
        public static string OnlyNumber(string text)
        {
            string result = "";

            text = text.Trim();
            char tempChar;
            for (int i = 0; i < text.Length; i++)
            {
                tempChar = text[i];
                // For example, " -1,234.5 " gives "1234.5", and every dot is kept, so "1.2.3"
                // stays as it is; a null text throws at Trim.
                if (tempChar == '0' || tempChar == '1' || tempChar == '2'
                    || tempChar == '3' || tempChar == '4' || tempChar == '5'
                    || tempChar == '6' || tempChar == '7' || tempChar == '8'
                    || tempChar == '9' || tempChar == '.')
                {
                    result += tempChar;
                }
            }

            return result;
        }
    }
}
