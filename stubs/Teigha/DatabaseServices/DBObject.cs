// Stand-in for the DWG library: the base of database objects. A new object gets an id in the in-memory table.
using System;

namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbObject")]
    public abstract class DBObject : Runtime.RXObject
    {
        private ObjectId m_objectId;

        protected internal DBObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            m_objectId = ObjectId.Add(this);
        }

        public ObjectId ObjectId { get { return m_objectId; } }
    }
}
