using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The login challenge cipher: the password is hashed to a 256-bit Rijndael key; the challenge is
/// encrypted in CBC mode from a zero IV and the last 16-byte block is the answer, so the controller,
/// holding the same password, computes the same 16 bytes. In the global namespace: both SyroTix and
/// HLUtilities use it unqualified.
/// </summary>
public class RijndaelHL
{
    private readonly byte[] key;

    public RijndaelHL(string password)
    {
        using (SHA256 sha = SHA256.Create())
        {
            key = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
        }
    }

    public byte[] EncryptString(string text)
    {
        using (Rijndael rijndael = Rijndael.Create())
        {
            rijndael.Key = key;
            rijndael.IV = new byte[16];
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
            byte[] cipher = rijndael.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] result = new byte[16];
            System.Array.Copy(cipher, cipher.Length - 16, result, 0, 16);
            return result;
        }
    }
}
