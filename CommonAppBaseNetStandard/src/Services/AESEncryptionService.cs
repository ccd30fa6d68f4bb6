/*
 * Encrypts and decrypts text with a password fixed at construction and one static salt, passing
 * both to Crypto.EncryptAes and Crypto.DecryptAes. The string overloads wrap the cipher bytes in
 * Base64 so the result can be stored or sent as text, and the byte-array overloads throw
 * NotSupportedException.
 */
namespace CommonAppBaseNetStandard.Services
{
    using System;
    using CommonAppBaseNetStandard.MiscServices;

    public class AESEncryptionService : IEncryptionService
    {
        private readonly string _password;
        private readonly System.Text.Encoder _encoder = System.Text.Encoding.UTF8.GetEncoder();

        public AESEncryptionService(string password)
        {
            _password = password;
        }

        public string Encrypt(string unencrypted)
        {
            return Convert.ToBase64String(EncryptAsByteArray(unencrypted));
        }

        public string Decrypt(string encrypted)
        {
            // Expects Base64 text such as Encrypt returns; Convert.FromBase64String throws
            // FormatException on any other input.
            return DecryptFromByteArray(Convert.FromBase64String(encrypted));
        }

        public byte[] Encrypt(byte[] buffer)
        {
            throw new NotSupportedException();
        }

        public byte[] Decrypt(byte[] buffer)
        {
            throw new NotSupportedException();
        }

        public byte[] EncryptAsByteArray(string unencrypted)
        {
            return Crypto.EncryptAes(unencrypted, _password, Salt);
        }

        public string DecryptFromByteArray(byte[] encrypted)
        {
            return Crypto.DecryptAes(encrypted, _password, Salt);
        }

        /// <summary>
        /// Static, so every instance uses the same salt and only the password differs between
        /// instances.
        /// </summary>
        private static readonly byte[] Salt = System.Text.Encoding.UTF8.GetBytes("<SALT_PLACEHOLDER>");
    }
}
