// Stand-in for the print API: a file specification (portable name Ufs, host name Hfs, an optional moniker).
using System;

namespace Bentley.Print
{
    [Serializable]
    public class FileSpec
    {
        private string m_ufs;
        private string m_hfs;

        public FileSpec()
        {
        }

        public FileSpec(string path) : this(path, false)
        {
        }

        public FileSpec(string path, bool isHostName)
        {
            m_ufs = path;
            m_hfs = path;
        }

        public FileSpec(FileSpec other)
        {
            if (other == null)
                return;
            m_ufs = other.m_ufs;
            m_hfs = other.m_hfs;
            MonikerString = other.MonikerString;
            AccessMode = other.AccessMode;
        }

        public string Ufs
        {
            get { return m_ufs; }
            set { m_ufs = value; if (string.IsNullOrEmpty(m_hfs)) m_hfs = value; }
        }

        /// <summary>Sets the universal name alone; the host name is kept, or cleared when resetHfs is true.</summary>
        public void SetUfs(string ufs, bool resetHfs)
        {
            m_ufs = ufs;
            if (resetHfs)
                m_hfs = null;
        }

        public string Hfs
        {
            get { return m_hfs; }
            set { m_hfs = value; if (string.IsNullOrEmpty(m_ufs)) m_ufs = value; }
        }

        public string MonikerString { get; set; }

        public bool IsDefinedMonikerString
        {
            get { return !string.IsNullOrEmpty(MonikerString); }
        }

        public FileGetMode AccessMode { get; set; }

        public bool IsDefinedUfs
        {
            get { return !string.IsNullOrEmpty(m_ufs); }
        }

        public bool IsDefinedHfs
        {
            get { return !string.IsNullOrEmpty(m_hfs); }
        }

        /// <summary>The host name when it is known, else the portable name.</summary>
        public string GetHfsOrUfs()
        {
            return string.IsNullOrEmpty(m_hfs) ? m_ufs : m_hfs;
        }

        public FileSpec Clone()
        {
            return new FileSpec(this);
        }

        public override string ToString()
        {
            return m_ufs ?? string.Empty;
        }
    }
}
