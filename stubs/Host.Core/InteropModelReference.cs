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

        /// <summary>The model's element of that id, of its kind; null when the model holds none.</summary>
        public Element GetElementByID (ref long id)
        {
            Bentley.Internal.MicroStation.Elements.Element element = Bentley.Internal.MicroStation.Elements.Element.FromElementId (id);
            return null != element && element.GetModelReference () == m_model && m_model.Elements.Contains (element) ? Element.FromInternal (element) : null;
        }

        public Element GetElementByID (long id)
        {
            return GetElementByID (ref id);
        }

        /// <summary>The references attached to the model.</summary>
        public System.Collections.Generic.IEnumerable<Attachment> Attachments
        {
            get
            {
                foreach (Bentley.Internal.MicroStation.ModelReference reference in m_model.References)
                    yield return new Attachment (reference);
            }
        }

        /// <summary>Takes the element out of the model (and out of the selection).</summary>
        public void RemoveElement (Element element)
        {
            Bentley.Internal.MicroStation.Elements.Element own = null == element ? null : element.Internal;
            if (null == own)
                return;
            m_model.Elements.Remove (own);
            Bentley.Internal.MicroStation.SelectionSet.Remove (own);
        }

        /// <summary>Adds a copy of the element to this model; the copy.</summary>
        public Element CopyElement (Element element, CopyContext copyContext = null)
        {
            Element copy = element.Clone ();
            if (null != copyContext && !copyContext.AddElementToModel)
                return copy;
            copy.AddToModel (m_model);
            return Element.FromInternal (copy.Internal);
        }

        /// <summary>The model's elements the scan criteria let through (all when none are given).</summary>
        public ElementEnumerator Scan (ElementScanCriteria criteria = null)
        {
            System.Collections.Generic.List<Element> found = new System.Collections.Generic.List<Element> ();
            foreach (Bentley.Internal.MicroStation.Elements.Element element in System.Linq.Enumerable.ToArray (m_model.Elements))
            {
                if (element.IsComplexComponent)
                    continue;
                Element com = Element.FromInternal (element);
                if (null == criteria || criteria.Accepts (com))
                    found.Add (com);
            }
            return new ElementEnumerator (found);
        }

        public ElementEnumerator GetSelectedElements ()
        {
            System.Collections.Generic.List<Element> found = new System.Collections.Generic.List<Element> ();
            foreach (Bentley.Internal.MicroStation.Elements.Element element in Bentley.Internal.MicroStation.SelectionSet.Elements)
                if (element.GetModelReference () == m_model)
                    found.Add (Element.FromInternal (element));
            return new ElementEnumerator (found);
        }

        public bool AnyElementsSelected
        {
            get { return GetSelectedElements ().MoveNext (); }
        }

        public void SelectElement (Element element, bool displayAsSelected = true)
        {
            if (null != element && null != element.Internal)
                Bentley.Internal.MicroStation.SelectionSet.Add (element.Internal);
        }

        public void UnselectAllElements ()
        {
            Bentley.Internal.MicroStation.SelectionSet.Clear ();
        }

        /// <summary>The model's place among the session's models.</summary>
        public int ID
        {
            get { return m_model.ID; }
        }

        public string Name
        {
            get { return m_model.Name; }
            set { m_model.Name = value; }
        }

        public string Description { get; set; }

        public MsdModelType Type
        {
            get { return m_model.Type; }
        }

        public bool IsReadOnly
        {
            get { return m_model.IsReadOnly; }
        }

        public double UORsPerMasterUnit
        {
            get { return m_model.UORsPerMasterUnit; }
        }

        public override bool Equals (object obj)
        {
            ModelReference other = obj as ModelReference;
            return null != other && other.m_model == m_model;
        }

        public override int GetHashCode ()
        {
            return null == m_model ? 0 : m_model.GetHashCode ();
        }

        public void AddElements (ref Element[] elements)
        {
            foreach (Element element in elements)
                element.AddToModel (m_model);
        }
    }
}
