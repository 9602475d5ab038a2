namespace Bentley.DgnReport
{
    using System;
    
    using Interop.MicroStationDGN;

    /// <summary>
    /// Static class to wrap a bunch of Dgnv8 API calls
    /// This is done because some users will want to select template cells from libraries that
    /// are not attached to the drawing.  This class attaches a cell library, gets the cell names and generates previews, and 
    /// then reverts to the original attached cell library
    /// </summary>
    public static class CellLibraryManager
    {
        /// <summary>
        /// One application object serves every call. Each method attaches another library on it and
        /// then puts the previous attachment back, so the drawing keeps its own library.
        /// </summary>
        private static Application m_app = new Interop.MicroStationDGN.ApplicationClass();

        /// <summary>
        /// Get the cell names in a cell library
        /// </summary>
        public static bool GetCellNames(out string[] cellNames, string cellLibraryPath)
        {
            cellNames = null;
            CellLibrary origAttachedLib = null;
            
            // The current library must be captured before attaching, since afterwards
            // AttachedCellLibrary reports the newly attached one.
            if( m_app.IsCellLibraryAttached )
                origAttachedLib = m_app.AttachedCellLibrary;

            //Attach library
            m_app.AttachCellLibrary(cellLibraryPath, MsdConversionMode.msdConversionModeAlways);

            if (m_app.IsCellLibraryAttached)
            {
                CellInformationEnumerator enumer = m_app.GetCellInformationEnumerator(false, false);

                // The enumerator gives no count, so the first pass sizes the array and the second,
                // after Reset, fills it. An empty library gives a zero-length array and still
                // returns true.
                Int32 count = 0;
                while ( enumer.MoveNext() ) count++;

                cellNames = new String[count];
                enumer.Reset();
                count = 0;
                while ( enumer.MoveNext() )
                {
                    CellInformation info = enumer.Current;
                    cellNames[count] = info.Name;
                    count++;
                }

                // Reattach the library that was attached before, or detach if there was none.
                if (origAttachedLib != null)
                    m_app.AttachCellLibrary(origAttachedLib.FullName, MsdConversionMode.msdConversionModeAlways);
                else
                    m_app.DetachCellLibrary();

                return true;
            }

            // The library did not attach, so cellNames stays null.
            return false;
        }

        /// <summary>
        /// Generate a .png preview of the cell
        /// </summary>
        public static Boolean GeneratePreview( String cellName, String cellLibraryPath, String destinationPath,
                                                Int32 width, Int32 height, Boolean drawBackground )
        {
            CellLibrary origAttachedLib = null;

            if (m_app.IsCellLibraryAttached)
                origAttachedLib = m_app.AttachedCellLibrary;

            //Attach library
            m_app.AttachCellLibrary(cellLibraryPath, MsdConversionMode.msdConversionModeAlways);

            if (m_app.IsCellLibraryAttached)
            {
                Point3d point;
                // The cell is created at the origin only so it can be rendered to a file.
                point.X = point.Y = point.Z = 0.0;

                //Create cell
                CellElement elem = m_app.CreateCellElement3(cellName, ref point, false);
                if (elem != null)
                {
                    //Draw the preview to the destination path
                    elem.DrawToFile(destinationPath, width, height, drawBackground);

                    if (origAttachedLib != null)
                        m_app.AttachCellLibrary(origAttachedLib.FullName, MsdConversionMode.msdConversionModeAlways);
                    else
                        m_app.DetachCellLibrary();

                    return true;
                }
                else //cell can't be created, detach library
                {
                    // The attachment is restored here too, so it is put back whether or not the
                    // cell could be created.
                    if (origAttachedLib != null)
                        m_app.AttachCellLibrary(origAttachedLib.FullName, MsdConversionMode.msdConversionModeAlways);
                    else
                        m_app.DetachCellLibrary();
                }
            }

            // False both when the library would not attach and when the cell could not be created.
            return false;
        }

    } //CellLibraryManager
}
