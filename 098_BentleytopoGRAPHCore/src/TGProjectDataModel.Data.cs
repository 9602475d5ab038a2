using System;
using System.Collections;
using System.Linq;
using Bentley.Internal.MicroStation;
using HostXAttribute = Bentley.Internal.MicroStation.Elements.XAttribute;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Project data: blobs stored on the host model as XAttributes of the project-data handler, one per data type,
    /// the XAttribute id being the data type plus the model's offset id.
    /// </summary>
    public partial class TGProjectDataModel
    {
        private unsafe uint ProjectDataHandler
        {
            get
            {
                Bentley.Ustn.Element.XAttributeHandlerId id;
                return *(uint*)this[&id];
            }
        }

        private HostXAttribute FindData(ModelReference model, int dataType)
        {
            return model.XAttributes.FirstOrDefault(x => x.HandlerId == ProjectDataHandler && x.ID == (uint)(dataType + _offsetID));
        }

        /// <summary>
        /// The blob stored for the data type; null when none is stored or no model is cached.
        /// </summary>
        public virtual byte[] RetrieveData(int dataType)
        {
            ModelReference model = GetModelReference();
            HostXAttribute data = model == null ? null : FindData(model, dataType);
            return data == null ? null : data.ReadRawData();
        }

        /// <summary>
        /// Stores the blob for the data type, replacing what was stored; false without a model or data.
        /// </summary>
        public virtual bool WriteData(int dataType, byte[] data)
        {
            ModelReference model = GetModelReference();
            if (model == null || data == null)
                return false;
            RemoveData(dataType);
            model.XAttributes.Add(new HostXAttribute(ProjectDataHandler, (uint)(dataType + _offsetID), (byte[])data.Clone()));
            return true;
        }

        /// <summary>
        /// Removes the blob of the data type; false when none was stored.
        /// </summary>
        public virtual bool RemoveData(int dataType)
        {
            ModelReference model = GetModelReference();
            HostXAttribute data = model == null ? null : FindData(model, dataType);
            if (data == null)
                return false;
            model.XAttributes.Remove(data);
            return true;
        }

        /// <summary>
        /// The data types that hold a blob, in ascending order.
        /// </summary>
        public virtual IList GetUsedDataIds()
        {
            ArrayList ids = new ArrayList();
            ModelReference model = GetModelReference();
            if (model == null)
                return ids;
            foreach (uint id in model.XAttributes.Where(x => x.HandlerId == ProjectDataHandler).Select(x => x.ID).OrderBy(i => i))
                ids.Add((int)id - _offsetID);
            return ids;
        }
    }
}
