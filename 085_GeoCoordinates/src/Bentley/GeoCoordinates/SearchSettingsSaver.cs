/*
 * Holds the GCS search panel's column order and column widths in memory and persists them to a
 * binary file named GCSSearchPanel in the local user application-data folder. ReadState loads both
 * arrays from the file, the getters hand them out, the Save methods replace them, and SaveState
 * writes them back. The file holds a column count followed by that many order values and then that
 * many width values, all 32-bit integers.
 */
using System;
using System.IO;
using Bentley.General.Switchboard;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    ///  This appears to be unnecessarily complicated, but I didn't want to commit the appearance of this panel to all other applications.
    /// </summary>
    class SearchSettingsSaver : ISearchSettingsSaver
        {
        private Int32[] m_columnOrder;
        private Int32[] m_columnWidths;

        /// <summary>
        /// Returns null instead of a stream when reading and the file does not exist, or when
        /// opening throws IOException. Callers treat null as nothing to load or nowhere to write.
        /// Create mode truncates any existing file.
        /// </summary>
        private Stream OpenStateStream (String baseFileName, Boolean create)
            {
            FileMode fileMode = create ? FileMode.Create : FileMode.Open;
            FileAccess fileAccess = create ? FileAccess.Write : FileAccess.Read;
            String fileName = Path.Combine(StandardFileLocations.LocalUserApplicationDataPath, baseFileName);
            Stream stream;
            if (create || File.Exists (fileName))
                {
                try
                    {
                    stream = new FileStream(fileName, fileMode, fileAccess);
                    }
                catch (IOException)
                    { return null; }
                }
            else
                return null;

            return stream;
            }

        public void ReadState ()
            {
            Stream stream = OpenStateStream ("GCSSearchPanel", false);
            if (null != stream)
                {
                BinaryReader binReader = new BinaryReader(stream);
                // A single count governs both arrays. For example, a file holding 3, then 0 2 1,
                // then 120 80 60 gives order [0,2,1] and widths [120,80,60].
                Int32 numberColumns = binReader.ReadInt32();
                m_columnOrder = new Int32[numberColumns];
                for (Int32 i = 0; i < numberColumns; i++)
                    {
                    m_columnOrder[i] = binReader.ReadInt32();
                    }


                m_columnWidths = new Int32[numberColumns];
                for (Int32 i = 0; i < numberColumns; i++)
                    {
                    m_columnWidths[i] = binReader.ReadInt32();
                    }

                binReader.Close();
                stream.Close();
                }
            }
        
        public void SaveState ()
            {
            // Writing is skipped when either array is null or their lengths differ, because the
            // format stores only one count shared by both arrays.
            if (null != m_columnOrder && null != m_columnWidths && m_columnOrder.Length == m_columnWidths.Length)
                {
                Stream stream = OpenStateStream("GCSSearchPanel", true);
                if (null != stream)
                    {
                    BinaryWriter binWriter = new BinaryWriter(stream);
                    binWriter.Write(m_columnOrder.Length);
                    foreach (Int32 i in m_columnOrder)
                        {
                        binWriter.Write(i);
                        }

                    foreach (Int32 i in m_columnWidths)
                        {
                        binWriter.Write(i);
                        }
                    binWriter.Close();
                    stream.Close();
                    }
                }
            }

        public Int32[] GetColumnOrder ()
            {
            // Returns the stored array itself, not a copy. The value is null until ReadState loads
            // it or SaveColumnOrder sets it.
            return m_columnOrder;
            }
        
        public Int32[] GetColumnWidths ()
            {
            return m_columnWidths;
            }

        public void SaveColumnOrder (Int32[] columnOrder)
            {
            // Keeps the caller's reference without copying, so later changes the caller makes to
            // the array are what SaveState writes.
            m_columnOrder = columnOrder;
            }

        public void SaveColumnWidths (Int32[] columnWidths)
            {
            m_columnWidths = columnWidths;
            }
        }
    }
