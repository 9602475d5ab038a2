using System;
using System.Collections.Generic;
using Bentley.MicroStation;

namespace Bentley.DesignExplorer.ElementExplorer
{
/// <summary>
/// The function that handles the change.
/// </summary>
/// <returns> true if handled</returns>
    public interface IChangeHandler
    {
        bool HandleChange (DgnProvider providerIn, IChangeContext changeContextIn);
    }
    
    /// <summary>
    /// Manager class that keeps track of different Handler classes and calls them in the reverse order they were added.
    /// </summary>
    public class ChangeHandlerManager
    {
        /// <summary>
        /// There is one shared manager. Create makes it on first use; Get returns null until Create
        /// has been called.
        /// </summary>
        static ChangeHandlerManager s_changeHandlerManager = null;

        List<IChangeHandler> m_changeHandlerArray = null;

        public static ChangeHandlerManager Create()
        {
            if (null == s_changeHandlerManager)
            {
                s_changeHandlerManager = new ChangeHandlerManager();
            }
            return s_changeHandlerManager;
        }

        //--------------------------------------------------------------------------------------------
        //! Retrieves the ChangeHandlerManager
        //! @return the ChangeHandler
        //--------------------------------------------------------------------------------------------
        public static ChangeHandlerManager Get()
        {
            return s_changeHandlerManager;
        }

        private ChangeHandlerManager()
        {
        }
        
        //--------------------------------------------------------------------------------------------
        //! Adds the handler it to be called before later handlers when there is a change.
        //! @param  changeHandlerIn      IN The handler function.
        //! @return SUCCESS if successfully added.
        //--------------------------------------------------------------------------------------------
        public int AddChangeHandler(IChangeHandler changeHandlerIn)
        {
            if (null == changeHandlerIn)
            {
                // A null handler is refused with the failure status 32768.
                return 32768;
            }
            if (null == m_changeHandlerArray)
            {
                m_changeHandlerArray = new List<IChangeHandler>();
            }
            // Inserting at the front makes the most recently added handler run first.
            m_changeHandlerArray.Insert(0, changeHandlerIn);
            return 0;
        }
        
    //--------------------------------------------------------------------------------------------
    //! Removes the handler from the notification list.
    //! @param handlerIn      IN The change handler to remove from the list.
    //! @return SUCCESS if successfully removed.
    //--------------------------------------------------------------------------------------------
    public int RemoveChangeHandler(IChangeHandler changeHandlerIn)
    {
        if (null != changeHandlerIn)
        {
            if (null != m_changeHandlerArray)
            {
                // Success is returned even if the handler was not in the list.
                m_changeHandlerArray.Remove (changeHandlerIn);
                return 0;
            }
        }
        // 32768 is also returned when nothing has been added yet.
        return 32768;
    }

    //-------------------------------------------------------------------------------------
    //! @param       changeContextIn IN holds the information about the change.
    //-------------------------------------------------------------------------------------
    public void HandleChange (DgnProvider providerIn, IChangeContext changeContextIn)
    {
      if (null == m_changeHandlerArray)
      {
        return;
      }
      // Handlers run newest first, and the first one that returns true stops the chain. Adding or
      // removing a handler from inside a handler breaks this enumeration.
      foreach (IChangeHandler changeHandler in m_changeHandlerArray)
      {
        if (changeHandler.HandleChange(providerIn,changeContextIn))
        {
          break;
        }
      }
    }
    }

    /// <summary>
    /// Implementation of IChangeContext for an element.
    /// </summary>
    public class ElementChangeContext : IChangeContext
    {
        /// <summary>
        /// These raw pointers are only stored; the context does not own or free what they point to,
        /// so it must not outlive the change notification.
        /// </summary>
        private unsafe global::IElementRef* m_newElementRef;
        private unsafe global::IElementRef* m_oldElementRef;
        private unsafe global::msElementDescr* m_oldElementDescr;
        private Bentley.Internal.MicroStation.Elements.Element m_newElement;
        private bool m_isUndoRedo;

        public unsafe ElementChangeContext(global::IElementRef* newElementRefIn, 
                                           Bentley.Internal.MicroStation.Elements.Element newElementIn, 
                                           global::IElementRef* oldElementRefIn, 
                                           global::msElementDescr* oldElementDescrIn,
                                           bool isUndoRedoIn)
        {
            m_newElementRef = newElementRefIn;
            m_oldElementRef = oldElementRefIn;
            m_newElement = newElementIn;
            m_oldElementDescr = oldElementDescrIn;
            m_isUndoRedo = isUndoRedoIn;
        }

        public unsafe global::IElementRef* NewElementRef
        {
            get 
            {
                return m_newElementRef;
            }
        }

        public Bentley.Internal.MicroStation.Elements.Element NewElement
        {
            get 
            { 
                return m_newElement;
            }
        }

        public unsafe global::IElementRef* OldElementRef
        {
            get 
            {
                return m_oldElementRef;
            }
        }

        public unsafe IntPtr OldElementDescr
        {
            get 
            {
                // The pointer is exposed as an IntPtr so callers do not need unsafe code.
                return (IntPtr) m_oldElementDescr;
            }
        }

        public bool IsUndoRedo
        {
            get 
            { 
                return m_isUndoRedo;
            }
        }
    }

    /// <summary>
    /// Default ChangeHandler that does nothing.
    /// </summary>
    public class ElementChangeHandler : IChangeHandler
    {
        public ElementChangeHandler ()
        {}
    
        /// <summary>
        /// virtual function that should handle the change within a provider.
        /// This might be called after deleting the old information and before adding the new, so Rely only on the particular
        /// references given.
        /// </summary>
        public virtual bool HandleChange(DgnProvider providerIn, IChangeContext changeContextIn)
        {
            // Returning true ends the chain, so any handler added before this one is never
            // reached.
            return true;
        }
    }
}
