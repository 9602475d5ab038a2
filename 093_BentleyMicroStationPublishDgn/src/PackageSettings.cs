using System.Security.Cryptography;
using System.Text;
using Bentley.ECObjects.Schema;
using Microsoft.Win32;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Data Class Holding Publish Settings for UI use
    /// </summary>
    public class PublishSettings
        {
        }

    /// <summary>
    /// Data Class Holding PackageSettings for UI use
    /// </summary>
    public class PackageSettings
        {
        #region Encryption/Decryption (required for security during saving/loading of info)

        static SymmetricAlgorithm s_SymmetricAlgorithm = null;

        /// <summary>
        /// encrpyts inputString and returns an encrypted string
        /// </summary>
        /// <returns></returns>
        static string Encrypt(string inputString)
            {
            byte[] buffer;
            ICryptoTransform encryptor = GetSymmetricAlgorithm().CreateEncryptor();
            ASCIIEncoding encoder = new ASCIIEncoding();
            buffer = encoder.GetBytes(inputString);
            return System.Convert.ToBase64String(encryptor.TransformFinalBlock(buffer, 0, buffer.Length));
            }

        /// <summary>
        /// decrypts inputString and returns a normal string
        /// </summary>
        /// <returns></returns>
        static string DecryptString(string InputText)
            {
            byte[] buffer;
            ICryptoTransform decryptor = GetSymmetricAlgorithm().CreateDecryptor();
            ASCIIEncoding encoder = new ASCIIEncoding();
            buffer = System.Convert.FromBase64String(InputText);
            return encoder.GetString(decryptor.TransformFinalBlock(buffer, 0, buffer.Length));
            }

        /// <summary>
        /// returns the symmetric algorithm, which initializes on first call
        /// </summary>
        /// <returns></returns>
        static SymmetricAlgorithm GetSymmetricAlgorithm()
            {
            if (null != s_SymmetricAlgorithm)
                return s_SymmetricAlgorithm;

            string strAlg = @"KEY_PHRASE_PLACEHOLDER";

            //placeholder initialization vector
            byte[] byKey = new byte[8];
            byKey[0] = 0;
            byKey[1] = 0;
            byKey[2] = 0;
            byKey[3] = 0;
            byKey[4] = 0;
            byKey[5] = 0;
            byKey[6] = 0;
            byKey[7] = 0;

            s_SymmetricAlgorithm = new TripleDESCryptoServiceProvider();

            MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();
            ASCIIEncoding encoder = new ASCIIEncoding();
            s_SymmetricAlgorithm.Key = hashProvider.ComputeHash(encoder.GetBytes(strAlg));
            s_SymmetricAlgorithm.IV = byKey;

            return s_SymmetricAlgorithm;
            }

        #endregion
        }
    }
