using System;

using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
{

    /// <summary>
        /// Describes an action to be taken to update the ObjectAgenda.
        /// </summary>
        /// 
    public struct ObjectAgendaAction
    {

        /// <summary>
        /// The action to be taken.
        /// </summary>
        public ObjectAgendaActionType ActionType;

        /// <summary>
        /// Index of the agenda point to be affected.
        /// </summary>
        public int AgendaIndex;
    }

    /// <summary>
    /// No explicit values, so None is 0, Insert 1 and Invalidate 2. A default ObjectAgendaAction is
    /// therefore None at AgendaIndex 0. Reordering the members changes these numbers.
    /// </summary>
    public enum ObjectAgendaActionType
    {
        /// <summary>
        /// No-op, nothing is changed in the agenda.
        /// </summary>
        None,

        /// <summary>
        /// Insert a new point into the agenda at AgendaIndex.
        /// </summary>
        Insert,

        /// <summary>
        /// Invalidate an agenda point.
        /// </summary>
        Invalidate
    }

    /// <summary>
    /// Delegate used to identify object hits when analyzing a source object for an
    ///  updated display.
    /// </summary>
    /// <param name="objectKey">The result key of the specific source object that should 
    /// be updated.
    /// </param>
    /// <param name="userArgs">Additional arguments from the F# code.</param>
    public delegate ObjectAgendaAction OnObjectHitDelegate( Bentley.Civil.Objects.ObjectKey objectKey, 
                                                            object userArgs );

}
