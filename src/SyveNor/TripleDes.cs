/*
 * Encrypts and decrypts files with Triple DES. It uses a 24-byte key and an 8-byte IV, both folded
 * from the password alone, so a given password always gives the same pair. Create returns one
 * shared instance whose TripleDES object builds a new transform on each call. The base class then
 * streams the file through that transform.
 */
using System.Security.Cryptography;

namespace SyveNor
{
    public class TripleDes : BaseEncryption
    {
    #region "singleton object"
        
        private TripleDes()
        {
        }
        private static TripleDes mInstance;
        /// <summary>
        /// Constructs the instance on the first call and returns that same object afterwards.
        /// </summary>
        public static TripleDes Create()
        {
            if (mInstance == null)
            {
                mInstance = new TripleDes();
            }
            return mInstance;
        }
    #endregion


        #region "encryption object (singleton)"
        /// <summary>
        /// Framework TripleDES, distinct from this class because of the different casing of its
        /// name.
        /// </summary>
        private TripleDES m_CryptoAgent = TripleDES.Create();
        #endregion

        public override KeySizes[] LegalKeySizes
        {
            get { return m_CryptoAgent.LegalKeySizes; }
        }
        public override KeySizes[] LegalBlockSizes
        {
            get { return m_CryptoAgent.LegalBlockSizes; }
        }
        public override int BlockSize
        {
            get { return m_CryptoAgent.BlockSize; }
        }
        public override int KeySize
        {
            get { return m_CryptoAgent.KeySize; }
        }

        public override void Encrypt(string inputFilePath, string outputFilePath, string password)
        {
            ICryptoTransform encryptor = m_CryptoAgent.CreateEncryptor(GetKey(password), GetIV(password));
            base.PerformEncryption(encryptor, inputFilePath, outputFilePath);
        }

        public override void Decrypt(string inputFilePath, string outputFilePath, string password)
        {
            ICryptoTransform decryptor = m_CryptoAgent.CreateDecryptor(GetKey(password), GetIV(password));
            base.PerformDecryption(decryptor, inputFilePath, outputFilePath);
        }

        #region "helper methods"
        private byte[] GetKey(string password)
        {
            // 24 bytes, which is three 8-byte DES keys.
            return GetKey(password, 24);
        }
        /// <summary>
        /// Eight bytes to match the 64-bit block; this calls the base two-argument GetIV, not this
        /// method.
        /// </summary>
        private byte[] GetIV(string password)
        {
            return GetIV(password, 8);
        }
        #endregion

    }

}
