/*
 * Links a print style to its design file entry and storing element. A holder is built either from
 * a ready style or from XML through the local print manager; when an entry is given, its file name
 * becomes the style's source. The element id and the entry's native pointer are used to find the
 * element, to remove its print style XAttributes and delete it, or to reload the style from those
 * XAttributes. Read-only and active status come from the entry, and a holder with no entry is
 * read-only and not active.
 */
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
    {
    partial class PrintStyleHolder
        {
        #region Public Members & Properties
        public string Name
            {
            get 
                {
                if (null != m_printStyle)
                    return m_printStyle.Name;
                // A holder with no style reports an empty name, not null.
                return String.Empty;
                }
            }

        public IPrintStyle PrintStyle
            {
            get {return m_printStyle;}
            }

        public DgnFileEntry ParentDgnFileEntry
            {
            get {return m_dgnFileEntry;}
            }

        public UInt64 ElementID
            {
            get {return m_elementId;}
            set {m_elementId = value;}
            }
        
        /// <summary>Get the IElementRef* from the ElementID</summary>
        public unsafe IntPtr ElementRefPtr
            {
            get 
                {
                // An id of 0 skips the native lookup, and a failed lookup also returns
                // IntPtr.Zero.
                if (0 != ElementID)
                    {
                    global::IElementRef* elemRefP = (global::IElementRef*) Module1.dgnFileObj_findElemByID (m_dgnFileEntry.DgnFilePtr, ElementID, 1);
                    if (null != elemRefP)
                        return (IntPtr)elemRefP;
                    }
        
                return IntPtr.Zero;
                }
            }
        
        /// <summary>Get DgnFileP</summary>
        public unsafe IntPtr DgnFilePtr
            {
            get {return (IntPtr)m_dgnFileEntry.DgnFilePtr;}
            // This writes into the shared DgnFileEntry, so every holder of that entry sees the new
            // pointer.
            set {m_dgnFileEntry.DgnFilePtr = (Bentley.DgnFile*) value.ToPointer();}
            }

        public virtual bool IsReadOnly
            {
            get 
                {
                DgnFileEntry dgnFileEntry = m_dgnFileEntry;
                if (null == dgnFileEntry)
                    return true;

                return dgnFileEntry.IsReadOnly;
                }
            }

        public virtual bool IsInActiveFile
            {
            get 
                {
                DgnFileEntry dgnFileEntry = m_dgnFileEntry;
                if (null == dgnFileEntry)
                    return false;

                return dgnFileEntry.IsActiveFile;
                }
            }
        #endregion Public Members & Properties
        #region Protected Members & Properties
        #endregion Public Properties
        #region Constructors

        /// <summary>Constructor from IPrintStyle.
        /// </summary>
        public PrintStyleHolder (DgnFileEntry dgnEntry, IPrintStyle printStyle, UInt64 elementID)
            {
            m_dgnFileEntry  = dgnEntry;
            m_elementId     = elementID;
            m_printStyle    = printStyle;
            // The style must be non-null whenever an entry is given, because its SourceFspec is
            // set here.
            if (null != dgnEntry)
                {
                m_printStyle.SourceFspec   = new Bentley.Print.FileSpec (dgnEntry.FileName);
                }
            }
        
        public PrintStyleHolder (DgnFileEntry dgnEntry, string xmlData, UInt64 elementID)
            {
            m_dgnFileEntry  = dgnEntry;
            m_elementId     = elementID;
			
            IPrintManager printManager = PrintManagerProxy.GetLocalPrintManager ();
            // A new blank style comes from the local print manager, and is filled only when XML is
            // given.
            m_printStyle    = printManager.CreatePrintStyle();
			if (dgnEntry != null)
				{
				m_printStyle.SourceFspec   = new Bentley.Print.FileSpec (dgnEntry.FileName);
				}

            // Null or empty XML leaves the blank style as created.
            if (!String.IsNullOrEmpty(xmlData))
                {
                m_printStyle.InitializeFromXml (xmlData);
                }
            }

        #endregion Constructors

        #region Public Methods

        public unsafe BentleyStatus DeleteFromDesignFile()
            {
            BentleyStatus status = BentleyStatus.ERROR;
            // Nothing happens and ERROR is returned when the holder has no element or its file is
            // read-only.
            if ((0 != ElementID) && !IsReadOnly)
                {
                global::IElementRef* elemRefP = (global::IElementRef*) Module1.dgnFileObj_findElemByID (m_dgnFileEntry.DgnFilePtr, ElementID, 1);
                if (null != elemRefP)
                    {
                    DgnFileEntry DgnFileEntry = m_dgnFileEntry;
                    // The print style XAttributes are removed from the element before the element
                    // itself is deleted through the undoable delete.
                    PrintStyleXAttributes.Remove (DgnFileEntry.XAttributeHandlerIdMajor, DgnFileEntry.XAttributeHandlerIdMinor, elemRefP);
                    status = (BentleyStatus)Module1.mdlElmdscr_undoableDelete (0, Module1.elementRef_getFilePos (elemRefP), 0);
                    }

                // The id is reset even when the element was not found, so the holder no longer
                // points at any element and status stays ERROR.
                m_elementId = 0;
                }
            
            return status;
            }

        public unsafe BentleyStatus UpdatePrintStyleData ()
            {
            string xmlData = null;

            UInt64 elementID = ElementID;
            if (0 != elementID)
                {
                global::IElementRef* elementRefP = (global::IElementRef*) Module1.dgnFileObj_findElemByID (m_dgnFileEntry.DgnFilePtr, elementID, 1);
                if (null != elementRefP)
                    {
                    DgnFileEntry DgnFileEntry = m_dgnFileEntry;
                    BentleyStatus retVal = PrintStyleXAttributes.Extract (DgnFileEntry.XAttributeHandlerIdMajor, DgnFileEntry.XAttributeHandlerIdMinor, elementRefP, ref xmlData);
                    if ( (BentleyStatus.BSISUCCESS == retVal) && !String.IsNullOrEmpty(xmlData) )
                        {
                        // The style is cleared before reloading, so settings absent from the
                        // stored XML do not survive from the old data.
                        m_printStyle.Clear();
                        m_printStyle.InitializeFromXml (xmlData);
                        return BentleyStatus.BSISUCCESS; ;
                        }
                    }
                }

            // ERROR covers a zero id, an element that was not found, a failed extraction, and
            // empty stored XML.
            return BentleyStatus.ERROR;;
            }

        #endregion public Methods

        } // end class PrintStyleHolder
    } // end Bentley.MicroStation.Print namespace
