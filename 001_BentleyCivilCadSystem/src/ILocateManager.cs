using System;
using System.Collections.Generic;

using Bentley.Geometry;

using Bentley.Civil.BCSystem;
using Bentley.Civil.Objects;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///-------------------------------------------------------------------------------------
    ///<summary>
    /// Locate Manager interface.
    ///</summary>
    ///-------------------------------------------------------------------------------------
    public interface ILocateManager
        {
        ///--------------------------------------------------------------------------------------
        ///<summary> 
        /// This method triggers the locate manager to accept a locate of one single element and returns
        /// the located element in the hit path. If null is returned, the cantAcceptExplanation parameter
        /// must be examined for more information on the locate results.
        ///</summary>
        ///<param name="cantAcceptExplanation"> Message returned from MicroStation when a locate is not accepted</param>
        ///<param name="newSearch"> Whether a new locate search is started</param>
        ///<param name="point"> Data point used to locate an element </param>
        ///<param name="viewport"> Viewport used to locate an element </param>
        ///--------------------------------------------------------------------------------------
        IHitPath DoLocateHitPath (out string cantAcceptExplanation, bool newSearch, DPoint3d point, IViewport viewport);

        /// <summary>
        /// Sets the locate cursor.
        /// </summary>
        void SetCursor();

        /// <summary>
        /// The display path of the current locate.
        /// </summary>
        IDisplayPath CurrentPath { get; }

        /// <summary>
        /// Shows the reason text to the user.
        /// </summary>
        void ShowErrorExplanation(string cantAcceptReason);

        void ClearLocate();

        /// <summary>
        /// Sets a delegate that runs after a locate.
        /// </summary>
        void SetPostLocateDelegate(LocateDelegate locateDelegate);
        
        /// <summary>
        /// Call InitLocate before setting locate criteria.
        /// </summary>
        void InitLocate();

        void SetNormal();

        /// <summary>
        /// The Set methods in this group control which locked elements can be located.
        /// </summary>
        void SetAllowLocked();

        void SetAllowLockedNoType();

        void SetDisallowLockedNoType();

        /// <summary>
        /// Limits locate to the given types. The second overload also controls whether parts of
        /// complex elements are accepted.
        /// </summary>
        void SetAcceptedTypes(IEnumerable<Type> types);
        void SetAcceptedTypes(IEnumerable<Type> types, bool acceptComplexComponents);

        /// <summary>
        /// Sets whether elements in all models can be located.
        /// </summary>
        void SetAllowAllModels(bool allowAllModels);

        /// <summary>
        /// Whether the user can locate elements.
        /// </summary>
        bool IsUserLocateEnabled { get; }

        /// <summary>
        /// Whether the current tool is in a locate.
        /// </summary>
        bool CurrentToolInLocate { get; }

        // ElementLocate.Tolerance ( TraversalScan()->GetTolerance() )
        int LocateTolerance { get; }

        // UseThisLocateCircleDisplayCursor.  Note that this is a one-shot operation 
        // that merely sets the state.  Calling RestoreCursor will
        // invoke the instance automatically.
        void SetLocateCircleDisplayCursor(bool show);
        }
    }
