/*
 * Holds the publish and package options used by the publish UI and moves them between those
 * objects and child elements of the settings XmlDocument root. PublishSettings maps its five flags
 * to element names through the parallel s_names array and the Values property, so both must keep
 * the same index order. PackageSettings writes every field as text: booleans as True/False, the
 * expiry in the round-trip "o" format, and a non-empty password encrypted with TripleDES and then
 * Base64 encoded. Loading reverses each step, and both loaders return false without touching the
 * target when their element is absent.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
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
        public bool CacheVisibleEdges;
        public bool AcceptOutOfDateVECaches;
        public bool FilterDesignHistory;
        public bool PublishDesignLinks;
        public bool RepublishAll;

        /// <summary>
        /// Entry i names the XML element for Values[i], so a new flag needs a name here and a slot
        /// at the same position in both the getter and the setter.
        /// </summary>
        static readonly string[] s_names = { "CacheVisibleEdges", "AcceptOutOfDateVECaches", "FilterDesignHistory", "PublishDesignLinks", "RepublishAll" };

        /// <summary>
        /// The getter returns a fresh array each time. The setter reads indexes 0 to 4, so an array
        /// shorter than five throws IndexOutOfRangeException.
        /// </summary>
        bool[] Values
            {
            get { return new bool[] { CacheVisibleEdges, AcceptOutOfDateVECaches, FilterDesignHistory, PublishDesignLinks, RepublishAll }; }
            set { CacheVisibleEdges = value[0]; AcceptOutOfDateVECaches = value[1]; FilterDesignHistory = value[2]; PublishDesignLinks = value[3]; RepublishAll = value[4]; }
            }

        /// <summary>
        /// Reads the PublishSettings element of the settings document; false when it is missing.
        /// </summary>
        public static bool LoadPublishSettings (XmlDocument document, PublishSettings publishSettings)
            {
            XmlNode node = document.DocumentElement.SelectSingleNode ("PublishSettings");
            if (null == node)
                return false;
            // Starting from the current values means a missing child keeps its old value. For
            // example, a file containing only <RepublishAll>true</RepublishAll> changes
            // RepublishAll alone. bool.Parse throws FormatException for text other than true or
            // false, in any letter case.
            bool[] values = publishSettings.Values;
            for (int i = 0; i < s_names.Length; i++)
                {
                XmlNode value = node.SelectSingleNode (s_names[i]);
                if (null != value)
                    values[i] = bool.Parse (value.InnerText);
                }
            // This write-back is required because the getter returned a copy; changing only the
            // local array would leave the fields unchanged.
            publishSettings.Values = values;
            return true;
            }

        /// <summary>
        /// Writes the PublishSettings element of the settings document.
        /// </summary>
        public void SavePublishSettings (XmlDocument document)
            {
            // A new element is appended without removing any existing PublishSettings element, and
            // the loader reads only the first one it finds.
            XmlElement node = document.CreateElement ("PublishSettings");
            bool[] values = Values;
            for (int i = 0; i < s_names.Length; i++)
                node.AppendChild (document.CreateElement (s_names[i])).InnerText = values[i].ToString ();
            document.DocumentElement.AppendChild (node);
            }
        }

    /// <summary>
    /// Kinds of protection of a package.
    /// </summary>
    public static class License_Type
        {
        /// <summary>
        /// License_type stores one of these integers as-is, and it is saved and loaded as its
        /// decimal text.
        /// </summary>
        public const int Protection_None = 0;
        public const int Password = 1;
        public const int Certificate = 2;
        }

    /// <summary>
    /// Data Class Holding PackageSettings for UI use
    /// </summary>
    public class PackageSettings
        {
        public bool CreatePackage;
        /// <summary>
        /// By default the package file is written to the user's temp folder.
        /// </summary>
        public string PackageFileFullPath = Path.Combine (Path.GetTempPath (), "Package.idgn");
        public string PackageFileDisplayName = "Package";
        public int License_type = License_Type.Protection_None;
        public bool RightExport = true;
        public bool RightView = true;
        public bool RightEdit = true;
        public bool RightPrint = true;
        public bool RemoveIModelsAfterPackaging;
        public DateTime ExpiryTime = DateTime.MaxValue;
        /// <summary>
        /// The password and certificate fields are private, so they change only through
        /// SetPassword, SetCertificate and LoadPackageSettings.
        /// </summary>
        string m_password = string.Empty;
        string m_certificate = string.Empty;
        string m_certificateRecipient = string.Empty;

        public string Password { get { return m_password; } }
        public string Certificate { get { return m_certificate; } }
        public string CertificateRecipient { get { return m_certificateRecipient; } }

        public void SetPassword (string password)
            {
            m_password = password;
            }

        public void SetCertificate (string certificate, string recipient)
            {
            m_certificate = certificate;
            m_certificateRecipient = recipient;
            }

        /// <summary>
        /// Reads the PackageSettings element of the settings document (the password is stored encrypted);
        /// false when it is missing.
        /// </summary>
        public static bool LoadPackageSettings (XmlDocument document, PackageSettings packageSettings)
            {
            XmlNode node = document.DocumentElement.SelectSingleNode ("PackageSettings");
            if (null == node)
                return false;
            // Unlike PublishSettings, every child element is required here. A missing one makes
            // SelectSingleNode return null, and reading its InnerText throws
            // NullReferenceException, which LoadSettings catches. Fields assigned before that
            // point keep their new values.
            packageSettings.CreatePackage = bool.Parse (node.SelectSingleNode ("CreatePackage").InnerText);
            packageSettings.PackageFileFullPath = node.SelectSingleNode ("PackageFileFullPath").InnerText;
            packageSettings.PackageFileDisplayName = node.SelectSingleNode ("PackageFileDisplayName").InnerText;
            packageSettings.License_type = int.Parse (node.SelectSingleNode ("LicenseType").InnerText);
            string password = node.SelectSingleNode ("Password").InnerText;
            // An empty password stays empty without decryption, matching the save side, which
            // writes an empty password as-is.
            packageSettings.m_password = password.Length == 0 ? password : DecryptString (password);
            packageSettings.m_certificate = node.SelectSingleNode ("Certificate").InnerText;
            packageSettings.m_certificateRecipient = node.SelectSingleNode ("CertificateRecipient").InnerText;
            packageSettings.RightExport = bool.Parse (node.SelectSingleNode ("RightExport").InnerText);
            packageSettings.RightView = bool.Parse (node.SelectSingleNode ("RightView").InnerText);
            packageSettings.RightEdit = bool.Parse (node.SelectSingleNode ("RightEdit").InnerText);
            packageSettings.RightPrint = bool.Parse (node.SelectSingleNode ("RightPrint").InnerText);
            packageSettings.RemoveIModelsAfterPackaging = bool.Parse (node.SelectSingleNode ("RemoveIModelsAfterPackaging").InnerText);
            // Parsing with RoundtripKind keeps the DateTimeKind written by the "o" format. For
            // example, the default DateTime.MaxValue is saved as 9999-12-31T23:59:59.9999999 and
            // reads back as the same value.
            packageSettings.ExpiryTime = DateTime.Parse (node.SelectSingleNode ("ExpiryTime").InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return true;
            }

        /// <summary>
        /// Writes the PackageSettings element of the settings document.
        /// </summary>
        public void SavePackageSettings (XmlDocument document)
            {
            XmlElement node = document.CreateElement ("PackageSettings");
            // Each row pairs an element name with its text. The order only sets the order in the
            // file, because the loader looks elements up by name.
            string[,] values = {
                { "CreatePackage", CreatePackage.ToString () }, { "PackageFileFullPath", PackageFileFullPath },
                { "PackageFileDisplayName", PackageFileDisplayName }, { "LicenseType", License_type.ToString () },
                { "Password", m_password.Length == 0 ? m_password : Encrypt (m_password) }, { "Certificate", m_certificate },
                { "CertificateRecipient", m_certificateRecipient }, { "RightExport", RightExport.ToString () },
                { "RightView", RightView.ToString () }, { "RightEdit", RightEdit.ToString () }, { "RightPrint", RightPrint.ToString () },
                { "RemoveIModelsAfterPackaging", RemoveIModelsAfterPackaging.ToString () },
                { "ExpiryTime", ExpiryTime.ToString ("o", CultureInfo.InvariantCulture) } };
            // GetLength(0) is the number of rows (13), so each name and value pair becomes one
            // child element.
            for (int i = 0; i < values.GetLength (0); i++)
                node.AppendChild (document.CreateElement (values[i, 0])).InnerText = values[i, 1];
            document.DocumentElement.AppendChild (node);
            }

        #region Encryption/Decryption (required for security during saving/loading of info)

        /// <summary>
        /// Created on first use by Encrypt or DecryptString and shared by all instances afterward.
        /// </summary>
        static SymmetricAlgorithm s_SymmetricAlgorithm = null;

        /// <summary>
        /// encrpyts inputString and returns an encrypted string
        /// </summary>
        /// <returns></returns>
        static string Encrypt(string inputString)
            {
            byte[] buffer;
            // The UTF-8 bytes are encrypted in a single TransformFinalBlock call, which pads them
            // to the 8-byte block size. The result is Base64 encoded so it can be stored as XML
            // text.
            ICryptoTransform encryptor = GetSymmetricAlgorithm().CreateEncryptor();
            Encoding encoder = new UTF8Encoding();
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
            // This reverses Encrypt: Base64 decode, decrypt, then UTF-8 decode. Malformed Base64
            // throws FormatException and bad ciphertext throws CryptographicException; both reach
            // the catch in LoadSettings.
            ICryptoTransform decryptor = GetSymmetricAlgorithm().CreateDecryptor();
            Encoding encoder = new UTF8Encoding();
            buffer = System.Convert.FromBase64String(InputText);
            return encoder.GetString(decryptor.TransformFinalBlock(buffer, 0, buffer.Length));
            }

        /// <summary>
        /// returns the symmetric algorithm, which initializes on first call
        /// </summary>
        /// <returns></returns>
        static SymmetricAlgorithm GetSymmetricAlgorithm()
            {
            // Returning the cached instance keeps the key and IV identical for every encrypt and
            // decrypt call, which is what lets a saved password be read back.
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

            // The MD5 hash of the ASCII phrase is 16 bytes, a key length the TripleDES Key setter
            // accepts.
            MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();
            ASCIIEncoding encoder = new ASCIIEncoding();
            s_SymmetricAlgorithm.Key = hashProvider.ComputeHash(encoder.GetBytes(strAlg));
            // The IV is 8 bytes, matching the TripleDES block size.
            s_SymmetricAlgorithm.IV = byKey;

            return s_SymmetricAlgorithm;
            }

        #endregion
        }
    }
