// Stand-in for the PCLCrypto package: WinRTCrypto (CryptographicBuffer.GenerateRandom, SymmetricKeyAlgorithmProvider
// .OpenAlgorithm(AesCbcPkcs7).CreateSymmetricKey, CryptographicEngine.Encrypt/Decrypt) and NetFxCrypto.DeriveBytes
// .GetBytes, as 001's Crypto class calls them, handing on to System.Security.Cryptography: RandomNumberGenerator,
// Rfc2898DeriveBytes (PBKDF2) and Aes in CBC mode with PKCS7 padding, with an all-zero IV when none is given.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public static class WinRTCrypto
    {
        public static CryptographicBufferImplementation CryptographicBuffer { get; } = new CryptographicBufferImplementation();
        public static SymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new SymmetricKeyAlgorithmProviderFactory();
        public static CryptographicEngineImplementation CryptographicEngine { get; } = new CryptographicEngineImplementation();
    }

    public static class NetFxCrypto
    {
        public static DeriveBytesImplementation DeriveBytes { get; } = new DeriveBytesImplementation();
    }

    public class CryptographicBufferImplementation
    {
        public byte[] GenerateRandom(uint length)
        {
            var buffer = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(buffer);
            }
            return buffer;
        }
    }

    public class DeriveBytesImplementation
    {
        public byte[] GetBytes(string password, byte[] salt, int iterations, int countBytes)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
            {
                return pbkdf2.GetBytes(countBytes);
            }
        }
    }

    public class SymmetricKeyAlgorithmProviderFactory
    {
        /// <summary>
        /// The algorithm argument is ignored, and the provider always does AES-CBC-PKCS7; PCLCrypto
        /// opens the algorithm that is named.
        /// </summary>
        public SymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm)
        {
            return new SymmetricKeyAlgorithmProvider();
        }
    }

    // The opened algorithm: AES-CBC-PKCS7, the only one the code opens.
    public class SymmetricKeyAlgorithmProvider
    {
        public CryptographicKey CreateSymmetricKey(byte[] keyMaterial)
        {
            return new CryptographicKey(keyMaterial);
        }
    }

    // An AES-CBC-PKCS7 key.
    public class CryptographicKey
    {
        private readonly byte[] _key;

        public CryptographicKey(byte[] key)
        {
            _key = key;
        }

        internal ICryptoTransform CreateTransform(byte[] iv, bool encrypt)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = _key;
                aes.IV = iv ?? new byte[aes.BlockSize / 8];
                return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
            }
        }
    }

    public class CryptographicEngineImplementation
    {
        public byte[] Encrypt(CryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var transform = key.CreateTransform(iv, true))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public byte[] Decrypt(CryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var transform = key.CreateTransform(iv, false))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
