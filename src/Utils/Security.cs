using System;
using System.Security.Cryptography;
using System.Text;

namespace ElteVo.Utils
{
    /// <summary>
    /// Reversible encryption of the password kept in the settings files: AES with a fixed key and
    /// IV, the text as UTF-8 and the cipher text as Base64 so that it can stand in an XML file.
    /// </summary>
    public static class Security
    {
        private static readonly byte[] key = Encoding.ASCII.GetBytes("Ev7-Cfg!Info#Line$Station%Key026");
        private static readonly byte[] iv = Encoding.ASCII.GetBytes("Ev7-Cfg!InfoIV26");

        /// <summary>
        /// Encrypts the text and gives the cipher text as Base64.
        /// </summary>
        public static string EncryptString(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv));
            }
        }

        /// <summary>
        /// Decrypts Base64 cipher text made by EncryptString; the empty string gives the empty
        /// string, as the settings give it for a missing key.
        /// </summary>
        public static string DecryptString(string cipherText)
        {
            if (cipherText.Length == 0)
                return "";
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), iv));
            }
        }
    }
}
