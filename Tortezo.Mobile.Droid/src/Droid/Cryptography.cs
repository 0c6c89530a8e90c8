/*
 * Provides a SHA-1 hex digest and passphrase-based encryption for strings. Encrypt draws a random
 * 32-byte salt and a random 32-byte IV, derives a 32-byte key from the passphrase and salt with
 * PBKDF2, and encrypts with Rijndael in CBC mode using 256-bit blocks. The output is Base64 of
 * salt, IV and ciphertext joined in that order. Decrypt splits that same layout back out, so both
 * methods depend on the same Keysize and DerivationIterations.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Tortezo.Mobile.Droid
{
    public class Cryptography : ICryptography
    {
        /// <summary>
        /// Serves as both key size and block size in bits: 256 / 8 = 32 bytes each for the key, the
        /// IV and the salt that Decrypt reads back.
        /// </summary>
        const int Keysize = 256;
        /// <summary>
        /// PBKDF2 iteration count; Decrypt rederives the key with this value, so changing it leaves
        /// earlier ciphertexts undecryptable.
        /// </summary>
        const int DerivationIterations = 1000;

        public string Hash(string text)
        {
            using (var sha1 = SHA1.Create())
            {
                byte[] textdata = Encoding.UTF8.GetBytes(text);
                byte[] hash = sha1.ComputeHash(textdata);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // X2 writes two uppercase hex digits per byte, so the 20-byte SHA-1 digest
                    // becomes a 40-character string.
                    sb.Append(hash[i].ToString("X2"));
                }

                return sb.ToString();
            }
        }

        public string Encrypt(string plainText, string passPhrase)
        {
            // A fresh salt and IV on each call make two encryptions of the same text give
            // different outputs.
            var saltStringBytes = Generate256BitsOfRandomEntropy();
            var ivStringBytes = Generate256BitsOfRandomEntropy();
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
            {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    // A 256-bit block needs a 32-byte IV, which Generate256BitsOfRandomEntropy
                    // supplies.
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, ivStringBytes))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // FlushFinalBlock writes the PKCS7-padded last block before the
                                // stream is read. A 5-byte plaintext pads to one 32-byte block, so
                                // the output is 32 + 32 + 32 = 96 bytes, or 128 Base64 characters.
                                cryptoStream.FlushFinalBlock();
                                var cipherTextBytes = saltStringBytes;
                                cipherTextBytes = cipherTextBytes.Concat(ivStringBytes).ToArray();
                                cipherTextBytes = cipherTextBytes.Concat(memoryStream.ToArray()).ToArray();
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Convert.ToBase64String(cipherTextBytes);
                            }
                        }
                    }
                }
            }
        }

        public string Decrypt(string cipherText, string passPhrase)
        {
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            // Splits the decoded bytes the way Encrypt laid them out: bytes 0–31 salt, 32–63 IV,
            // the rest ciphertext.
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();
            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
            {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
                    {
                        using (var memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // The plaintext is never longer than the padded ciphertext, so
                                // this buffer is large enough, and the count returned by Read
                                // bounds the decoded string.
                                var plainTextBytes = new byte[cipherTextBytes.Length];
                                var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
        }

        private byte[] Generate256BitsOfRandomEntropy()
        {
            var randomBytes = new byte[32];
            using (var rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetBytes(randomBytes);
            }
            return randomBytes;
        }
    }



}
