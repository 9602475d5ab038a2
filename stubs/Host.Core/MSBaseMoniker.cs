// Stand-in for the host program: a moniker naming a file the host can find again.
namespace Bentley.Internal.MicroStation
{
    public class MSBaseMoniker
    {
        private readonly string m_monikerString;

        public MSBaseMoniker(string monikerString)
        {
            m_monikerString = monikerString;
        }

        public string GetMonikerString()
        {
            return m_monikerString;
        }

        /// <summary>The name the host's callers take as the file's or folder's path: its full path.</summary>
        public string GetDisplayName()
        {
            return m_monikerString;
        }

        /// <summary>The name a list shows: the file or folder name.</summary>
        public string GetShortDisplayName()
        {
            return System.IO.Path.GetFileName(null == m_monikerString ? null : m_monikerString.TrimEnd('/', '\\'));
        }
    }
}
