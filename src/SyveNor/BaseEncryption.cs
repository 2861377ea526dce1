/*
 * Holds the shared machinery for the password-based file ciphers. It declares the abstract members
 * each algorithm class fills in, and it folds password bytes into a key or an IV of a given
 * length. It also has two loops that push a file through an ICryptoTransform into another file.
 * Subclasses derive a key and IV here, create a transform from their own algorithm object, and
 * hand it to PerformEncryption or PerformDecryption.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace SyveNor
{
    public abstract class BaseEncryption
    {
        public abstract void Encrypt(string inputFilePath, string outputFilePath, string password);
        public abstract void Decrypt(string inputFilePath, string outputFilePath, string password);
        public abstract KeySizes[] LegalKeySizes { get; }
        public abstract KeySizes[] LegalBlockSizes { get; }
        public abstract int BlockSize { get; }
        public abstract int KeySize { get; }
        #region "helper methods"
        /// <summary>
        /// Folds the UTF-16 bytes of the password into keySize bytes by XOR, cycling round the
        /// result array; the result depends only on the password, so Encrypt and Decrypt get the
        /// same key.
        /// </summary>
        protected byte[] GetKey(string password, int keySize)
        {
            byte[] result = new byte[keySize];
            // Doubling until the character count reaches keySize gives at least 2*keySize bytes,
            // because Unicode encoding uses two bytes per char; with keySize 8, "abcd" becomes
            // "abcdabcd", which is 16 bytes.
            while (password.Length > 0 && password.Length < keySize)
            {
                password += password;
            }
            byte[] passwordBytes = UnicodeEncoding.Unicode.GetBytes(password);
            int resultIndex = 0;
            for (int i = 0; i < passwordBytes.Length; i++)
            {
                result[resultIndex++] ^= passwordBytes[i];
                resultIndex %= keySize;
                //reset
                if (resultIndex == 0)
                {
                    // On each wrap the same byte is read again and also XORed into slot 0; with 16
                    // bytes and size 8, byte 7 goes to slots 7 and 0, byte 14 to slots 7 and 0,
                    // and byte 15 to slot 1.
                    i--;
                }
            }
            return result;
        }
        protected byte[] GetIV(string password, int ivSize)
        {
            byte[] result = new byte[ivSize];
            // The fixed suffix makes the IV differ from a key derived from the same password, and
            // it keeps the string non-empty so the doubling loop below ends.
            password += "rkhqjw";
            while (password.Length < ivSize)
            {
                password += password;
            }
            byte[] passwordBytes = UnicodeEncoding.Unicode.GetBytes(password);
            int resultIndex = 0;
            for (int i = 0; i < passwordBytes.Length; i++)
            {
                //add next bytes from the password to result, 
                //starting at index 0,
                //but use bitwise XOR
                result[resultIndex++] ^= passwordBytes[i];

                //index always 0 to result.Length-1
                resultIndex %= ivSize;

                //reset indexing
                if (resultIndex == 0)
                {
                    i--;
                }
            }
            return result;
        }
        protected void PerformEncryption(ICryptoTransform encryptor, string inputFilePath, string outputFilePath)
        {
            using (FileStream fin = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
            using (FileStream fout = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
            {
                // The transform sits on the write side: plain bytes written to cout come out
                // encrypted in fout.
                CryptoStream cout = new CryptoStream(fout, encryptor, CryptoStreamMode.Write);

                int bytesRead = 0;
                byte[] buffer = new byte[1024];
                long totalToRead = fin.Length;
                long totalRead = 0;
                // Stops once the count of bytes read reaches the file length taken at open.
                while (totalRead < totalToRead)
                {
                    bytesRead = fin.Read(buffer, 0, 1024);
                    cout.Write(buffer, 0, bytesRead);
                    totalRead += bytesRead;
                }

                // Closing the CryptoStream writes the final padded block; without this step the
                // output would lack its last block.
                cout.Close();
                cout.Dispose();

                fin.Close();
                fin.Dispose();
                fout.Close();
                fout.Dispose();
            }
        }
        protected void PerformDecryption(ICryptoTransform decryptor, string inputFilePath, string outputFilePath)
        {
            using (FileStream fin = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
            using (FileStream fout = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
            {
                // Ciphertext written into cout comes out decrypted in fout; closing it below
                // handles the last block and removes the padding, which is where a wrong password
                // usually shows up as a CryptographicException.
                CryptoStream cout = new CryptoStream(fout, decryptor, CryptoStreamMode.Write);

                int bytesRead = 0;
                byte[] buffer = new byte[1024];
                long totalToRead = fin.Length;
                long totalRead = 0;
                while (totalRead < totalToRead)
                {
                    bytesRead = fin.Read(buffer, 0, 1024);
                    cout.Write(buffer, 0, bytesRead);
                    totalRead += bytesRead;
                }

                cout.Close();
                cout.Dispose();

                fin.Close();
                fin.Dispose();
                fout.Close();
                fout.Dispose();
            }
        }

        #endregion
    }
}
