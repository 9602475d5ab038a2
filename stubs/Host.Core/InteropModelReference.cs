// Stand-in for the host program's COM-style object model: a model reference, seen through its in-memory model.
namespace Bentley.Interop.MicroStationDGN
{
    public class ModelReference
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_model;

        public ModelReference (Bentley.Internal.MicroStation.ModelReference model)
        {
            m_model = model;
        }

        /// <summary>The model of the host the reference is.</summary>
        internal Bentley.Internal.MicroStation.ModelReference Internal
        {
            get { return m_model; }
        }

        /// <summary>The native model reference (DgnModelRef*) as the C API takes it.</summary>
        public System.IntPtr MdlModelRefP ()
        {
            return m_model.DgnModelRefPtr;
        }

        public void AddElement (Element element)
        {
            element.AddToModel (m_model);
        }

        public void AddElements (ref Element[] elements)
        {
            foreach (Element element in elements)
                element.AddToModel (m_model);
        }
    }
}
