// Stand-in for the host program: an open design file and its default model.
namespace Bentley.Internal.MicroStation
{
    public class DgnFileObject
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
    }
}
