// Stands in for the password hashing of WebMatrix.WebData: PBKDF2 (HMAC-SHA1, 1000 iterations) with a random
// 16-byte salt, stored as base64 of the salt followed by the 32-byte key.
using System;
using System.Linq;
using System.Security.Cryptography;

namespace WebMatrix.WebData
{
    internal static class PasswordHasher
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 1000;

        public static string Hash(string password)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
                return Convert.ToBase64String(pbkdf2.Salt.Concat(pbkdf2.GetBytes(KeySize)).ToArray());
        }

        public static bool Verify(string hash, string password)
        {
            if (string.IsNullOrEmpty(hash) || password == null)
                return false;
            byte[] stored = Convert.FromBase64String(hash);
            if (stored.Length != SaltSize + KeySize)
                return false;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, stored.Take(SaltSize).ToArray(), Iterations))
                return pbkdf2.GetBytes(KeySize).SequenceEqual(stored.Skip(SaltSize));
        }
    }
}
