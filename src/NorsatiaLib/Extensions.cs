/*
 * Array helpers: SubArray copies a slice of an array, and StringToByteArrayFastest parses hex text
 * at two digits per byte.
 */
using System;

namespace NorsatiaLib
{
    public static class Extensions
    {
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Turns pairs of hex digits, in either case, into their bytes.
        /// </summary>
        public static byte[] StringToByteArrayFastest(this string hex)
        {
            // An odd trailing digit is dropped, so "ABC" gives the single byte 0xAB.
            byte[] bytes = new byte[hex.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bytes;
        }
    }
}
