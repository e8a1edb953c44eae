using System;
using System.Security.Cryptography;
using System.Text;

namespace CyteNo.Identity
{
    /// <summary>
    /// Purchase and unlock records, kept in UnityEngine.PlayerPrefs with an HMAC-SHA256 seal made
    /// with the crypto key that PlayerService.SetupCheatDetection gives it. A value whose seal does
    /// not match, because it was changed outside the game, counts as absent; so does every value
    /// while no crypto key is set.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static string CryptoKey = "";

        public static bool HasKey(string key)
        {
            return Read(key) != null;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read(key) ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(key, value + "|" + Seal(key, value));
        }

        public static void DeleteKey(string key)
        {
            UnityEngine.PlayerPrefs.DeleteKey(key);
        }

        private static string Read(string key)
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key, null);
            int split = stored == null || CryptoKey.Length == 0 ? -1 : stored.LastIndexOf('|');
            if (split < 0)
            {
                return null;
            }
            string value = stored.Substring(0, split);
            return stored.Substring(split + 1) == Seal(key, value) ? value : null;
        }

        private static string Seal(string key, string value)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(CryptoKey)))
            {
                return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(key + "\n" + value)));
            }
        }
    }
}
