/*
 * Extension helpers: a check for IPv4 address text, and forward or backward search for a byte
 * pattern inside a byte list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RALNORIA.Base
{
    public static class UtilityExtensions
    {
        public static bool IsValidateIP(this string address)
        {
            Regex r = new Regex("^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$");

            if (string.IsNullOrEmpty(address)) return false;
            return r.IsMatch(address);
        }

        public static int LastIndexOf(this List<byte> data, byte[] pattern)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            if (pattern == null)
                throw new ArgumentNullException("pattern");

            if (pattern.Length > data.Count)
                return -1;

            // Tries each start from the last one where the pattern fits down to 0. It checks the
            // first byte cheaply, then compares the rest from the end, so data 1 2 3 2 3 with
            // pattern 2 3 gives 3.
            for (int i = data.Count - pattern.Length; i >= 0; i--)
            {
                if (data[i] != pattern[0])
                    continue;

                int x;
                for (x = pattern.Length - 1; x >= 1; x--)
                {
                    if (data[i + x] != pattern[x])
                        break;
                }

                // x reaches 0 only when every byte after the first matched, which holds at once
                // for a one-byte pattern.
                if (x == 0)
                    return i;
            }

            return -1;
        }

        public static int IndexOf(this List<byte> data, byte[] pattern, int startIndex)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            if (pattern == null)
                throw new ArgumentNullException("pattern");

            if (pattern.Length > data.Count)
                return -1;

            // n is one past the last start where the pattern still fits; searching from 0, the
            // same example data and pattern give 1.
            int n = data.Count - pattern.Length + 1;

            for (int i = startIndex; i < n; i++)
            {
                if (data[i] != pattern[0])
                    continue;

                int x;
                for (x = pattern.Length - 1; x >= 1; x--)
                {
                    if (data[i + x] != pattern[x])
                        break;
                }

                if (x == 0)
                    return i;
            }

            return -1;
        }
    }
}
