using Bentley.Geometry;
using Bentley.Civil.Graphics;

using Bentley.Civil;
using Bentley.Civil.BCSystem;

using Bentley.Civil.Objects;


namespace Bentley.Civil.CadSystem
    {
    ///-------------------------------------------------------------------------
    ///<summary>
    /// Interface to generic edit tools in the civil clients
    /// Divided into default methods, state query methods, event methods, action methods
    ///</summary>
    ///-------------------------------------------------------------------------
    public interface IEditTool
        {
        ///-------------------------------------------------------------------------
        ///<summary>
        /// Installs the tool, called once for each command executed.
        ///</summary>
        ///-------------------------------------------------------------------------
        void Install ();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Sets up the tool for a drag operation
        ///</summary>
        ///-------------------------------------------------------------------------
        void InstallForDrag ();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Exits the current command
        ///</summary>
        ///-------------------------------------------------------------------------
        void Exit ();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Sets the initial state of the tool for any mouse event.
        ///</summary>
        ///-------------------------------------------------------------------------
        void BeginComplexDynamics();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Stops the tool and completes and resets the tool.
        ///</summary>
        ///-------------------------------------------------------------------------
        void StopComplexDynamics();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Sets the name of the tool. Can be any string.
        ///</summary>
        ///-------------------------------------------------------------------------
        void SetName (string name);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for a software cleanup.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolEventHandler CleanupEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for restarting the tool.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolEventHandler RestartCommandEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling reset mouse button events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ResetButtonEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling data mouse button events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler DataButtonEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for model motion events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ModelMotionEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for model no motion events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ModelNoMotionEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling screen info decoration events.
        ///</summary>
        ///-------------------------------------------------------------------------
        DecorateHandler DecorateScreenEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for model motion stopped events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ModelMotionStoppedEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling the EditTools start drag event.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ModelStartDragEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling the EditTools end drag event.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler ModelEndDragEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for mouse wheel events.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolButtonEventHandler MouseWheelEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for handling complex dynamics events, called in
        /// in response to mouse motion, after snapping and after AccuDraw processing.
        ///</summary>
        ///-------------------------------------------------------------------------
        ToolComplexDynamicsHandler ComplexDynamicsEvent { set; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Start a new pick element operation. Required before SetLocateCriteria.
        ///</summary>
        ///-------------------------------------------------------------------------
        void BeginPickElement();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Sets the locate criteria for the current tool, locate must be enabled through
        /// the LocateManager.
        ///</summary>
        ///-------------------------------------------------------------------------
        void SetLocateCriteria (LocateCriteria criteria);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Clears the locate ability for the tool.
        ///</summary>
        ///-------------------------------------------------------------------------
        void ClearLocate();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Gets the LastButton MicroStation event
        ///</summary>
        ///-------------------------------------------------------------------------
        IButtonEvent GetLastButtonEvent ();

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Gets whether the tool is in single shot mode
        ///</summary>
        ///-------------------------------------------------------------------------
        bool IsSingleShotMode { get; }

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Sets the locate capability of the tool and defines the MicroStation cursor
        ///</summary>
        ///-------------------------------------------------------------------------
        void SetLocateCursor (bool enableLocate, CursorId Id);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Event method that registers a callback for MicroStation modifier key transition events
        ///</summary>
        ///-------------------------------------------------------------------------
        ModifierKeyTransitionEventHandler ModifierKeyTransitionEvent { set; }
        }
    }
