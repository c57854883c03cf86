/*
 * Provides conversion helpers for packed nibble fields and a byte-size formatter. CreateMaxValue
 * builds its largest value through ConvertNibbleToNumber, so the sentinel and the converted data
 * agree on width and sign.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RALNORIA.Interpreter
{
	/// <summary>
	/// 符号状態
	/// </summary>
	public enum SignState
    {
        Nonsigned = 0,
        Signed = 1,
        Unsigned = 2
    }

    public static class Utility
    {
        private static readonly string[] sizeSuffixes = { "bytes", "KB", "MB", "GB" };

        /// <summary>
        /// Size in bytes as text with its suffix, e.g. "12.3 KB".
        /// </summary>
        public static string SizeSuffix(int bytes, int decimals)
        {
            decimal size = bytes;
            int magnitude = 0;
            // Divides by 1024 until the value is below 1024 or the GB suffix is reached; 12595
            // bytes with 1 decimal gives 12.2998… and "12.3 KB", and the invariant culture keeps
            // '.' as separator.
            while (Math.Abs(size) >= 1024 && magnitude < sizeSuffixes.Length - 1)
            {
                size /= 1024;
                magnitude++;
            }

            return size.ToString("F" + decimals, CultureInfo.InvariantCulture) + " " + sizeSuffixes[magnitude];
        }

        internal static decimal CreateMaxValue(int nibbleCount, bool isSign)
        {
            var l = new List<byte>();
            // A leading 7 keeps the sign bit clear, so a signed field yields its largest positive
            // value: 3 nibbles give 0x7FF = 2047 signed and 0xFFF = 4095 unsigned.
            l.Add(isSign ? (byte)0x07 : (byte)0x0f);
            for (int i = 1; i < nibbleCount; i++)
            {
                l.Add(0x0f);
            }

            return ConvertNibbleToNumber(l, 0, nibbleCount, isSign);
        }

        /// <summary>
        /// ニブルデータを数値（整数・実数）に変換します。
        /// </summary>
        /// <param name="arr">変換元のniblデータの配列</param>
        /// <param name="offset">配列に対するオフセット。先頭から数えたniblデータの数で指定します。</param>
        /// <param name="len">変換対象のniblデータの数。</param>
        /// <param name="isSign">符号判定</param>
        /// <returns>変換後の数値</returns>
        internal static decimal ConvertNibbleToNumber(List<byte> arr, int offset, int len, bool isSign)
        {
            // Only the top bit of the first nibble marks a value as negative, and only when isSign
            // is set.
            isSign &= (arr[offset] & 0x08) > 0;  // 負の値かチェック（最上位ビットチェック）

            decimal result;
            ulong lx = 0, lw = 0;
            // Nibbles accumulate into lx most significant first, while lw builds an all-ones mask
            // of the same width; a ulong holds 16 nibbles, so a longer field loses its leading
            // nibbles.
            for (int i = 0; i < len; i++)
            {
                lx = lx << 4;
                lw = lw << 4;
                lx += arr[i + offset];
                lw += 0x0f;
            }

            // 負値なら2の補数を計算する
            if (isSign)
            {
                // Takes the two's complement over the field's width: F,F,E gives lx 0xFFE and lw
                // 0xFFF, XOR gives 1, and adding one gives 2, so the result is -2.
                lx ^= lw; // 補数取得
                lx++;   // +1
                result = lx;
                result *= decimal.MinusOne;
            }
            else
            {
                result = lx;
            }

            return result;
        }
    }
}
