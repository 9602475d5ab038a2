// Stand-in for the DWG library: the identifier of a database object. Objects are kept in memory: an id finds the
// object it was given to while that object lives.
using System;
using System.Collections.Generic;

namespace Teigha.DatabaseServices
{
    public struct ObjectId
    {
        internal IntPtr m_id;

        private static readonly Dictionary<IntPtr, WeakReference> s_objects = new Dictionary<IntPtr, WeakReference>();
        private static long s_last;

        public ObjectId(IntPtr id) { m_id = id; }

        public static ObjectId Null { get { return new ObjectId(IntPtr.Zero); } }

        public bool IsNull { get { return m_id == IntPtr.Zero; } }

        /// <summary>Gives the object a new id under which GetObject finds it.</summary>
        internal static ObjectId Add(DBObject obj)
        {
            lock (s_objects)
            {
                ObjectId id = new ObjectId(new IntPtr(++s_last));
                s_objects[id.m_id] = new WeakReference(obj);
                return id;
            }
        }

        public DBObject GetObject(OpenMode mode)
        {
            WeakReference entry;
            DBObject obj = null;
            lock (s_objects)
            {
                if (IsNull)
                    throw new Runtime.Exception(Runtime.ErrorStatus.NullObjectId);
                if (s_objects.TryGetValue(m_id, out entry))
                    obj = entry.Target as DBObject;
            }
            if (obj == null)
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "No object has this id.");
            return obj;
        }

        public static bool operator ==(ObjectId a, ObjectId b) { return a.m_id == b.m_id; }
        public static bool operator !=(ObjectId a, ObjectId b) { return a.m_id != b.m_id; }
        public override bool Equals(object obj) { return obj is ObjectId && (ObjectId)obj == this; }
        public override int GetHashCode() { return m_id.GetHashCode(); }
        public override string ToString() { return "(" + m_id + ")"; }
    }
}
