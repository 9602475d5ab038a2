/*
 * A per-key store of frame texts that is loaded from, and saved back to, an XML file. The file's
 * root FrameTexts element holds one TextInfo element per key, with a key attribute and the text as
 * content. CreateFromFile returns an instance that remembers the file name; the store is empty
 * when the file does not exist. The indexer returns an empty string for unknown keys. Save writes
 * every non-empty entry and reports false when there is no file name or writing throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Stores dgnproperty values for the active document within a user session.
    +---------------+---------------+---------------+---------------+---------------+------*/
    public class UserTextInfo
        {
        private Dictionary<string, string> m_texts;
        private string m_filename;

        public static UserTextInfo CreateFromFile (string filename)
            {
            XmlReaderSettings settings = new XmlReaderSettings ();
            // With no resolver, external DTDs and entities are not fetched while reading.
            settings.XmlResolver     = null;
            settings.IgnoreComments  = true;
            settings.IgnoreProcessingInstructions = true;
            // Whitespace is kept so the spacing inside stored texts survives loading.
            settings.IgnoreWhitespace = false;
            settings.CloseInput       = true;
            settings.ConformanceLevel = ConformanceLevel.Document;


            UserTextInfo userTextInfo = new UserTextInfo ();
            userTextInfo.m_filename = filename;

            // A missing file yields an empty store, but the file name is still kept so Save can
            // create it later.
            if (File.Exists (filename))
                {
                Encoding encoding = Encoding.UTF8;

                using (XmlReader reader = XmlReader.Create (new StreamReader(filename, encoding), settings))
                    {
                    XPathDocument xPathDocument = new XPathDocument (reader);
                    XPathNavigator xPathNavigator = xPathDocument.CreateNavigator ();

                    // //TextInfo matches at any depth; a repeated key overwrites the earlier one
                    // through the indexer.
                    XPathNodeIterator textInfoIterator = xPathNavigator.Select ("//TextInfo");
                    while (textInfoIterator.MoveNext ())
                        {
                        string key = textInfoIterator.Current.GetAttribute ("key", string.Empty);
                        // XML parsing turns line breaks into "\n", so they are converted back to
                        // the platform's newline for editing.
                        userTextInfo[key] = textInfoIterator.Current.Value.Replace ("\n", Environment.NewLine);
                        }
                    }
                }

            return userTextInfo;
            }
        private static void WriteToFile (UserTextInfo info, string filename)
            {
            XmlWriterSettings settings = new XmlWriterSettings ();

            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.CloseOutput = true;

            // The file is overwritten, not appended.
            using (XmlWriter writer = XmlWriter.Create (new StreamWriter (filename, false, Encoding.UTF8), settings))
                {
                writer.WriteStartDocument ();
                {
                writer.WriteStartElement ("FrameTexts");

                foreach (var textInfo in info.m_texts)
                    {
                    // Null or empty texts are not written; after a reload such keys are absent,
                    // and the indexer returns an empty string for them anyway.
                    if (string.IsNullOrEmpty (textInfo.Value))
                        continue;
                    writer.WriteStartElement ("TextInfo");
                    writer.WriteAttributeString ("key", textInfo.Key);
                    writer.WriteValue (textInfo.Value);
                    writer.WriteEndElement ();
                    }

                writer.WriteEndElement (); // End FrameText
                }

                writer.WriteEndDocument ();
                }
            }
        public UserTextInfo ()
            {
            m_texts =  new Dictionary<string, string> ();
            }
        public string this[string key]
            {
            get 
                {
                string text;
                if (m_texts.TryGetValue (key, out text))
                    return text;
                return string.Empty;
                }
            set
                {
                if (m_texts.ContainsKey (key))
                    m_texts[key] = value;
                else
                    m_texts.Add (key, (null != value) ? value : string.Empty);
                }
            }

        public bool Save ()
            {
            // Without a file name nothing is written and the call reports failure.
            if (string.IsNullOrEmpty (m_filename))
                return false;

            try
                {
                WriteToFile (this, m_filename);
                }
            catch
                {
                // Any exception while writing is reported as false instead of being thrown.
                return false;
                }

            return true;
            }
        }
    }
