/*
 * Builds random strings of ASCII letters and digits from one shared Random, so repeated calls
 * never reseed.
 */
using System;
using System.Text;

namespace CommonAppBaseNetStandard.Helpers
{
    public static class Randomizer
    {
        private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private static readonly Random Random = new Random();

        public static string GetRandomString(int length)
        {
            var result = new StringBuilder(length);
            // Random is not thread-safe, so concurrent callers take turns on it for the whole
            // loop.
            lock (Random)
            {
                for (var i = 0; i < length; i++)
                    result.Append(Characters[Random.Next(Characters.Length)]);
            }
            // A length of 0 gives an empty string.
            return result.ToString();
        }
    }
}
