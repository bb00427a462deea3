/*
 * Encrypts text with DES and returns it as uppercase hex, and reverses that. Encode turns UTF-8
 * bytes into ciphertext and then into hex pairs, while Decode parses the hex pairs back to bytes,
 * decrypts them and reads the result as UTF-8. Both use the ASCII bytes of the key as the DES key
 * and as the IV, so the same key string must be passed to each.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace PRIDALIA.Util
{
    public class Encrypt
    {
        public static string Encode(string str, string key)
        {
            DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
            // The key string must give exactly 8 ASCII bytes, the size DES accepts for both key
            // and IV.
            dsp.IV = dsp.Key = Encoding.ASCII.GetBytes(key);
            Byte[] buf = Encoding.UTF8.GetBytes(str);
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, dsp.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(buf, 0, buf.Length);
                cs.FlushFinalBlock();
                buf = ms.ToArray();
            }
            return ToHexString(buf);
        }

        public static string Decode(string str, string key)
        {
            DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
            dsp.IV = dsp.Key = Encoding.ASCII.GetBytes(key);
            Byte[] buf = FromHexString(str);
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, dsp.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(buf, 0, buf.Length);
                cs.FlushFinalBlock();
                buf = ms.ToArray();
            }
            return Encoding.UTF8.GetString(buf);
        }

        private static string ToHexString(Byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in data)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            return sb.ToString();
        }

        private static Byte[] FromHexString(string data)
        {
            // Each byte takes two hex characters, so an odd trailing character is ignored; "0AFF"
            // yields bytes 10 and 255.
            int length = data.Length / 2;
            Byte[] buf = new Byte[length];
            for (int i = 0; i < length; i++)
            {
                buf[i] = (byte)Int32.Parse(data.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return buf;
        }
    }
}
