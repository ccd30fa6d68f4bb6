/*
 * Encrypts text to bytes and back with AES in CBC mode with PKCS7 padding, using a key derived
 * from a password and salt. Both directions derive the key through CreateDerivedKey, which keeps
 * the most recent key, password and salt in static fields under one lock.
 */
using PCLCrypto;
using System.Linq;
using System.Text;

namespace CommonAppBaseNetStandard.Services
{
    public static class Crypto
    {
        private static byte[] _cachedKey;
        private static string _cachedKeyPassword;
        private static byte[] _cachedKeySalt;
        private static readonly object _cacheLock = new object();

        /// <summary>
        /// The same salt bytes must be kept and passed to both encryption and decryption.
        /// </summary>
        public static byte[] CreateSalt(uint lengthInBytes)
        {
            var salt = WinRTCrypto.CryptographicBuffer.GenerateRandom(lengthInBytes);
            return salt;
        }

        public static byte[] CreateDerivedKey(string password, byte[] salt, int keyLengthInBytes = 32, int iterations = 1000)
        {
            lock (_cacheLock)
            {
                // Salt is compared by content, so an equal copy still hits the cache; a null salt
                // never does.
                if (_cachedKeyPassword == password && _cachedKey != null && _cachedKeySalt != null && salt != null && _cachedKeySalt.SequenceEqual(salt)) return _cachedKey;

                var pbkdf2 = NetFxCrypto.DeriveBytes.GetBytes(password, salt, iterations, keyLengthInBytes);
                _cachedKey = pbkdf2;
                _cachedKeyPassword = password;
                // Cloning keeps later changes to the caller's array from altering the cached
                // comparison.
                _cachedKeySalt = (byte[])salt.Clone();
                return pbkdf2;
            }
        }

        public static byte[] EncryptAes(string data, string password, byte[] salt)
        {
            var derivedKey = CreateDerivedKey(password, salt);

            var alg = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var symetricKey = alg.CreateSymmetricKey(derivedKey);

            var result = WinRTCrypto.CryptographicEngine.Encrypt(symetricKey, Encoding.UTF8.GetBytes(data));

            return result;
        }

        public static string DecryptAes(byte[] data, string password, byte[] salt)
        {
            var derivedKey = CreateDerivedKey(password, salt);

            var alg = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var symetricKey = alg.CreateSymmetricKey(derivedKey);

            var result = WinRTCrypto.CryptographicEngine.Decrypt(symetricKey, data);

            // UTF-8 decoding mirrors the encoding used in EncryptAes.
            return Encoding.UTF8.GetString(result, 0, result.Length);
        }
    }
}
