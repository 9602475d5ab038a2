using System.IO;

using Bentley.General.Switchboard;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;


namespace Bentley.GlobalPosition
{
    /// <summary>
    /// This class reads and writes ECInstance settings as a binary file, named in the
    /// constructor, in the local user application data directory
    /// </summary>
    public class GPSSettingsIO
    {
        /// <summary>
        /// The file name is used as given under the per-user local application data folder; no
        /// extension is added.
        /// </summary>
        private string m_fileName;
        private ECSchema m_schema;

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="schema"></param>
        public GPSSettingsIO(string fileName, ECSchema schema)
        {
            m_fileName = fileName;
            m_schema = schema;
        }

        /// <summary>
        /// Read settings from the file specified in the constructor
        /// </summary>
        /// <returns>ECInstance read from the file supplied in the constructor</returns>
        public IECInstance ReadSettings()
        {
            Stream stream;
            IECInstance settingsInstance = null;
            // A null stream means the file is absent or could not be opened. The result is then
            // null, and the manager builds default settings.
            if (null != (stream = OpenSettingsStream(false)))
            {
                try
                {
					ECInstanceBinaryReader reader = new ECInstanceBinaryReader();
                    // Deserialization errors propagate to the caller, but the finally block still
                    // closes the stream.
                    settingsInstance = reader.DeserializeInstance(stream, m_schema);
                }
                finally
                {
                    if (null != stream)
                    {
                        stream.Close();
                    }
                }
            }

            return settingsInstance;
        }

        /// <summary>
        /// write supplied ECInstance to file specified in constructor
        /// </summary>
        /// <param name="settings"></param>
        public void WriteSettings(IECInstance settings)
        {
            // A null instance writes nothing and leaves any existing file untouched.
            if (null == settings)
            {
                return;
            }
            Stream stream;
            if (null != (stream = OpenSettingsStream(true)))
            {
                try
                {
					ECInstanceBinaryWriter writer = new ECInstanceBinaryWriter();
                    writer.SerializeInstance(stream, settings);
                }
                finally
                {
                    if (null != stream)
                    {
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// subclass to override
        /// </summary>
        /// <param name="create"></param>
        /// <returns></returns>
        protected virtual Stream OpenSettingsStream(bool create)
        {
            // Writing uses FileMode.Create, which truncates an existing file before the new
            // instance is serialized.
            FileMode fileMode = create ? FileMode.Create : FileMode.Open;
            FileAccess fileAccess = create ? FileAccess.Write : FileAccess.Read;

            string dataPath = StandardFileLocations.LocalUserApplicationDataPath;
            string settingsPath = Path.Combine(dataPath, m_fileName);

            // Reading a missing file returns null without trying to open it.
            if (create || File.Exists(settingsPath))
            {
                try
                {
                    // An IOException yields null, which both callers treat as nothing to read or
                    // write. Other exceptions, such as UnauthorizedAccessException, propagate.
                    return new FileStream(settingsPath, fileMode, fileAccess);
                }
                catch (IOException)
                {
                }
            }

            return null;
        }
    }
}
