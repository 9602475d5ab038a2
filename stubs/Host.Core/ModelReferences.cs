// Stand-in for the host program's COM-style object model: the models of the design file.
using System.Collections;
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class ModelReferences : IEnumerable<ModelReference>
    {
        public int Count
        {
            get { return Bentley.Internal.MicroStation.ModelReference.Models.Count; }
        }

        public IEnumerator<ModelReference> GetEnumerator ()
        {
            foreach (Bentley.Internal.MicroStation.ModelReference model in Bentley.Internal.MicroStation.ModelReference.Models)
                yield return new ModelReference (model);
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        /// <summary>Deletes the model and its elements from the file.</summary>
        public void Delete (ModelReference model)
        {
            Bentley.Internal.MicroStation.ModelReference.Delete (model.Internal);
        }
    }
}
