using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SysaNix;
using TortaTix.Point;
using TortaTix.General;

namespace TortaTix.General
{
    /// <summary>
    /// Represents a geometric object with a bit of memory, so the geometric
    /// objects can be inverted.
    /// </summary>
    public class CPSequenceGeomObject: CPGeomObject
    {
        /// <summary>
        /// Indicates if current geometric object is inverted.
        /// </summary>
        public Boolean Inverted {get; set; }


        #region Constructors
        public CPSequenceGeomObject(GeometricType geometricType = GeometricType.Undefined, byte objectVersion = 1) :
            base(geometricType, objectVersion)
        {
            this.Inverted = false;
        }

        /// <summary>
        /// Builds a sequence geometric object based in a geometric object and the inversion
        /// </summary>
        public CPSequenceGeomObject(CPGeomObject obj, Boolean invert):base(obj)
        {
            this.Inverted = invert;
        }
        #endregion
    }

    /// <summary>
    /// Represents a list of CPSequenceGeomObject.
    /// </summary>
    public class CPSequenceGeomObjectCollection : Collection<CPSequenceGeomObject>
    {
        /// <summary>
        /// Cursor used by GetFirst, GetNext and GetSequenceLast; it is shared state, so interleaved
        /// walks interfere with each other.
        /// </summary>
        int indexer;

        /// <summary>
        /// Initializes a new instance of the CPSequenceGeomObjectCollection class.
        /// </summary>
        /// <param name="collection"></param>
        public CPSequenceGeomObjectCollection(CPSequenceGeomObjectCollection collection = null)
        {
            indexer = 0;

            if (collection != null)
            {
                foreach(CPSequenceGeomObject item in collection)
                {
                    this.Add(item);
                }
            }

        }

        /// <summary>
        /// The argument is ignored, so this builds an empty collection.
        /// </summary>
        public CPSequenceGeomObjectCollection(CPGeomObjectCollection geomObjectList)
        {
            indexer = 0;
        }

        /// <summary>
        /// Creates a copy of CPSequenceGeomObjectCollection.
        /// </summary>
        public CPSequenceGeomObjectCollection Copy()
        {
            // Shallow copy: the new collection holds the same element instances as this one.
            CPSequenceGeomObjectCollection copyCollection = new CPSequenceGeomObjectCollection();
            foreach(CPSequenceGeomObject geomObject in this)
            {
                copyCollection.AddSequenceGeomObject(geomObject);
            }

            return copyCollection;
        }

        /// <summary>
        /// Utility function for adding new elements.
        /// </summary>
        /// <param name="inputObject"></param>
        public SysaNix.CPStatus AddSequenceGeomObject(CPSequenceGeomObject inputObject)
        {
            this.Add(inputObject);
            return SysaNix.CPStatus.OK;
        }

        /// <summary>
        /// Set the geometric Sequence object at a given position.
        /// </summary>
        /// <param name="elemPos"></param>
        /// <param name="inputObject"></param>
        public SysaNix.CPStatus SetSequenceGeomObjectAt(Int32 elemPos, CPSequenceGeomObject inputObject)
        {
            try
            {
                // Replaces the element at an existing position; a position equal to Count appends,
                // and an index beyond Count is turned into Fail.
                if (elemPos == this.Count)
                    Insert(elemPos, inputObject);
                else
                    this[elemPos] = inputObject;
            }
            catch 
            {
                return SysaNix.CPStatus.Generic;
            }

            return SysaNix.CPStatus.OK;
        }

        /// <summary>
        /// Gets the geometric object at an relative position.
        /// </summary>
        /// <param name="elemPos"></param>
        public CPSequenceGeomObject GetSequenceGeomObjectAt(int elemPos)
        {
            // Out-of-range positions return null instead of throwing.
            if ((elemPos < 0) || (elemPos > (this.Count  - 1)))
                return null;

            return this.Items[elemPos];
        }
       

        /// <summary>
        /// Gets the number of geometric objects inside collection.
        /// </summary>
        public Int32 GetSequenceGeomObjectSize()
        {
            return this.Count;
        }

        /// <summary>
        /// Gets the position of a geometric object inside collection.
        /// </summary>
        /// <param name="inputObject"></param>
        public Int32 IndexOfSequenceGeomObject(CPSequenceGeomObject inputObject)
        {
            return this.IndexOf(inputObject);
        }

        /// <summary>
        /// Deletes a geometric object at a given position.
        /// </summary>
        /// <param name="elemPos"></param>
        public SysaNix.CPStatus DeleteSequenceGeomObjectAt(Int32 elemPos)
        {
            try
            {
                // An invalid index is reported as Fail instead of throwing.
                this.RemoveAt(elemPos);
            }
            catch 
            {
                return SysaNix.CPStatus.Generic;
            }

            return SysaNix.CPStatus.OK;
        }

        /// <summary>
        /// Deletes a geometric object.
        /// </summary>
        /// <param name="inputObject"></param>
        public SysaNix.CPStatus DeleteSequenceGeomObject(CPSequenceGeomObject inputObject)
        {
            if (this.Remove(inputObject))
            {
                return SysaNix.CPStatus.OK;
            }

            return SysaNix.CPStatus.Generic;
        }

        /// <summary>
        /// Deletes the last geometric object.
        /// </summary>
        public SysaNix.CPStatus DeleteLastSequenceGeomObject()
        {
            if(this.Count > 0)
            {
                RemoveAt(this.Count - 1);
                return SysaNix.CPStatus.OK;
            }
            return SysaNix.CPStatus.Generic;
        }

        /// <summary>
        /// Resets the cursor so GetNextSequenceGeomObject continues from the first element.
        /// </summary>
        public CPSequenceGeomObject GetFirstSequenceGeomObject()
        {
            if(this.Count == 0)
            {
                return null;
            }

            indexer = 0;
            return this.Items[indexer];
        }
        
        public CPSequenceGeomObject GetNextSequenceGeomObject()
        {
            // Returns null at the end without moving the cursor, so repeated calls past the end
            // keep returning null.
            int auxIndex = indexer + 1;
            if ((auxIndex < 0) || (auxIndex > (this.Count - 1)))
            {
                return null;
            }
            indexer = auxIndex;
            return this.Items[indexer];
        }

        /// <summary>
        /// Moves the cursor to the last element, so a following GetNext returns null.
        /// </summary>
        public CPSequenceGeomObject GetSequenceLastGeomObject()
        {
            if(this.Count > 0)
            {
                indexer = this.Count - 1;
                return this.Items[indexer];
            }
            return null;
        }
    }
}
