using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace Bentley.Civil.LandXml
{
	using DTM = Bentley.Civil.DTM.DTM;

	internal delegate int SurfaceBrowsing(DTM dtmInput, string fileName);
}

namespace Bentley.Civil.LandXml.Unmanaged
{
	using DTM = Bentley.Civil.DTM.DTM;

	/// The delegate to gather DTMs while browsing surface definition.
	internal delegate int USurfaceBrowsing(nint pDtmInput, string fileName);
	/// The delegate to select the surfaces to import while browsing surface definition.
	/// <param name="surfaceName">The surface name</param>
	internal delegate bool USurfaceBrowsingImport(string surfaceName);

	/// <summary>
	/// Thin wrapper over the native LandXML library. Browsing calls report each surface back
	/// through static callbacks, so the static tables below hold per-call state that every browse
	/// resets first.
	/// </summary>
	internal class Application
	{
		/// To Check if an error has occured or not.
		internal static uint Failed(int hResult)
		{
			return hResult < 0 ? 1u : 0u;
		}
		
		/// Export the DTM to the specificfied file, with extended units.
		internal static int do_exportDtmToFileWithUnits (
			nint self,
			string dtmName, 
			string fileName, 
			string projectName, 
			string projectDescr, 
			string version,
			bool isMetric,
			string unit,
			out int errorId )
		{
			return LandXmlFile.Export (self, dtmName, fileName, projectName, projectDescr, version, isMetric, unit, out errorId);
		}

		/// Browse the specified LandXml file for surface definitions.
		/// <param name="fileName">The specified LandXml file.</param>
		/// <param name="hdlP">The delegate called for each imported DTM</param>
		/// <returns>The status of the browsing (success or failure)</returns>
		internal static int do_browseSurfaces   (
			 string fileName, 
			 USurfaceBrowsing hdlP,
			out int errorId )
		{
			bool isMeter;
			return LandXmlFile.Browse (fileName, hdlP, null, out errorId, out isMeter, null, 0);
		}

		/// Browse the specified LandXml file for surface definitions.
		/// <param name="fileName">The specified LandXml file.</param>
		/// <param name="hdlP">The delegate called for each imported DTM</param>
		/// <param name="hdlImportP">The delegate to call to know if a surface is required</param>
		/// <param name="units">Receives the unit.</param>
		/// <param name="unitsLen">The capacity of the units buffer.</param>
		/// <returns>The status of the browsing (success or failure)</returns>
		internal static int do_browseSurfacesImportWithUnits   (
			string fileName, 
			USurfaceBrowsing hdlP,
			USurfaceBrowsingImport hdlImportP,
			out int errorId,
			out bool isMeter,
			StringBuilder units, int unitsLen)
		{
			return LandXmlFile.Browse (fileName, hdlP, hdlImportP, out errorId, out isMeter, units, unitsLen);
		}

		/// Internal function for export
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="version">Civil LandXmlDLL version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		/// <param name="unit">String defining unit</param>
		/// <param name="projectDescr">The description of this project</param>
		internal static void ExportDtmToFile ( 
			DTM exportedDtm, string fileName, 
			string projectName, string projectDescr, string version,
			bool isMetric, string unit )
		{
			ExportDtmToFile(exportedDtm, null, fileName, projectName, projectDescr, version, isMetric, unit);
		}

		/// Internal function for export
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="dtmName">The dtm name to use for the XML.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="version">Civil LandXmlDLL version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		/// <param name="unit">String defining unit</param>
		/// <param name="projectDescr">The description of this project</param>
		internal static void ExportDtmToFile ( 
			DTM exportedDtm, string dtmName, string fileName, 
			string projectName, string projectDescr, string version,
			bool isMetric, string unit )
		{
			// The native call sets the error code, and it is only read after the result has
			// reported a failure.
			int error;
			nint dtmH = exportedDtm.ExternalHandle;
			int result = do_exportDtmToFileWithUnits(dtmH, dtmName, fileName, projectName, projectDescr, version, isMetric, unit, out error);

			try
			{
				// CheckHRESULT throws a generic exception, and the catch below replaces it with a
				// more specific one chosen from the native error code.
				CheckHRESULT(result);
			}
			catch ( Exception )
			{
				// The code treats this negative code as out of memory and code 3 as a file it
				// could not create. Any other code becomes a generic native error.
				switch (error)
				{
					case -2147024882:
						throw new OutOfMemoryException();
					case 3:
						throw new InvalidOperationException("Unable to create the file:" + fileName);
					default:
						throw new InvalidOperationException("Error in native dll");
				}
			}
		}

		/// Internal function to browse all surfaces
		/// <param name="fileName">The name of the LandXML file</param>
		/// <returns>The imported DTMs</returns>
		internal static DTM[] BrowseSurfaces ( string fileName )
		{
			// The tables are recreated before browsing because surfaceHandler appends to them
			// while the native call runs.
			m_DtmInputTable = new ArrayList(0);
			m_requiredSurfaces = new ArrayList();

			// The local delegate keeps the callback reachable for the whole synchronous native
			// call that invokes it.
			USurfaceBrowsing    b = new USurfaceBrowsing ( surfaceHandler );
			int errorId;
			int result = do_browseSurfaces ( fileName, b, out errorId );

			try
			{
				CheckHRESULT(result);
			}
			catch ( Exception )
			{
				switch (errorId)
				{
					case -2147024882:
						throw new OutOfMemoryException();
					case 1:
						throw new InvalidOperationException("MS XML 4.0 is not installed");
					case 2:
						throw new InvalidOperationException("Unable to load the file:" + fileName);
					case 4:
						throw new InvalidOperationException("Add feature failed");
					default:
						throw new InvalidOperationException("Error in native dll");
				}
			}

			// The results are copied out, then the static table is cleared so it does not keep the
			// DTMs referenced after return.
			DTM[] rc = new DTM [m_DtmInputTable.Count];
			m_DtmInputTable.CopyTo(rc);
			m_DtmInputTable.Clear();

			return rc;
		}

		/// Internal function to browse the named surfaces
		/// <param name="fileName">The name of the LandXML file</param>
		/// <param name="surfaceNames">An array containing all the surface names to load</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		/// <param name="unit">String defining unit</param>
		/// <returns>The imported DTMs</returns>
		internal static DTM[] BrowseSurfaces ( string fileName, string[] surfaceNames, out bool isMetric, out string unit)
		{
			// All three tables are reset because surfaceHandler and surfaceImportHandler fill them
			// while the native call runs.
			m_DtmInputTable = new ArrayList(0);
			m_requiredSurfaces = new ArrayList();
			m_surfaceList = new ArrayList();

			// A null array leaves the required list empty. surfaceImportHandler then rejects every
			// surface, so no DTM is built, but every name is still recorded.
			if (null != surfaceNames)
				foreach(string name in surfaceNames)
					m_requiredSurfaces.Add(name);

			USurfaceBrowsing    b     = new USurfaceBrowsing ( surfaceHandler );
			USurfaceBrowsingImport hdlImportP = new USurfaceBrowsingImport(surfaceImportHandler);
			int errorId;
			// The capacity 100 must match the unitsLen argument passed below, so the native side
			// never writes past the buffer.
			StringBuilder sb = new StringBuilder("", 100);
			int result = do_browseSurfacesImportWithUnits ( fileName, b, hdlImportP, out errorId, out isMetric, sb, 100 );

			try
			{
				CheckHRESULT(result);
			}
			catch ( Exception )
			{
				switch (errorId)
				{
					case -2147024882:
						throw new OutOfMemoryException();
					case 1:
						throw new InvalidOperationException("MS XML 4.0 is not installed");
					case 2:
						throw new InvalidOperationException("Unable to load the file:" + fileName);
					case 4:
						throw new InvalidOperationException("Add feature failed");
					default:
						throw new InvalidOperationException("Error in native dll");
				}
			}

			// The unit is read only after the status check, so it is never returned from a failed
			// browse.
			unit = sb.ToString();
			DTM[] rc = new DTM [m_DtmInputTable.Count];
			m_DtmInputTable.CopyTo(rc);
			m_DtmInputTable.Clear();

			return rc;
		}

		/// Internal function to browse all surfaces, and return the list of surface names
		/// <param name="fileName">The name of the LandXML file</param>
		/// <returns>the list of surface names</returns>
		internal static string[] ListSurfaces ( string fileName )
		{
			bool unused;
			string unused2;
			// Passing null names imports nothing, while surfaceImportHandler still fills
			// m_surfaceList with every surface name in the file.
			BrowseSurfaces(fileName, null, out unused, out unused2);

			// This reads the static list filled during the call above, so it reflects only the
			// most recent browse.
			return (string[])m_surfaceList.ToArray(typeof(string));
		}

		/// The surface handler.
		/// <param name = "pDtm"> The pointer of the imported DTM</param>
		/// <param name = "surfaceName"> The surface name</param>
		/// <returns>0</returns>
		private static int surfaceHandler(nint pDtm, string surfaceName)
		{
			// Each surface the native side imports is wrapped as a DTM and queued for the caller.
			// Returning 0 lets browsing continue.
			DTM dtmInput = BuildFromPointer(pDtm);
			m_DtmInputTable.Add(dtmInput);
			m_lastSurface = dtmInput;
			return 0;
		}

		/// The surface handler to list of required surfaces.
		/// <param name = "surfaceName"> The name of the imported surface</param>
		/// <returns>
		/// true if the surface should be imported
		/// </returns>
		private static bool surfaceImportHandler(string surfaceName)
		{
			// The name is recorded before filtering, so ListSurfaces sees every surface, wanted or
			// not.
			m_surfaceList.Add(surfaceName);
			if (null != m_requiredSurfaces)
			{
				// Matching is exact and case-sensitive. A duplicated requested name just matches
				// again with no other effect.
				foreach(string name in m_requiredSurfaces)
					if (surfaceName == name)
						return true;
			}

			// Any surface not named in the required list is skipped, and this includes every
			// surface when the list is empty.
			return false;
		}

		/// Builds a DTM from a native pointer
		/// <param name = "pDtm"> The pointer of the DTM</param>
		/// <returns>The DTM</returns>
		private static DTM BuildFromPointer(nint pDtm)
		{
			return DTM.FromHandle(pDtm);
		}

		/// Internal function to browse all surfaces and export them to .dat files
		/// <param name="fileName">The name of the LandXML file</param>
		/// <param name="pathName">The path where to store the files to be exported</param>
		/// <returns>The names of the .dat files generated</returns>
		internal static string[] ExportSurfacesToDat ( string fileName, string pathName )
		{
			m_FileTable = new ArrayList(0);

			USurfaceBrowsing    b = new USurfaceBrowsing ( surfaceHandlerDat );
			// The output path is stored in a static field before browsing so the callback can
			// reach it during the native call.
			m_PathName = pathName;

			int errorId;
			int result = do_browseSurfaces ( fileName, b, out errorId );

			try
			{
				CheckHRESULT(result);
			}
			catch ( Exception )
			{
				// Unlike the other browse methods, every failure here maps to one generic message
				// and the native error code is not consulted.
				throw new InvalidOperationException("Error in dll");
			}

			string[] rc = new string [m_FileTable.Count];
			m_FileTable.CopyTo(rc);
			m_FileTable.Clear();

			return rc;
		}

		/// Internal function to browse all surfaces and export them to TIN files
		/// <param name="fileName">The name of the LandXML file</param>
		/// <param name="pathName">The path where to store the files to be exported</param>
		/// <returns>The names of the TIN files generated</returns>
		internal static string[] ExportSurfacesToTin ( string fileName, string pathName )
		{
			m_FileTable = new ArrayList(0);

			USurfaceBrowsing    b = new USurfaceBrowsing ( surfaceHandlerTin );
			m_PathName = pathName;

			int errorId;
			int result = do_browseSurfaces ( fileName, b, out errorId );

			try
			{
				CheckHRESULT(result);
			}
			catch ( Exception )
			{
				// The same codes are mapped as in BrowseSurfaces, except that code 4 falls through
				// to the generic error.
				switch (errorId)
				{
					case -2147024882:
						throw new OutOfMemoryException();
					case 1:
						throw new InvalidOperationException("MS XML 4.0 is not installed");
					case 2:
						throw new InvalidOperationException("Unable to load the file:" + fileName);
					default:
						throw new InvalidOperationException("Error in native dll");
				}
			}

			string[] rc = new string [m_FileTable.Count];
			m_FileTable.CopyTo(rc);
			m_FileTable.Clear();

			return rc;
		}

		/// The surface handler.
		/// <param name = "pDtmInput"> The imported dtm</param>
		/// <param name = "surfaceName">The surface name</param>
		/// <returns>0</returns>
		private static int surfaceHandlerTin(nint pDtmInput, string surfaceName)
		{
			return SaveSurface(pDtmInput, surfaceName, ".tin", true);
		}

		/// The surface handler 
		/// <param name = "pDtmInput"> The imported dtm</param>
		/// <param name = "surfaceName">The surface name</param>
		/// <returns>0</returns>
		private static int surfaceHandlerDat(nint pDtmInput, string surfaceName)
		{
			return SaveSurface(pDtmInput, surfaceName, ".dat", false);
		}

		/// <summary>
		/// Saves one surface as m_PathName/surfaceName.ext and lists the file; a surface that cannot be
		/// saved stops the browse with a failure.
		/// </summary>
		private static unsafe int SaveSurface(nint pDtmInput, string surfaceName, string extension, bool tin)
		{
			string file = System.IO.Path.Combine(m_PathName ?? "", surfaceName + extension);
			if (Bentley.DTM.DtmFile.WriteSurface((Bentley.DTM.IBcDTM*)pDtmInput, file, tin) != 0)
				return 1;
			m_FileTable.Add(file);
			return 0;
		}

		/// Checks an HRESULT and throws if it reports a failure
		internal static void CheckHRESULT ( int hResult )
		{
			// The native check returns nonzero for a failure code, and zero means success.
			if (Failed(hResult) != 0/* TRUE*/)
			{
				throw new System.Exception("DLL call failed");
			}
		}

		/// The File Table array
		private static ArrayList m_FileTable = new ArrayList(0);
		/// The DtmInput Table array
		private static ArrayList m_DtmInputTable = new ArrayList(0);
		/// The list of required surfaces names
		private static ArrayList m_requiredSurfaces = new ArrayList();
		/// The list of all surfaces names
		private static ArrayList m_surfaceList = new ArrayList();
		/// The path where to put the exported files
        private static string m_PathName;
		private static DTM m_lastSurface;

		/// <summary>
		/// The wrapper the last surface callback kept, once; the engine keeps the DTM behind it alive with it.
		/// </summary>
		internal static DTM TakeLastSurface()
		{
			DTM last = m_lastSurface;
			m_lastSurface = null;
			return last;
		}
	}
}
