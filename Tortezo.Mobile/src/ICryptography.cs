/*
 * Hashing of strings, plus encryption and decryption keyed by a password.
 */
namespace Tortezo.Mobile
{
    public interface ICryptography
    {
        string Hash(string text);

        string Encrypt(string text, string password);

        string Decrypt(string text, string password);
    }
}
