/*
 * Extension helpers that turn strings and objects into ints with a fallback value, and copy a
 * marshalable struct's unmanaged layout into a new byte array.
 */
using System;
using System.Runtime.InteropServices;
namespace update
{
    public static class Exetension
    {
        public static int ToInt(this string str, int _default=0)
        {
            int value;
            bool flag = int.TryParse(str, out value);
            // TryParse already returns false for null, so the null check just makes the fallback
            // explicit; for example "12a" with a default of 5 yields 5.
            if (!flag || str == null)
            {
                value = _default;
            }
            return value;
        }
        public static int ObjectToInt(this object obj,int _default=0)
        {
            if (obj == null)
            {
                return _default;
            }
            // Non-null objects are parsed from their ToString text, so a boxed 7 gives 7 while 7.5
            // fails parsing and gives the default.
            return obj.ToString().ToInt( _default);
        }
        public static byte[] StructToBytes(this object structObj)
        {
            int num = Marshal.SizeOf(structObj);
            // The buffer is sized by Marshal.SizeOf and released in finally, so it is freed even
            // if StructureToPtr or Copy throws.
            IntPtr intPtr = Marshal.AllocHGlobal(num);
            byte[] result;
            try
            {
                Marshal.StructureToPtr(structObj, intPtr, false);
                byte[] array = new byte[num];
                Marshal.Copy(intPtr, array, 0, num);
                result = array;
            }
            finally
            {
                Marshal.FreeHGlobal(intPtr);
            }
            return result;
        }
    }
}
