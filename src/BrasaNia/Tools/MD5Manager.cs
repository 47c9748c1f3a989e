using System;
using System.Linq;

namespace BrasaNia.Tools
{
    public static class MD5Manager
    {
        /// <summary>
        /// Returns the 32-character lowercase hex MD5 of the UTF-8 bytes of input. A null input
        /// throws.
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            using System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" pads each byte to two digits, e.g. 10 becomes "0a", so the length stays 32.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        public static bool VerifyMd5Hash(string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The case-insensitive match also accepts uppercase hex digests.
            return comparer.Compare(hashOfInput, hash) == 0;
        }
    }
}
