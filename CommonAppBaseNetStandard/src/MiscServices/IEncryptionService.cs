/*
 * Paired Encrypt and Decrypt overloads, one pair for strings and one for byte arrays.
 */
namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IEncryptionService
    {
        string Encrypt(string unencrypted); 
        string Decrypt(string encrypted);
        byte[] Encrypt(byte[] buffer);
        byte[] Decrypt(byte[] buffer);
    }

}
