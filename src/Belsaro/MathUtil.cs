/*
 * Random integers and MD5 digests.
 */
using System;
using System.Text;

namespace Belsaro
{
    public static class MathUtil
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// A random integer from min up to but not including max, so random(0, list.Count) is a
        /// valid index.
        /// </summary>
        public static int random(int min, int max)
        {
            return _random.Next(min, max);
        }

        /// <summary>
        /// The MD5 of the UTF-8 bytes of text, as 32 lower-case hex digits.
        /// </summary>
        public static string MD5(string text)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
