using System;

namespace SysaNix
{
    /// <summary>
    /// Search criteria: a type filter, an optional main object and its owner guid, and whether the
    /// search targets the drawing.
    /// </summary>
    public class CPObjectFilter
    {
        /// <summary>
        /// CPObjectFilter stores the type of object to be searched
        /// </summary>
        /// <value>
        /// Value of the type of object stored in the object filter
        /// </value>
        public ObjectTypeFilter ObjectTypeFilter { get; set; }
        /// <summary>
        /// MainObject of the object filter, mainly used for searching a given cross section
        /// </summary>
        /// <value>
        /// CPObject that holds the reference of a main or real CPObject
        /// Ex. A grade in a Cross section is the main object
        /// </value>
        public CPObject MainObject { get; set; }
        /// <summary>
        /// OwnerGuid stores the reference to the owner CPObject being searched after
        /// </summary>
        public Guid OwnerGuid { get; set; }

        /// <summary>
        /// Indicates wether to search for multi-view plans, only section is a multi-view object for now
        /// </summary>
        /// <value>
        /// <c>true</c> if multi-view is supported;otherwise,  <c>false</c> if not.
        /// </value>
        public bool AllowMultipleViews { get; set; }

        /// <summary>
        /// Indicates if the search is for the 2D Drawing or the Model
        /// </summary>
        /// <value>
        /// <c>true</c> if search is over the 2D Drawing;otherwise,  <c>false</c> if search is for the 3D Model.
        /// </value>
        public Boolean ToDrawing { get; set; }

        #region Constructors

        //Constructor for collections of 2D search
        public CPObjectFilter(bool allowMultipleViews = false)
        {
            // By default every type is searched, with no owner and against the model.
            ObjectTypeFilter = ObjectTypeFilter.All;
            MainObject = null;
            OwnerGuid = Guid.Empty;
            AllowMultipleViews = allowMultipleViews;

            ToDrawing = false;
        }

        public CPObjectFilter(ObjectTypeFilter filter, CPObject obj, bool allowMultipleViews = false)
        {
            ObjectTypeFilter = filter;
            MainObject = obj;
            AllowMultipleViews = allowMultipleViews;

            // The owner guid comes from the main object, and is Guid.Empty when that object is
            // null.
            if (obj != null)
                OwnerGuid = obj.Guid;
            else
                OwnerGuid = Guid.Empty;

            ToDrawing = false;
        }

        public CPObjectFilter(ObjectTypeFilter filter, CPObject obj, System.Guid guid, bool allowMultipleViews = false)
        {
            ObjectTypeFilter = filter;
            MainObject = obj;
            // Here the guid is given on its own and need not match obj.
            OwnerGuid = guid;
            AllowMultipleViews = allowMultipleViews;
            ToDrawing = false;
        }

        /// <summary>
        /// True for every filter that is not one of the six listed types, including All.
        /// </summary>
        public bool IsPlan 
        { 
            get 
            {

                if (this.ObjectTypeFilter != ObjectTypeFilter.Photo
                    && this.ObjectTypeFilter != ObjectTypeFilter.Grade
                    && this.ObjectTypeFilter != ObjectTypeFilter.Profile
                    && this.ObjectTypeFilter != ObjectTypeFilter.VerticalAlignment
                    && this.ObjectTypeFilter != ObjectTypeFilter.Volumes
                    && this.ObjectTypeFilter != ObjectTypeFilter.Section)
                    return true;
                return false;
            } 
        }

        #endregion
    }
}
