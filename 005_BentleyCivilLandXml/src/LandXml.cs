using System;
using LandXmlUnmanaged = Bentley.Civil.LandXml.Unmanaged;

namespace Bentley.Civil.LandXml
{
	using DTM = Bentley.Civil.DTM.DTM;

	/// <summary>
	/// Defines the LandXml interface. The native LandXml functionality that may be called
	/// by application developers. Use the LandXml.GetInstance function to obtain an
	/// interface to these methods.
	/// </summary>
	public class LandXml
	{
		/// <summary>
		/// Unit is millimeter
		/// </summary>
		public const string UnitMetricMillimeter = "millimeter";

		/// <summary>
		/// Unit is centimeter
		/// </summary>
		public const string UnitMetricCentimeter = "centimeter";

		/// <summary>
		/// Unit is meter
		/// </summary>
		public const string UnitMetricMeter = "meter";

		/// <summary>
		/// Unit is kilometer
		/// </summary>
		public const string UnitMetricKilometer = "kilometer";
		
		/// <summary>
		/// Unit is foot
		/// </summary>
		public const string UnitImperialFoot = "foot";
		
		/// <summary>
		/// Unit is US Survey foot
		/// </summary>
		public const string UnitImperialUSSurveyFoot = "USSurveyFoot";
		
		/// <summary>
		/// Unit is inch
		/// </summary>
		public const string UnitImperialInch = "inch";
		
		/// <summary>
		/// Unit is mile
		/// </summary>
		public const string UnitImperialMile = "mile";

		/// <summary>
		/// A single shared instance, created on the first call to GetInstance. The public
		/// constructor still allows separate instances.
		/// </summary>
		private static LandXml m_Instance = null;
		/// Creates a LandXml instance

		public LandXml()
		{
		}
		/// <summary>
		/// Gets the instance of the LandXml object.
		/// </summary>
		public static LandXml GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new LandXml();
			}
			return m_Instance;
		}
		/// <summary>
		/// Exports a DTM into a Civil LandXml file format.
		/// </summary>
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="projectDescr">The description of this project</param>
		/// <param name="version">Civil LandXml version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		/// <param name="unit">String defining unit</param>
		public void ExportDTM( DTM exportedDtm, 
			string fileName, 
			string projectName,	
			string projectDescr, 
			string version,
			bool isMetric,
			string unit )
		{
			// A null dtmName is passed through to the native export, which receives no explicit
			// surface name.
			LandXmlUnmanaged.Application.ExportDtmToFile(exportedDtm, null, fileName, projectName, projectDescr, version, isMetric, unit);
		}
		/// <summary>
		/// Exports a DTM into a Civil LandXml file format.
		/// </summary>
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="dtmName">The dtm name to use for the XML.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="projectDescr">The description of this project</param>
		/// <param name="version">Civil LandXml version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		/// <param name="unit">String defining unit</param>
		public void ExportDTM( DTM exportedDtm, 
			string dtmName, 
			string fileName, 
			string projectName,	
			string projectDescr, 
			string version,
			bool isMetric,
			string unit )
		{
			LandXmlUnmanaged.Application.ExportDtmToFile(exportedDtm, dtmName, fileName, projectName, projectDescr, version, isMetric, unit);
		}

		/// <summary>
		/// Exports a DTM into a Civil LandXml file format.
		/// </summary>
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="projectDescr">The description of this project</param>
		/// <param name="version">Civil LandXml version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		public void ExportDTM( DTM exportedDtm, 
			string fileName, 
			string projectName,	
			string projectDescr, 
			string version,
			bool isMetric )
		{
			// Without an explicit unit, metric exports use meters and imperial exports use feet.
			LandXmlUnmanaged.Application.ExportDtmToFile(exportedDtm, null, fileName, projectName, projectDescr, version, isMetric, isMetric ? UnitMetricMeter : UnitImperialFoot);
		}
		/// <summary>
		/// Exports a DTM into a Civil LandXml file format.
		/// </summary>
		/// <param name="exportedDtm">A previously constructed (from the civil engine) Dtm.</param>
		/// <param name="fileName">The Civil LandXML file name.</param>
		/// <param name="dtmName">The dtm name to use for the XML.</param>
		/// <param name="projectName">The name of this project</param>
		/// <param name="projectDescr">The description of this project</param>
		/// <param name="version">Civil LandXml version</param>
		/// <param name="isMetric">Boolean, if it is Metric (true) or Imperial (false)</param>
		public void ExportDTM( DTM exportedDtm, 
			string dtmName, 
			string fileName, 
			string projectName,	
			string projectDescr, 
			string version,
			bool isMetric )
		{
			// The same default applies here as in the overload without a name: meters when metric,
			// feet otherwise.
			LandXmlUnmanaged.Application.ExportDtmToFile(exportedDtm, dtmName, fileName, projectName, projectDescr, version, isMetric, isMetric ? UnitMetricMeter : UnitImperialFoot);
		}

		/// <summary>
		/// Imports all surfaces and returns handles to the newly instantiated Dtm objects.
		/// </summary>
		/// <param name="xmlFileName">Target LandXML file name.</param>
		/// <returns>An array of newly constructed Dtm objects created from the data by the civil engine.</returns>
		public DTM[] ImportSurfaces ( string xmlFileName )
		{
			// Every surface in the file is imported. No unit information is returned by this
			// overload.
			return LandXmlUnmanaged.Application.BrowseSurfaces(xmlFileName);
		}

		/// <summary>
		/// Imports named surfaces and returns handles to the newly instantiated Dtm objects.
		/// </summary>
		/// <param name="xmlFileName">Target LandXML file name.</param>
		/// <param name="surfaceNames">An array of the surface names to import.</param>
		/// <returns>An array of newly constructed Dtm objects created from the data by the civil engine.</returns>
		public DTM[] ImportNamedSurfaces ( string xmlFileName, string[] surfaceNames )
		{
			bool isMetric;
			string unit;
			// The unit outputs are filled by the native call but discarded here. Use the overload
			// with out parameters to get them.
			return LandXmlUnmanaged.Application.BrowseSurfaces(xmlFileName, surfaceNames, out isMetric, out unit);
		}

		/// <summary>
		/// Imports named surfaces and returns handles to the newly instantiated Dtm objects.
		/// </summary>
		/// <param name="xmlFileName">Target LandXML file name.</param>
		/// <param name="surfaceNames">An array of the surface names to import.</param>
		/// <param name="isMetric">Returns the metric status.</param>
		/// <param name="unit">Returns the unit.</param>
		/// <returns>An array of newly constructed Dtm objects created from the data by the civil engine.</returns>
		public DTM[] ImportNamedSurfaces ( string xmlFileName, string[] surfaceNames, out bool isMetric, out string unit)
		{
			// A null surfaceNames imports no surfaces but still succeeds, returning an empty
			// array.
			return LandXmlUnmanaged.Application.BrowseSurfaces(xmlFileName, surfaceNames, out isMetric, out unit);
		}

		/// <summary>
		/// Lists the surfaces belongings to the LandXML file.
		/// </summary>
		/// <param name="xmlFileName">Target LandXML file name.</param>
		/// <returns>An array containing the names of all the surfaces.</returns>
		public string[] ListSurfaces(string xmlFileName)
		{
			// This runs a full browse of the file that builds no DTMs and collects only the
			// surface names.
			return LandXmlUnmanaged.Application.ListSurfaces(xmlFileName);
		}

		/// Export to .Dat
		/// <param name="fileName">The LandXMl to import</param>
		/// <param name="pathName">The path name of where to put the imported dat</param>
		/// <returns>The name of the imported dat</returns>
		public string [] ExportSurfacesToDat (string fileName, string pathName)
		{
			return LandXmlUnmanaged.Application.ExportSurfacesToDat(fileName, pathName);
		}

		/// Export to TIN format
		/// <param name="fileName">The LandXMl to import</param>
		/// <param name="pathName">The path name of where to put the imported TIN</param>
		/// <returns>The name of the imported TIN</returns>
		public string [] ExportSurfacesToTin (string fileName, string pathName)
		{
			return LandXmlUnmanaged.Application.ExportSurfacesToTin(fileName, pathName);
		}
	}
}
