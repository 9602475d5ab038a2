using Bentley.Geometry;
using Bentley.Civil.Geometry;
using Bentley.Civil.Objects;
using Bentley.Civil.BCSystem;

namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// Enables, configures and caches AccuDraw state for a session.
    /// </summary>
    public interface IAccuDrawManager
        {
        #region Registration Methods
        ///<summary>
        /// Accessor to set/get Ad's Enabled state
        /// Access to this property is used to set the enabled/disabled state of AccuDraw
        ///</summary>
        bool AccuDrawEnabled { get; set; }

        /// <summary>
        /// Call this before RestoreCachedAccudrawState. The two are meant to bracket an operation
        /// that must run with AccuDraw off.
        /// </summary>
        void CacheStateAndTurnOffAccudraw ();

        /// <summary>
        /// Restores the state saved by CacheStateAndTurnOffAccudraw.
        /// </summary>
        void RestoreCachedAccudrawState ();

        /// <summary>
        /// Applies the flags with the given geometry. Only the fields whose flags are set are
        /// expected to matter.
        /// </summary>
        bool SetContext (
            AccuDrawFlags flags,
            DPoint3d origin,
            DPoint3d delta,
            double distance,
            double angle
            );

        /// <summary>
        /// Same as the other overload, but tied to a specific model.
        /// </summary>
        bool SetContext (
            ModelType modelType,
            ObjectKey modelKey,
            AccuDrawFlags flags,
            DPoint3d origin,
            DPoint3d delta,
            double distance,
            double angle
            );

        #endregion

        #region INTERNALS
        ///<summary>
        /// Accessor to create and get AccuDraw constructive data from AccuDraw.
        ///</summary>
        IAccuDrawData AccuDrawData { get; }

        ///<summary>
        /// Accessor to create and get AccuDraw Preferences data from AccuDraw.
        ///</summary>
        IAccuDrawPrefs AccuDrawPrefs { get; }

        #endregion

        #region UI-INTERFACE

        /// <summary>
        /// Gives keyboard focus to the home window.
        /// </summary>
        void SetFocusToMSHome ();

        /// <summary>
        /// Holds the snap used by AccuDraw constraint snapping.
        /// </summary>
        SnapDescriptor AccudrawSnap
            {
            get;
            set;
            }

        /// <summary>
        /// Gets whether IModify and other 3d things are available.
        /// </summary>
        bool Allow3dPoints
            {
            get;
            }

        /// <summary>
        /// The active model and the context model are exposed separately and may differ.
        /// </summary>
        ModelType ActiveModelType
            {
            get;
            }

        ModelType ContextModelType
            {
            get;
            }

        ObjectKey ActiveModelKey
            {
            get;
            }

        ObjectKey ContextModelKey
            {
            get;
            }

        #endregion
        }
    }
