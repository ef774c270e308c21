using System;
using System.Security.Cryptography;
using System.Text;

namespace GenericApp
{
    public static class Cipher
    {
        /// <summary>
        /// One-way: the same text always gives the same output (Base64 of its SHA-256), so stored
        /// passwords are compared in this form and never kept as plain text.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }
}
