/*
 * Working set of object keys for an edit operation: entries are inserted directly or gathered by
 * polygon or selection criteria, hilited, modified through an IModifyObject, and announced with
 * NotifyListeners. Entries are addressed by index and can be invalidated, then purged with
 * DropInvalidEntries.
 */
using System;
using Bentley.Geometry;
using Bentley.Civil;
using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;
using Bentley.Civil.Geometry.Linear;


namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Base interface for Object Agenda Collections.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IObjectAgenda : IObjectKeyCollection
        {
        void Insert( ObjectKey key );
        void DropInvalidEntries();
        void SetCapacity( int size );
        void Hilite();
        void ClearHilite();
        void Clear();
        void ModifyAgenda( IModifyObject op, bool redraw );
        ObjectKey GetEntry( int index );
        LinearElement GetEntryGeometry(int index);
        IDisplayPath GetDisplayPath( int index );
        void InvalidateEntry(int index);
        bool InvalidateEntryByKey(ObjectKey key);
        /// <summary>
        /// Takes the AgendaOperation, AgendaModify and AgendaEvent triple that IObjectAgendaEvents
        /// handlers also receive, and returns a bool result.
        /// </summary>
        bool NotifyListeners( AgendaOperation operation, AgendaModify agendaModify, AgendaEvent agendaEvent );

        void AddFromPolygon(IViewport viewport, DPoint3d[] polygon, bool overlap, bool outside, OnObjectHitDelegate hitDelegate, Object userArgs);
        void AddFromSelection(ObjectSelectionCriteria criteria, OnObjectHitDelegate hitDelegate, Object userArgs);
    }
    }
