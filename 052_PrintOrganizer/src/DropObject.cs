/*
 * Holds a file spec set to read access, plus an optional model name and view name, and gives value
 * equality, hashing and a display string over those three parts. Two instances are equal when
 * their file specs are equal and both names match.
 */
using System;

using Bentley.Print;

namespace PrintOrganizer
{
    /// <summary>
    /// Utility class to hold reference to a file, model and view
    /// </summary>
    internal class DropObject
    {
        FileSpec FileFSpec;

        public DropObject(string filePath)
        {
            FileFSpec = new FileSpec (filePath, true);
            FileFSpec.AccessMode = FileGetMode.Read;
        }

        public DropObject(FileSpec fileSpec)
        {
            FileFSpec = fileSpec;
            // The passed-in spec is changed in place, so the caller's FileSpec object also ends up
            // in read mode.
            FileFSpec.AccessMode = FileGetMode.Read;
        }

        public FileSpec SourceFileSpec { get { return FileFSpec; } }

        public string ModelName;
        public string ViewName;

        public override string ToString()
        {
            string s = "";
            if ( null != FileFSpec )
            {
                s += FileFSpec.ToString();
                // The view is appended only after a model, so a view name without a model name
                // does not appear.
                if ( null != ModelName )
                {
                    s += ", " + ModelName;
                    if ( null != ViewName )
                        s += ", " + ViewName;
                }
            }

            return s;
        }

        public override bool Equals ( object obj )
        {
            DropObject secondObj = obj as DropObject;

            if ( null == secondObj )
                return false;

            // compare the FileSpec
            if ( ( null == FileFSpec ) ^ ( null == secondObj.FileFSpec ))
                return false;

            if ( ( null != FileFSpec ) && ( false == FileFSpec.Equals ( secondObj.FileFSpec )))
                return false;

            // string.Compare counts two nulls as equal, so a null name matches only another null
            // name.
            if ( 0 != string.Compare ( secondObj.ModelName, ModelName ) ||
                 0 != string.Compare ( secondObj.ViewName, ViewName ))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hash = FileFSpec.GetHashCode();
            // Null names add nothing to the hash.
            if ( null != ModelName )
                hash ^= ModelName.GetHashCode();
            if ( null != ViewName )
                hash ^= ViewName.GetHashCode();

            return hash;
        }
    }
}
