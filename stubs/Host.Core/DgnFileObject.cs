// Stand-in for the host program: an open design file and its default model.
namespace Bentley.Internal.MicroStation
{
    public class DgnFileObject : System.IDisposable
    {
        private readonly ModelReference m_model;

        public DgnFileObject (string fileName, ModelReference model)
        {
            FileName = fileName;
            m_model = model;
        }

        /// <summary>The file of the model: the master file for the active model, else the file named as the model.</summary>
        public DgnFileObject (ModelReference model)
            : this (null == model || model.IsActive ? Session.Instance.GetMasterFileName () : model.Name, model)
        {
        }

        public string FileName { get; private set; }

        public ModelReference ModelReference
        {
            get { return m_model; }
        }

        /// <summary>The master (active) design file with the active model.</summary>
        public static DgnFileObject GetMasterFile ()
        {
            return new DgnFileObject (Session.Instance.GetMasterFileName (), ModelReference.Active);
        }

        public string Filename
        {
            get { return FileName; }
        }

        /// <summary>The native file: the handle of its model (zero when it has none).</summary>
        public System.IntPtr DgnFileIntPtr
        {
            get { return null == m_model ? System.IntPtr.Zero : m_model.Handle; }
        }

        /// <summary>The formats a design file can be stored in.</summary>
        public enum FileFormat
        {
            DGN_V7 = 1,
            DGN_V8 = 2,
            DWG = 3,
            DWG_R13_14 = 4,
            PDF = 5,
        }

        /// <summary>Files of the stand-in session are design files of the current format, drawing files by their extension.</summary>
        public FileFormat Format
        {
            get
            {
                return GetFormat (FileName);
            }
        }

        /// <summary>The format of the named file, by its extension: drawing and PDF files, else the current design format.</summary>
        public static FileFormat GetFormat (string fileName)
        {
            string extension = System.IO.Path.GetExtension (fileName ?? "").ToLowerInvariant ();
            if (".pdf" == extension)
                return FileFormat.PDF;
            return (".dwg" == extension || ".dxf" == extension) ? FileFormat.DWG : FileFormat.DGN_V8;
        }

        /// <summary>Whether the named file is the session's master file (compared without case).</summary>
        public static bool CheckIfMasterFile (string fileName)
        {
            string master = Session.Instance.GetMasterFileName ();
            return null != fileName && null != master && string.Equals (System.IO.Path.GetFullPath (fileName), System.IO.Path.GetFullPath (master), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The open file of that name: the master file with the active model; null for a file the session has not open.</summary>
        public static DgnFileObject LoadFile (string fileName, int loadLevel, bool readOnly)
        {
            return CheckIfMasterFile (fileName) ? GetMasterFile () : null;
        }

        /// <summary>The native file (DgnFile*): the handle of its model.</summary>
        public unsafe Bentley.DgnFile* NativeDgnFile
        {
            get { return (Bentley.DgnFile*) DgnFileIntPtr; }
        }

        /// <summary>Lets the file go; the stand-in keeps the master file open for the session.</summary>
        public void ReleaseFile ()
        {
        }

        public void Dispose ()
        {
        }
    }
}
