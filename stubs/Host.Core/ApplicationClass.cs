// Stand-in for the host program's COM-style object model: the application object. Every instance is the one
// session: the attached cell library is the session's, the active model the in-memory active model.
namespace Bentley.Interop.MicroStationDGN
{
    public class ApplicationClass : Application
    {
        private static CellLibrary s_attachedLibrary;

        public Bentley.Internal.MicroStation.ModelReference ActiveModelReference
        {
            get { return Bentley.Internal.MicroStation.ModelReference.Active; }
        }

        /// <summary>The design file of the active model.</summary>
        public DesignFile ActiveDesignFile
        {
            get { return new DesignFile (Bentley.Internal.MicroStation.ModelReference.Active); }
        }

        public Settings ActiveSettings
        {
            get { return new Settings (); }
        }

        public bool IsCellLibraryAttached
        {
            get { return null != s_attachedLibrary; }
        }

        public CellLibrary AttachedCellLibrary
        {
            get { return s_attachedLibrary; }
        }

        /// <summary>Attaches the library of that file; a file that holds no library leaves none attached.</summary>
        public void AttachCellLibrary (string cellLibraryName, MsdConversionMode convertFromV7)
        {
            s_attachedLibrary = CellLibrary.Open (cellLibraryName);
        }

        public void DetachCellLibrary ()
        {
            s_attachedLibrary = null;
        }

        public CellInformationEnumerator GetCellInformationEnumerator (bool includePointCells, bool includeGraphicCells)
        {
            return new CellInformationEnumerator (null == s_attachedLibrary ? new string[0] : s_attachedLibrary.CellNames);
        }

        /// <summary>The cell of that name in the attached library, its origin at the point; null when there is none.</summary>
        public CellElement CreateCellElement3 (string cellName, ref Point3d origin, bool trueScale)
        {
            Bentley.Internal.MicroStation.ModelReference cell = null == s_attachedLibrary ? null : s_attachedLibrary.GetCell (cellName);
            return null == cell ? null : new CellElement (cellName, cell, origin);
        }

        /// <summary>A cell of the elements, its origin at origin (not yet in any model).</summary>
        public CellElement CreateCellElement1 (string cellName, ref Element[] elements, ref Point3d origin, bool isPointCell)
        {
            return new CellElement (cellName, elements, origin, isPointCell);
        }

        /// <summary>The model of a native model reference (DgnModelRef*); null for none.</summary>
        public ModelReference MdlGetModelReferenceFromModelRefP (int modelRefP)
        {
            return MdlGetModelReferenceFromModelRefP (new System.IntPtr (modelRefP));
        }

        public ModelReference MdlGetModelReferenceFromModelRefP (System.IntPtr modelRefP)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRefP);
            return null == model ? null : new ModelReference (model);
        }

        private static readonly CommandState s_commandState = new CommandState ();

        public CommandState CommandState
        {
            get { return s_commandState; }
        }

        /// <summary>The command name shows in the status bar: printed.</summary>
        public void ShowCommand (string command)
        {
            if (!string.IsNullOrEmpty (command))
                System.Console.Out.WriteLine ("Command: " + command);
        }

        public void ShowPrompt (string prompt)
        {
            if (!string.IsNullOrEmpty (prompt))
                System.Console.Out.WriteLine ("Prompt: " + prompt);
        }
    }
}
