// Stand-in for the host program's COM-style object model: a cell library: a file of named cells, each an
// in-memory model holding the cell's elements. A library exists once created under its file's full name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
    public class CellLibrary
    {
        private static readonly Dictionary<string, CellLibrary> s_libraries = new Dictionary<string, CellLibrary> (StringComparer.OrdinalIgnoreCase);
        private readonly List<Bentley.Internal.MicroStation.ModelReference> m_cells = new List<Bentley.Internal.MicroStation.ModelReference> ();

        public CellLibrary (string fullName)
        {
            FullName = Path.GetFullPath (fullName);
            lock (s_libraries)
                s_libraries[FullName] = this;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName (FullName); }
        }

        /// <summary>The library of that file; null when none was created there.</summary>
        public static CellLibrary Open (string fileName)
        {
            CellLibrary library;
            if (string.IsNullOrEmpty (fileName))
                return null;
            lock (s_libraries)
                return s_libraries.TryGetValue (Path.GetFullPath (fileName), out library) ? library : null;
        }

        /// <summary>Adds an empty cell (a model of that name) to put the cell's elements in.</summary>
        public Bentley.Internal.MicroStation.ModelReference AddCell (string cellName)
        {
            Bentley.Internal.MicroStation.ModelReference cell = new Bentley.Internal.MicroStation.ModelReference (cellName);
            m_cells.Add (cell);
            return cell;
        }

        public string[] CellNames
        {
            get { return m_cells.Select (c => c.Name).ToArray (); }
        }

        public Bentley.Internal.MicroStation.ModelReference GetCell (string cellName)
        {
            return m_cells.FirstOrDefault (c => string.Equals (c.Name, cellName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The cell of that name in the first library MS_CELLLIST names (';' between files) that holds it, as the host
        /// searches for a cell the attached library lacks; null for none. A library file not yet open is read as text:
        /// a line "NAME x,y x,y ..." is a cell of one line string through those points, in master units ('#' starts a
        /// comment).
        /// </summary>
        public static Bentley.Internal.MicroStation.ModelReference FindInCellList (string cellName)
        {
            string list = Bentley.Internal.MicroStation.HostSession.GetConfigurationVariable ("MS_CELLLIST") ?? "";
            foreach (string file in list.Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                CellLibrary library = Open (file.Trim ()) ?? Read (file.Trim ());
                Bentley.Internal.MicroStation.ModelReference cell = null == library ? null : library.GetCell (cellName);
                if (null != cell)
                    return cell;
            }
            return null;
        }

        private static CellLibrary Read (string fileName)
        {
            if (!File.Exists (fileName))
                return null;
            CellLibrary library = new CellLibrary (fileName);
            foreach (string line in File.ReadAllLines (fileName).Select (l => l.Trim ()).Where (l => l.Length > 0 && !l.StartsWith ("#")))
            {
                string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
                Bentley.Internal.MicroStation.ModelReference cell = library.AddCell (words[0]);
                Bentley.Internal.MicroStation.Elements.Line shape = new Bentley.Internal.MicroStation.Elements.Line (cell);
                foreach (string[] xy in words.Skip (1).Select (w => w.Split (',')))
                    shape.Points.Add (new Point3d { X = double.Parse (xy[0], System.Globalization.CultureInfo.InvariantCulture), Y = double.Parse (xy[1], System.Globalization.CultureInfo.InvariantCulture) }.ToUors (cell));
            }
            return library;
        }
    }
}
