using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Interface to support redrawing of IModelObjects and resymbolization of models.  Redraw
    /// operations for the IModelObject that have been registered with the ModelObjectProvider
    /// will call this interface to redraw the object and all model redraw events that have been
    /// registered will call this interface to fire when all IModelObjects have been redrawn.
    /// Users can replace ObjectStateCache with their own redraw implementation.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IObjectRedrawOperation
        {
        ///-------------------------------------------------------------------------
        ///<summary>
        /// Method called once before redraw occurs for a new list of models.
        ///</summary>
        ///-------------------------------------------------------------------------
        void OnResymbolize (IViewContext viewContext);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Method called once when redraw is complete.
        ///</summary>
        ///-------------------------------------------------------------------------
       void OnRedrawComplete (IViewContext viewContext);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Method called right before redraw is iterating over all the elements.
        ///</summary>
        ///-------------------------------------------------------------------------
        void OnRedrawInit (IViewContext viewContext);

        ///-------------------------------------------------------------------------
        ///<summary>
        /// Method called once for every element that needs to be resymbolized.
        ///</summary>
        ///-------------------------------------------------------------------------
        bool OnRedrawOperation( ObjectKey key, IViewContext context );
        }
    }
