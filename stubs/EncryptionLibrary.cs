/*
 * Stand-in for the KellermanSoftware encryption library, which no package registry serves. It holds
 * only the members this program calls and does the work with System.Security.Cryptography and
 * System.IO.Compression: password-based encryption per provider, zip compression and
 * overwrite-then-delete erasing.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace KellermanSoftware.EncryptionLibrary
{
    public enum EncryptionProvider
    {
        DES = 0,
        RC2 = 1,
        TripleDES = 2,
        Rijndael = 3,
        AES = 4,
    }

    public enum CompressionType
    {
        Zip = 0,
    }

    public class Encryption
    {
        private const int SaltLength = 16;
        private const int CheckLength = 4;

        public Encryption()
        {
        }

        /// <summary>
        /// The library's own licence data; the stand-in keeps no licence of its own.
        /// </summary>
        public Encryption(string userName, string licenseKey)
        {
        }

        private static SymmetricAlgorithm Create(EncryptionProvider provider)
        {
            switch (provider)
            {
                case EncryptionProvider.DES: return DES.Create();
                case EncryptionProvider.RC2: return RC2.Create();
                case EncryptionProvider.TripleDES: return TripleDES.Create();
                case EncryptionProvider.Rijndael:
                    RijndaelManaged rijndael = new RijndaelManaged();
                    rijndael.BlockSize = 256;
                    rijndael.KeySize = 256;
                    return rijndael;
                default:
                    Aes aes = Aes.Create();
                    aes.KeySize = 256;
                    return aes;
            }
        }

        /// <summary>
        /// Derives key, IV and a check value from the password; the check value lets a wrong
        /// password be told apart before any output is written.
        /// </summary>
        private static byte[] Derive(SymmetricAlgorithm algorithm, string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                byte[] key = derive.GetBytes(algorithm.KeySize / 8);
                algorithm.Key = key;
                algorithm.IV = derive.GetBytes(algorithm.BlockSize / 8);
                return derive.GetBytes(CheckLength);
            }
        }

        /// <summary>
        /// Deterministic: the salt comes from the key, so equal input gives equal output.
        /// </summary>
        public string EncryptString(EncryptionProvider provider, string key, string text)
        {
            using (SymmetricAlgorithm algorithm = Create(provider))
            using (SHA256 sha = SHA256.Create())
            {
                byte[] salt = new byte[SaltLength];
                Array.Copy(sha.ComputeHash(Encoding.UTF8.GetBytes(key)), salt, SaltLength);
                Derive(algorithm, key, salt);
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (ICryptoTransform transform = algorithm.CreateEncryptor())
                {
                    return Convert.ToBase64String(transform.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        public void EncryptFile(EncryptionProvider provider, string password, string source, string destination)
        {
            using (SymmetricAlgorithm algorithm = Create(provider))
            using (FileStream input = File.OpenRead(source))
            using (FileStream output = File.Create(destination))
            {
                byte[] salt = new byte[SaltLength];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }
                byte[] check = Derive(algorithm, password, salt);
                output.Write(salt, 0, salt.Length);
                output.Write(check, 0, check.Length);
                using (CryptoStream crypto = new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    input.CopyTo(crypto);
                }
            }
        }

        /// <summary>
        /// Returns false, writing nothing, when the password does not fit the file.
        /// </summary>
        public bool DecryptFile(EncryptionProvider provider, string password, string source, string destination)
        {
            using (SymmetricAlgorithm algorithm = Create(provider))
            using (FileStream input = File.OpenRead(source))
            {
                byte[] salt = new byte[SaltLength];
                byte[] stored = new byte[CheckLength];
                if (input.Read(salt, 0, SaltLength) != SaltLength || input.Read(stored, 0, CheckLength) != CheckLength)
                    return false;
                byte[] check = Derive(algorithm, password, salt);
                for (int i = 0; i < CheckLength; i++)
                    if (check[i] != stored[i])
                        return false;
                try
                {
                    using (FileStream output = File.Create(destination))
                    using (CryptoStream crypto = new CryptoStream(input, algorithm.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        crypto.CopyTo(output);
                    }
                }
                catch (CryptographicException)
                {
                    File.Delete(destination);
                    return false;
                }
                return true;
            }
        }

        public void CompressFile(CompressionType type, string source, string destination)
        {
            using (ZipArchive archive = new ZipArchive(File.Create(destination), ZipArchiveMode.Create))
            using (Stream entry = archive.CreateEntry(Path.GetFileName(source)).Open())
            using (FileStream input = File.OpenRead(source))
            {
                input.CopyTo(entry);
            }
        }

        public void DecompressFile(CompressionType type, string source, string destination)
        {
            using (ZipArchive archive = new ZipArchive(File.OpenRead(source), ZipArchiveMode.Read))
            using (Stream entry = archive.Entries[0].Open())
            using (FileStream output = File.Create(destination))
            {
                entry.CopyTo(output);
            }
        }

        /// <summary>
        /// Overwrites the whole file with zeros, then deletes it.
        /// </summary>
        public void SecureFileErase(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                byte[] zeros = new byte[4096];
                for (long left = stream.Length; left > 0; left -= zeros.Length)
                    stream.Write(zeros, 0, (int)Math.Min(left, zeros.Length));
                stream.Flush(true);
            }
            File.Delete(path);
        }

        public void SecureDirectoryErase(string directory, string pattern, SearchOption option)
        {
            foreach (string file in Directory.GetFiles(directory, pattern, option))
                SecureFileErase(file);
            Directory.Delete(directory, true);
        }
    }
}
