using System;

namespace Teigha.DatabaseServices
{
  public partial struct FullSubentityPath
  {
    /// <summary>
    /// Copies a native path: its object ids in order and its sub-entity id. A null pointer gives the Null path.
    /// </summary>
    internal unsafe FullSubentityPath(IntPtr unmanagedPointer)
    {
      OdDbFullSubentPath* path = (OdDbFullSubentPath*)unmanagedPointer.ToPointer();
      if (path == null)
      {
        m_objectIds = null;
        m_subentId = SubentityId.Null;
        return;
      }
      int count = NativeMethods.OdDbFullSubentPath_objectIdsLength(path);
      m_objectIds = new ObjectId[count];
      for (int i = 0; i < count; i++)
        m_objectIds[i] = new ObjectId(NativeMethods.OdDbFullSubentPath_objectIdAt(path, i));
      m_subentId = new SubentityId(new IntPtr(NativeMethods.OdDbFullSubentPath_subentId(path)));
    }

    /// <summary>
    /// Writes this path's object ids and sub-entity type and index into a native path.
    /// </summary>
    internal unsafe void CopyToUnmanagedObject(IntPtr unmanagedPointer)
    {
      OdDbFullSubentPath* path = (OdDbFullSubentPath*)unmanagedPointer.ToPointer();
      ObjectId[] ids = m_objectIds ?? new ObjectId[0];
      IntPtr[] raw = new IntPtr[ids.Length];
      for (int i = 0; i < ids.Length; i++)
        raw[i] = ids[i].m_id;
      NativeMethods.OdDbFullSubentPath_set(path, raw, raw.Length, (int)m_subentId.Type, m_subentId.Index);
    }
  }
}
