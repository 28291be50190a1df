/*
 * Encrypts and decrypts byte arrays and strings with a Rijndael key and IV fixed when the class is
 * first used. The byte methods push data through a CryptoStream into a memory stream, and the
 * string methods add a text layer on top: UTF-8 or dash-separated hex for the plain side, base64
 * for the cipher side. Encrypt(string) and Decrypt(string) are one round-trip pair.
 * UnreadableStringFromHexString and ReadableStringFromString are the other.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace Oblania.Data
{
    public static class CryptKeeper
    {
        // Placeholder: supply the real 256-bit key.
        private static byte[] Key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] _iv = { 0xE3, 0xBA, 0xB7, 0x24, 0x3C, 0xDB, 0x81, 0xC5, 0x45, 0xCE, 0x3D, 0x37, 0xBC, 0x07, 0x0D, 0xA9 };

        public static byte[] IV
        {
            // The getter is private, so code outside this class can assign the IV but never read
            // it back.
            private get { return _iv; }
            set { _iv = value; }
        }

        static readonly ICryptoTransform _encryptor;
        static readonly ICryptoTransform _decryptor;

        /// <summary>
        /// RijndaelManaged defaults to a 128-bit block, CBC mode and PKCS7 padding, and the 32-byte
        /// key selects a 256-bit key size. Both transforms are built once here and shared by every
        /// later call.
        /// </summary>
        static CryptKeeper()
        {
            var rm = new RijndaelManaged();
            _encryptor = rm.CreateEncryptor(Key, _iv);
            _decryptor = rm.CreateDecryptor(Key, _iv);
        }

        /// <summary>
        /// Disposing the CryptoStream at the end of the using block writes the final padded block.
        /// ToArray must therefore come after it, and MemoryStream.ToArray still works on the closed
        /// stream. Encrypting 20 bytes gives 32 bytes, and encrypting 16 bytes also gives 32,
        /// because PKCS7 always adds padding. Decrypting input with a bad length or bad padding
        /// throws a CryptographicException when the stream is disposed.
        /// </summary>
        private static byte[] Process(byte[] buffer, ICryptoTransform transform)
        {
            var stream = new MemoryStream();
            using (var cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(buffer, 0, buffer.Length);
            }
            return stream.ToArray();
        }

        public static byte[] Encrypt(byte[] buffer)
        {
            return Process(buffer, _encryptor);
        }

        public static byte[] Decrypt(byte[] buffer)
        {
            return Process(buffer, _decryptor);
        }
        /// <summary>
        /// Encrypts UTF-8 text, giving base64 text (how files of the store are written). Null stays
        /// null.
        /// </summary>
        public static string Encrypt(string text)
        {
            return text == null ? null : UnreadableStringFromString(text);
        }

        /// <summary>
        /// Decrypts base64 text written by Encrypt(string). Null stays null.
        /// </summary>
        public static string Decrypt(string text)
        {
            return text == null ? null : ReadableStringFromUnreadableString(text);
        }

        /// <summary>
        /// Gives the same result as Decrypt(string), including null for null.
        /// </summary>
        public static string DecryptString(string text)
        {
            return Decrypt(text);
        }

        //Converts a hypen-separated "XX-YY-ZZ" ASCII string version of a byte array into an unreadable base64 string
        internal static string UnreadableStringFromHexString(string hypenSeperatedEncryptionKeyString)
        {            
            // Turns "0A-FF" into the bytes {0x0A, 0xFF}, encrypts them and returns base64. An
            // empty string splits into one empty part, which Byte.Parse rejects with a
            // FormatException.
            return Convert.ToBase64String(Encrypt(
                hypenSeperatedEncryptionKeyString.Split('-').Select(
                    s=>Byte.Parse(s,System.Globalization.NumberStyles.AllowHexSpecifier)
                    ).ToArray()
                ));
        }
        //Converts a UTF-8 string into an unreadable base64 string
        internal static string UnreadableStringFromString(string human)
        {
            var plainBytes = System.Text.Encoding.UTF8.GetBytes(human);
            var encryptedBytes = Encrypt(plainBytes);
            return Convert.ToBase64String(encryptedBytes);
        }
        //Converts an unreadable base 64 string into a readable string of hyphen-separated hex bytes
        internal static string ReadableStringFromString(string unharmonious)
        {
            var encryptedBytes = Convert.FromBase64String(unharmonious);
            var decryptedBytes = Decrypt(encryptedBytes);
            // The "X" format adds no leading zero, so {0x0A, 0xFF} becomes "A-FF". Byte.Parse with
            // the hex style reads "A" back as 10, so the pair still round-trips.
            var decryptedString = string.Join("-",decryptedBytes.Select(b => b.ToString("X")));
            return decryptedString;
        }

        internal static string ReadableStringFromUnreadableString(string unreadable)
        {
            var encryptedBytes = Convert.FromBase64String(unreadable);
            var decryptedBytes = Decrypt(encryptedBytes);
            // The UTF-8 decoding mirrors the encoding in UnreadableStringFromString. Bytes that
            // were not written as UTF-8 come out with replacement characters.
            var decryptedString = System.Text.Encoding.UTF8.GetString(decryptedBytes);
            return decryptedString;
        }
    }
}
