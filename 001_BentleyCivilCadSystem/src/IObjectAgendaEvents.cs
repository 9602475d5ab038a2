/*
 * Callbacks around agenda modification, matching the AgendaEvent stages ModifyEntries, PreModify
 * and PostModify; each receives the agenda, the operation and the modify kind.
 */
using System;

using Bentley.Civil.Geometry.Linear;
namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Interface for Object Agenda Events.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IObjectAgendaEvents
        {
        /// <summary>
        /// The only callback here with a bool result, so the handler can report an outcome to its
        /// caller.
        /// </summary>
        bool DoModifyAgendaEntries( 
            IObjectAgenda agenda, 
            AgendaOperation opType,
            AgendaModify modify
            );

        /// <summary>
        /// isGroupOperation is passed to the pre and post callbacks only.
        /// </summary>
        void OnPreModifyAgenda( 
            IObjectAgenda agenda, 
            AgendaOperation opType,
            AgendaModify modify,
            bool isGroupOperation
            );

        void OnPostModifyAgenda(
            IObjectAgenda agenda,
            AgendaOperation opType,
            AgendaModify modify,
            bool isGroupOperation
            );
        }
    }
