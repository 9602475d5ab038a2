/*
 * Keeps the GL objects in draw order in a list and indexes them by their graphic object's GuidStr
 * in a dictionary. A third list holds only the objects that carry a point cloud. Add, Remove and
 * Update change all three together. Enumeration and GetAt follow the list order, and SetNames
 * numbers the objects by that same order.
 */
namespace CPEngineControl.OpenGL
{
  using System;
  using System.Collections.Generic;
  using CPEngineControl.Interfaces;

  internal class CPObjectGLCollection : IEnumerable<CPObjectGL>
  {
    private Dictionary<string, CPObjectGL> glObjectDictionary;
    private List<CPObjectGL> glObjectList;
    private List<CPObjectGL> glPointCloudList;
    public int Count { get { return glObjectList.Count; } }
    public List<CPObjectGL> PointClouds { get { return glPointCloudList; } }

    public CPObjectGLCollection()
    {
      this.glObjectDictionary = new Dictionary<string, CPObjectGL>();
      this.glObjectList = new List<CPObjectGL>();
      this.glPointCloudList = new List<CPObjectGL>();
    }

    public CPObjectGL GetAt(int index)
    {
      return this.glObjectList[index];
    }

    /// <summary>
    /// The GuidStr key must be unique in the collection, because Dictionary.Add throws on a
    /// repeated key.
    /// </summary>
    public void Add(CPObjectGL glObject)
    {
      if (glObject.GraphicObject == null)
        throw new Exception("GraphicObject must be not null");
      this.glObjectList.Add(glObject);
      this.glObjectDictionary.Add(glObject.GraphicObject.GuidStr, glObject);
      if (glObject.PointCloud != null)
        this.glPointCloudList.Add(glObject);
    }

    public void Remove(IGraphicObject graphicObject)
    {
      // A graphic object that was never added throws here instead of being ignored.
      if (!this.glObjectDictionary.ContainsKey(graphicObject.GuidStr))
        throw new Exception("GraphicObject must have a value");
      CPObjectGL removedObject = this.glObjectDictionary[graphicObject.GuidStr];
      this.glObjectDictionary.Remove(graphicObject.GuidStr);
      this.glObjectList.Remove(removedObject);
      if (removedObject.PointCloud != null)
        this.glPointCloudList.Remove(removedObject);
    }

    public void Update(CPObjectGL newObjectGL)
    {
      if (newObjectGL.GraphicObject == null)
        throw new Exception("GraphicObject must have a value");
      // An unknown object is appended here and, like Add, also to the point cloud list when it
      // has a point cloud.
      if (!this.glObjectDictionary.ContainsKey(newObjectGL.GraphicObject.GuidStr))
      {
        this.glObjectDictionary.Add(newObjectGL.GraphicObject.GuidStr, newObjectGL);
        this.glObjectList.Add(newObjectGL);
        if (newObjectGL.PointCloud != null)
          this.glPointCloudList.Add(newObjectGL);
        return;
      }
      // An existing entry is replaced where it stands, keeping its list position. Its point cloud
      // slot is then kept, added or dropped to match whether the new object has a cloud.
      CPObjectGL removedObject = this.glObjectDictionary[newObjectGL.GraphicObject.GuidStr];
      this.glObjectDictionary[newObjectGL.GraphicObject.GuidStr] = newObjectGL;
      this.glObjectList[this.glObjectList.IndexOf(removedObject)] = newObjectGL;
      int pointCloudIndex = this.glPointCloudList.IndexOf(removedObject);
      if (newObjectGL.PointCloud != null)
      {
        if (pointCloudIndex >= 0)
          this.glPointCloudList[pointCloudIndex] = newObjectGL;
        else
          this.glPointCloudList.Add(newObjectGL);
      }
      else if (pointCloudIndex >= 0)
        this.glPointCloudList.RemoveAt(pointCloudIndex);
    }

    public CPObjectGL Find(IGraphicObject graphicObject)
    {
      if (this.glObjectDictionary.ContainsKey(graphicObject.GuidStr))
        return this.glObjectDictionary[graphicObject.GuidStr];
      return null;
    }

    /// <summary>
    /// For example, SetNames(100) on three objects gives them 100, 101 and 102 in list order.
    /// </summary>
    public void SetNames(int start)
    {
      for (int i = 0; i < this.glObjectList.Count; i++)
        this.glObjectList[i].Name = start + i;
    }


    public IEnumerator<CPObjectGL> GetEnumerator()
    {
      return this.glObjectList.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.glObjectList.GetEnumerator();
    }

  }
}
