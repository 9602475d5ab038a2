namespace Bentley.WmsClient
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Collections;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Globalization;

    using Bentley.MicroStation;

    /// <summary>
    /// Miscellaneous utility functions that are public.
    /// </summary>
    //------------------------------------------------------------------------------------------------
    public class Utilities
    {
        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a string that contains a double in English format (anywhere).
        /// The current locale is ignored.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>
        /// A double that is the same as the input value.
        /// </returns>
        /// <exception cref="System.FormatException">
        /// Thrown when the string is not in the correct format.
        /// </exception>
        /// <remarks>
        /// Can be used to parse an English string such as 456,789.123 on a German or French system.
        /// </remarks>
        //------------------------------------------------------------------------------------------------
        internal static double ParseEnglishDouble(string value)
        {
            // A fresh NumberFormatInfo is culture-invariant apart from the separators set here, so
            // "456,789.123" parses the same on any system locale.
            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalSeparator = ".";
            // With NumberStyles defaulting to Float|AllowThousands, a comma is accepted only as a
            // group separator and never read as a decimal point.
            nf.NumberGroupSeparator = ",";

            // Note that the string may also contain the letter 'E' which is fine.

            return Double.Parse(value, nf);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a double to a string that is formated in the English format (anywhere).
        /// The current locale is ignored.
        /// </summary>
        /// <param name="value">The double to convert.</param>
        /// <returns>
        /// A string that is the same as the input.
        /// </returns>
        /// <remarks>
        /// Can be used to convert a double (regardless of locale) to a string such as 456.789123456E-10.
        /// </remarks>
        //------------------------------------------------------------------------------------------------
        internal static string DoubleToStringEnglish(double value)
        {
            // Built the same way as in ParseEnglishDouble so a string written here always reads
            // back through that method.
            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalSeparator = ".";
            nf.NumberGroupSeparator = ",";

            // The default "G" format may emit exponent notation such as "4.56789123456E-08", which
            // ParseEnglishDouble accepts.
            return value.ToString(nf);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates a fully qualified filename from the given two paths.
        /// </summary>
        /// <param name="path1">The first half of the path.</param>
        /// <param name="path2">The second half of the path.</param>
        /// <param name="extension">The extension appended to path2 if it does not already end with it.</param>
        /// <returns>
        /// A new fully qualified filename.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static string CreateFileName(string path1, string path2, string extension)
        {
            // Only path2 is lowercased, so the extension must be passed in lower case or a name
            // like "MAP.XML" gets ".xml" appended again.
            if (false == path2.ToLower().EndsWith(extension))
                path2 += extension;

            // If path2 is rooted, Path.Combine returns path2 alone and path1 is dropped.
            return Path.Combine(path1, path2);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts an array of strings to a comma separated string.
        /// </summary>
        /// <param name="strings">The array of strings.</param>
        /// <returns>A comma separated string.</returns>
        //------------------------------------------------------------------------------------------------
        internal static string GetCommaSeparatedString(string[] strings)
        {
            // Null and empty arrays both give an empty string, never null.
            if (null == strings || 0 == strings.GetLength(0))
                return string.Empty;

            // A single element is returned as is, with no comma added.
            if (1 == strings.GetLength(0))
                return strings[0];

            // Elements that themselves contain commas cannot be split back apart by
            // ParseCommaSeparatedString.
            return string.Join(",", strings);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a comma spararted string into an array of strings.
        /// </summary>
        /// <param name="input">An input string that contains comas.</param>
        /// <returns>An array of strings.</returns>
        //------------------------------------------------------------------------------------------------
        internal static string[] ParseCommaSeparatedString(string input)
        {
            // Null or empty input yields an empty array rather than one empty element.
            if (null == input || 0 == input.Length)
                return new string[0];

            char[] comma = { ',' };
            // Empty fields are kept, so "a,,b" gives three elements and a trailing comma gives a
            // trailing empty string.
            string[] splitStrings = input.Split(comma);

            return splitStrings;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a comma separated string to a Hashtable. 
        /// </summary>
        /// <param name="css">The Comma Separated String to be added</param>
        /// <returns>A Hashtable</returns>
        /// <remarks>
        /// This method trats an even number sequence of (string key, string value) to be key-value pairs 
        /// and add them to a Hashtable.
        /// </remarks>
        //------------------------------------------------------------------------------------------------
        internal static Hashtable CommaSeparatedStringToHashtable(string css)
        {
            Hashtable hashtable = new Hashtable();
            string[] list;

            // Odd positions are keys and even positions values; "a,1,b,2" gives { a=1, b=2 }.
            list = ParseCommaSeparatedString(css);
            // A lone trailing key with no value is dropped, so "a,1,b" gives only { a=1 }.
            if (list.Length > 1)
            {
                for (int i = 1; i < list.Length; i += 2)
                {
                    // Hashtable.Add throws ArgumentException if the same key appears twice in the
                    // list.
                    hashtable.Add(list[i-1], list[i]);
                }
            }
            return hashtable;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a hash table to a comma-separated string. 
        /// </summary>
        /// <param name="ht">A hashTable that contains key-value pairs.</param>
        /// <returns>A Comma Separated String from the hashtable.</returns>
        /// <remarks>
        /// This method is used for existing keys in a sequence of 
        /// (string key1, string value1)[, (string key2, string value2)...] 
        /// to be added.
        /// </remarks>
        //------------------------------------------------------------------------------------------------
        internal static string HashtableToCommaSeparatedString(Hashtable ht)
        {
            IDictionaryEnumerator ide;
            ArrayList list = new ArrayList();

            // Hashtable order is unspecified, so pairs may come out in a different order than they
            // went in, but each key stays next to its value.
            ide = ht.GetEnumerator();
            if (ide.MoveNext())
            {
                do
                {
                    list.Add(ide.Key);
                    list.Add(ide.Value);
                }
                while (ide.MoveNext());
            }
            // ToArray(typeof(string)) throws InvalidCastException if any key or value is not a
            // string.
            return Utilities.GetCommaSeparatedString(list.ToArray(typeof(string)) as string[]);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the character index associated with the DOCTYPE in the StringBuilder
        /// </summary>
        /// <param name="builder">The StringBuilder to search.</param>
        /// <returns>
        /// An int that is index into the StringBuilder that contains the '<' character
        /// that starts the DOCTYPE, or -1 if no DOCTYPE is found.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static int FindDoctype(StringBuilder builder)
        {
            int index = 0;
            // The last possible start is Length - 9; looping while index < Length - 8 keeps index
            // + 8 inside the buffer.
            int lastCharacter = builder.Length - 8; // "<!DOCTYPE", 9 characters

            while (index < lastCharacter)
            {
                // The match is case-sensitive and exact, so "<!doctype" is not found.
                if (builder[index] == '<' && 
                    builder[index + 1] == '!' && 
                    builder[index + 2] == 'D' &&
                    builder[index + 3] == 'O' && 
                    builder[index + 4] == 'C' && 
                    builder[index + 5] == 'T' && 
                    builder[index + 6] == 'Y' && 
                    builder[index + 7] == 'P' && 
                    builder[index + 8] == 'E')
                {
                    return index;
                }
    
                ++index;
            }
            return -1;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the byte index associated with the DOCTYPE in the byte array
        /// </summary>
        /// <param name="arr">The byte array to search.</param>
        /// <returns>
        /// An int that is index into the byte array that contains the '<' character
        /// that starts the DOCTYPE, or -1 if no DOCTYPE is found.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static int FindDoctype(byte[] arr)
        {
            int index = 0;
            int lastCharacter = arr.Length - 8; // "<!DOCTYPE", 9 characters

            while (index < lastCharacter)
            {
                // Bytes are compared with ASCII values, so this finds the marker only in
                // single-byte or UTF-8 encodings, not UTF-16.
                if (arr[index] == '<' && 
                    arr[index + 1] == '!' && 
                    arr[index + 2] == 'D' &&
                    arr[index + 3] == 'O' && 
                    arr[index + 4] == 'C' && 
                    arr[index + 5] == 'T' && 
                    arr[index + 6] == 'Y' && 
                    arr[index + 7] == 'P' && 
                    arr[index + 8] == 'E')
                {
                    return index;
                }
    
                ++index;
            }
            return -1;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Copies a file to another file and strips any DOCTYPE information.
        /// </summary>
        /// <param name="targetFileName">The fully qualified name for the target file.</param>
        /// <param name="sourceFileName">The fully qualified name for the source file.</param>
        /// <returns>
        /// A bool - true if successfully copied and DOCTYPE removed, false if
        /// no DOCTYPE was found.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool CopyFileAndStripDoctype(string targetFileName,
                                                 string sourceFileName)
        {
            int index;
            byte[] buffer = null;
  
            // Read entire file. Shouldn't be too huge.
            buffer = File.ReadAllBytes(sourceFileName);
            
            // If no DOCTYPE is found the target file is not written at all.
            index = FindDoctype(buffer);
            if (-1 == index)
                return false;

            // rindex keeps the position of '<' as the write position; index moves past it so the
            // depth counter starts at 1 for that bracket.
            int rindex = index++;
            int go;
            byte character;
            int dimLL4;
                
            go = 1;
            dimLL4=buffer.Length;
            // Nested '<' and '>' are counted so an internal subset such as [<!ENTITY ...>] stays
            // inside the removed block.
            while (index < dimLL4)
            {
                // index is incremented before the break, so on exit it points just past the
                // closing '>'.
                character = buffer[index++];
                if (character == '<') ++go;
                else if (character == '>') --go;
                
                if (go <= 0) break;
            }
                    
            // An unclosed DOCTYPE returns false and leaves the target untouched.
            if (go > 0)
                return false;
    
    
            // Shifts every byte after the DOCTYPE down over it in place; if the DOCTYPE ends the
            // file nothing is copied.
            if (index < dimLL4)
            {
                do
                {
                    buffer[rindex] = buffer[index];
                    ++rindex;
                    ++index;
                }
                while (index < buffer.Length);
            }
            // rindex is now the original length minus the DOCTYPE length, e.g. 100 bytes with a
            // 20-byte DOCTYPE become 80.
            Array.Resize(ref buffer, rindex);
            File.WriteAllBytes(targetFileName, buffer);
            return true;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Copies an string and strips any DOCTYPE information.
        /// </summary>
        /// <param name="xmlString">The xml string to copy.</param>
        /// <returns>
        /// A string - null if no complete DOCTYPE information was found.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static string CopyXmlStringAndStripDoctype(string xmlString)
        {
            int index;
            // Works on a copy; the input string is not changed.
            StringBuilder builder = new StringBuilder(xmlString);

            index = FindDoctype(builder);
            if (-1 == index)
                return null;
    
            // Same depth scan as CopyFileAndStripDoctype: rindex marks the '<', counting starts at
            // 1.
            int rindex = index++;
            int go;
            char character;
                    
            go = 1;
            while (index < builder.Length)
            {
                character = builder[index++];
                if (character == '<') ++go;
                else if (character == '>')--go;
                
                if (go <= 0) break;
            }
    
            if (go > 0)
                return null;

            // index is one past the closing '>', so index - rindex is the full DOCTYPE length.
            builder.Remove(rindex, index - rindex);
            return builder.ToString();
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Reads a stream until it gets to the end and returns the result as a string.
        /// </summary>
        /// <param name="stream">The stream to read.</param>
        /// <returns>
        /// An string that represents the data in the stream.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static string ReadStreamToEnd(Stream stream)
        {
            int character;
            StringBuilder builder = new StringBuilder();

            // Each byte becomes one char, so this reads ASCII or Latin-1 text correctly but splits
            // UTF-8 multibyte characters into several chars.
            character = stream.ReadByte();
            if (character != -1)
            {
                do
                {
                    builder.Append((char) character);
                    
                    character = stream.ReadByte();
                }
                while (character != -1);
            }
            return builder.ToString();
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Copies a stream to a file
        ///</summary>
        ///<param name="stream">The stream to read</param>
        ///<param name="destination">The destination file to write out to</param>
        //------------------------------------------------------------------------------------------------
        internal static void CopyStreamToFile(Stream stream, string destination)
        {
            byte[] pBuffer = null;
            int iBytes;

            System.Diagnostics.Debug.Assert(null != stream);

            // A null or empty destination makes this a no-op; the stream is not read or closed.
            if (null != destination && string.Empty != destination)
            {
                // Disposing the BufferedStream also closes the stream passed in.
                using (System.IO.BufferedStream bufStream = new BufferedStream(stream))
                using (System.IO.FileStream fileStream = File.Create(destination))
                {
                    pBuffer = new byte[8192];
                    // Copies in 8192-byte blocks until Read returns 0 at end of stream.
                    iBytes = bufStream.Read(pBuffer, 0, pBuffer.Length);
                    if (iBytes > 0)
                    {
                        do
                        {
                            fileStream.Write(pBuffer, 0, iBytes);
                            iBytes = bufStream.Read(pBuffer, 0, pBuffer.Length);
                        }
                        while (iBytes > 0);
                    }
                }
            }
            // otherwise do nothing...
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Normalizes a fully qualified file name - can handle legitimate paths with no sign of a '\' 
        /// or '.' characters in it.
        /// </summary>
        /// <param name="path">The path to normalize.</param>
        /// <returns>
        /// A string that is the fully normalized path or null if the path was null.
        /// </returns>
        //------------------------------------------------------------------------------------------------
        internal static string NormalizedFullFileName(string path)
        {
            if (null == path)
                return null;
                
            // Relative paths resolve against the current working directory; invalid characters
            // make GetFullPath throw.
            return Path.GetFullPath(path);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// If the url does not have any entities or starts with http:, https:, or file: protocol, 
        /// prepends it with http:/ for consumption by URI.
        /// </summary>
        /// <param name="url">The url (or path) to normalize.</param>
        /// <returns>
        /// A string that is the normalized url (or the original if could not be normalized).
        /// </returns>
        /// <remarks>
        /// If a valid Uri cannot be constructed using url, the original url will be returned. 
        /// </remarks>
        /// --------------------------------------------------------------------------***/
        internal static string NormalizedURL(string url)
        {
            string prefixed = url;
            StringBuilder sb = new StringBuilder(url);
            // &amp; is replaced last so "&amp;lt;" becomes "&lt;" and not "<".
            sb.Replace("&lt;", "<");
            sb.Replace("&gt;", ">");
            sb.Replace("&apos;", "'");
            sb.Replace("&quot;", "\"");
            sb.Replace("&amp;", "&");
            prefixed = sb.ToString();
            prefixed = prefixed.Trim();
            // Indexing [0] throws on an empty or all-blank url.
            if ('"' == prefixed[0])
            {
                char[] quote = { '"' };
                // Trims quote characters at both ends, so a quoted URL such as "\"host/x\""
                // becomes host/x.
                prefixed = prefixed.Trim(quote);
            }
            
            // Percent escapes are decoded before the scheme test so an escaped scheme is
            // recognised.
            prefixed = Uri.UnescapeDataString(prefixed);
            if (!prefixed.StartsWith("http:") && !prefixed.StartsWith("https:") && !prefixed.StartsWith("file:"))
            {
                // A scheme-relative "//host/path" gets only "http:" so no third slash is added.
                if (prefixed.StartsWith("//"))
                {
                    prefixed = "http:" + prefixed;
                }
                else
                {
                    prefixed = "http://" + prefixed;
                }
            }
            
            // Uri normalises the text, e.g. lowercasing the host; a parse failure returns the
            // untouched original url.
            try { prefixed = (new Uri(prefixed).ToString());}
            catch (Exception) { return url; }

            return prefixed;
        }

        //------------------------------------------------------------------------------------------------
        // GetNormalizedDirectory
        //------------------------------------------------------------------------------------------------
        internal static string GetNormalizedDirectory(string path)
        {
            string fname;
            // Returns the directory with its trailing separator, e.g. "C:\a\b.txt" gives "C:\a\".
            path = Path.GetFullPath(path);
            fname = Path.GetFileName(path);
            return path.Remove(path.Length - fname.Length);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// The expanded value of a configuration variable; null when it is not defined or empty.
        /// </summary>
        //------------------------------------------------------------------------------------------------
        internal static string StringFromCfgVar(string name)
        {
            string value = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar(name);
            return (null == value || 0 == value.Trim().Length) ? null : value.Trim();
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Shows an error in the host's message center, with its details when there are any.
        /// </summary>
        //------------------------------------------------------------------------------------------------
        internal static void WriteErrorToMessageCenter(string brief, string details)
        {
            AddIn addIn = CurrentAddIn;
            if (null != addIn)
                addIn.MessageCenter.ShowErrorMessage(brief, details, false);
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// The user preferences file: one line a preference, "id,version," and its pairs as a comma
        /// separated string.
        /// </summary>
        //------------------------------------------------------------------------------------------------
        private static string UserPrefsFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WmsClient.prefs");
            }
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// The pairs saved under that id and version; empty when none are saved.
        /// </summary>
        //------------------------------------------------------------------------------------------------
        internal static Hashtable LoadUserPrefs(uint id, uint version)
        {
            string prefix = id + "," + version + ",";
            if (File.Exists(UserPrefsFile))
            {
                foreach (string line in File.ReadAllLines(UserPrefsFile))
                {
                    if (line.StartsWith(prefix))
                        return CommaSeparatedStringToHashtable(line.Substring(prefix.Length));
                }
            }
            return new Hashtable();
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        /// Saves the pairs under that id and version, in place of those saved before.
        /// </summary>
        //------------------------------------------------------------------------------------------------
        internal static void SaveUserPrefs(Hashtable ht, uint id, uint version)
        {
            string prefix = id + "," + version + ",";
            ArrayList lines = new ArrayList();
            if (File.Exists(UserPrefsFile))
            {
                foreach (string line in File.ReadAllLines(UserPrefsFile))
                {
                    if (!line.StartsWith(prefix))
                        lines.Add(line);
                }
            }
            lines.Add(prefix + HashtableToCommaSeparatedString(ht));
            Directory.CreateDirectory(Path.GetDirectoryName(UserPrefsFile));
            File.WriteAllLines(UserPrefsFile, lines.ToArray(typeof(string)) as string[]);
        }

        //------------------------------------------------------------------------------------------------
        // CurrentAddIn - convenience field. 
        //------------------------------------------------------------------------------------------------
        internal static AddIn CurrentAddIn
        {
            get
            {
                return ClientApp.AppObject;
            }
        }

        //------------------------------------------------------------------------------------------------
        // CalcUsingMeasure
        //------------------------------------------------------------------------------------------------
        internal static int CalcUsingMeasure(System.Windows.Forms.Button[] buttons)
        {
            int i;
            int btnSpace;
            int maxWidth;
            Size spaceSize;

            maxWidth = 0;
            // Four spaces of padding are added to the widest text; throws if the array is empty.
            spaceSize = TextRenderer.MeasureText("    ", buttons[0].Font);
            for (i = 0; i < buttons.Length; i++)
            {
                System.Windows.Forms.Button button = buttons[i];
                Size sz = System.Windows.Forms.TextRenderer.MeasureText(button.Text, button.Font);
                if (sz.Width > maxWidth)
                    maxWidth = sz.Width;
            }
            // Result is the widest button text plus four spaces, e.g. 60 + 16 = 76 pixels.
            btnSpace = spaceSize.Width + maxWidth;
            return btnSpace;
        }

        //------------------------------------------------------------------------------------------------
        /// <summary>
        ///  Calculates the width of an array of strings
        /// </summary>
        /// <seealso cref="CalcUsingMeasure(Button[])"/>
        //------------------------------------------------------------------------------------------------
        internal static int CalcUsingMeasure(string[] strings, System.Drawing.Font font, int spacePads)
        {
            int index = 0;
            int maxWidth = 0;
            System.Drawing.Size stringSize;
            System.Drawing.Size spaceSize;

            spaceSize = System.Windows.Forms.TextRenderer.MeasureText(" ", font);
            index = 0;
            for (; index < strings.Length; index++)
            {
                stringSize = System.Windows.Forms.TextRenderer.MeasureText(strings[index], font);
                if (stringSize.Width > maxWidth)
                    maxWidth = stringSize.Width;
            }
            // spacePads spaces of padding are added once, not per string; an empty array gives
            // only the padding.
            return spaceSize.Width * spacePads + maxWidth;
        }

        //------------------------------------------------------------------------------------------------
        // SetButtonWidths
        //------------------------------------------------------------------------------------------------
        internal static int SetButtonWidths(System.Windows.Forms.Button[] buttons, int height,
                                            int minimumWidth)
        {
            int width;

            // Calculate width of buttons using Measure technique.
            width = Utilities.CalcUsingMeasure(buttons);

            // minimumWidth is a floor; every button gets the same width so the row lines up.
            if (width < minimumWidth)
                width = minimumWidth;

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Width = width;
            }
            return width;
        }
    
    }   // Utilities

}
