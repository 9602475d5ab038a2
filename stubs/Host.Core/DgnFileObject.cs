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

        public void Dispose ()
        {
        }
    }
}
