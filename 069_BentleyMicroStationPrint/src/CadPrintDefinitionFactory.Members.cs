using System;
using System.Collections.Generic;
using System.IO;

using Bentley.Print;

namespace Bentley.MicroStation.Print {
	public sealed partial class CadPrintDefinitionFactory {
		private static readonly string[] s_cadFileExtensions = { ".dgn", ".dgnlib", ".dwg", ".dxf", ".cel", ".rdl" };

		/// <summary>
		/// A source file is valid for CAD printing when it is a design file type CAD can load.
		/// </summary>
		public static bool IsValidSourceFile(IPrintSet printSet, FileSpec sourceFspec) {
			if (null == sourceFspec || string.IsNullOrEmpty(sourceFspec.Ufs)) {
				return false;
			}
			string extension = Path.GetExtension(FUTools.RemoveEmbeddedSuffix(sourceFspec.Ufs));
			foreach (string cadFileExtension in s_cadFileExtensions) {
				if (string.Equals(extension, cadFileExtension, StringComparison.OrdinalIgnoreCase)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates the definition of one model of the initialized seed (its master model when no name
		/// is given), named after the source file and the model, with the print style applied.
		/// </summary>
		private static List<CadPrintDefinition> CreateInitializedPrintDefinitionsUsingModel(
			IInternalPrintDefinition uninitializedSeedPrintDefinition, CadPrintDefinition initializedSeedPrintDefinition,
			FileSpec sourceFspec, string modelName, IPrintStyle settings) {
			CadPrintDefinition printDefinition = (CadPrintDefinition)initializedSeedPrintDefinition.Copy(true);
			if (null == printDefinition) {
				return null;
			}
			if (!string.IsNullOrEmpty(modelName)) {
				printDefinition.MasterModelName = modelName;
				printDefinition.Name = FUTools.GetUfsName(sourceFspec.Ufs) + " " + modelName;
				// The print area is this model's.
				printDefinition.Maximize();
			}
			if (null != settings && settings.SectionExists(PrintStyleSectionType.CadPrintSettings)) {
				printDefinition.ApplyPrintStyle(settings);
			}
			List<CadPrintDefinition> printDefinitions = new List<CadPrintDefinition>(1);
			printDefinitions.Add(printDefinition);
			return printDefinitions;
		}
	}
}
