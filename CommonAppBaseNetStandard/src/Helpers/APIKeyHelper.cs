using System.Linq;
using System.Text;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// An API key is at least 16 characters followed by 2 hex digits: the sum of the UTF-8 bytes
    /// of those characters modulo 256. The check tells a typed-in API key from a login.
    /// </summary>
    public static class APIKeyHelper
    {
        public static bool HasValidChecksum(string apiKey)
        {
            // A key needs at least 16 body characters plus the 2 checksum digits. Null or shorter
            // input is never valid.
            if (apiKey == null || apiKey.Length < 18)
                return false;

            var body = apiKey.Substring(0, apiKey.Length - 2);
            // Example: sixteen 'A's (65 each) sum to 1040, and 1040 % 256 = 16, so the key must
            // end in "10".
            var checksum = Encoding.UTF8.GetBytes(body).Sum(b => b) % 256;
            // The hex digits may be in either case, so "0a" and "0A" both match.
            return string.Equals(apiKey.Substring(apiKey.Length - 2), checksum.ToString("X2"), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
