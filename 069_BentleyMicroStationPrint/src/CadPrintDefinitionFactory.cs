/*
 * Turns one source file and a print style into initialized CAD print definitions. A copy of the
 * seed definition is initialized on the source, a model name criterion is chosen, and one or more
 * definitions are created per resolved model name, or one with no model name. Embedded files found
 * in the source are handled the same way with their own seed copies. Under the default preference
 * for sheets, if any main or embedded file has sheet models, the definitions and embedded seeds
 * without them are dropped. Every temporary seed copy is closed before returning.
 */
using System.Collections.Generic;

using Bentley.ECObjects.Lightweight;

using Bentley.ECObjects.Schema;
using Bentley.Print;
using Bentley.Ustn.Plot;

namespace Bentley.MicroStation.Print {
	public sealed partial class CadPrintDefinitionFactory : IInternalPrintDefinitionFactory {
		/// <summary>
		/// With no CAD section and no forcing, this returns true with resolvedModelNames null,
		/// which the caller treats as a single definition without a model name.
		/// </summary>
		private static bool InitializeSeedPrintDefinitionAndGetResolvedModelNames(IInternalPrintDefinition uninitializedSeedPrintDefinition,
			CadPrintDefinition seedPrintDefinition, FileSpec sourceFspec, IPrintStyle settings,
			bool forceSheetModels, out IList<string> resolvedModelNames) {
			resolvedModelNames = null;
			ICollection<string> modelNamesCriteria;
			ICadPrintStyleSection cadSection = null;
			if (null != settings && settings.SectionExists(PrintStyleSectionType.CadPrintSettings)) {
				cadSection = settings.GetSection(PrintStyleSectionType.CadPrintSettings)
					as ICadPrintStyleSection;
				if (null != cadSection) {
					// Cleared on the style's CAD section before the seed is initialized.
					cadSection.IsUpdateNameDefined = false;
				}
			}
			// Set before InitializePrintDefinition.
			seedPrintDefinition.DgnStateStoreInactiveData = true;
			if (!seedPrintDefinition.InitializePrintDefinition(sourceFspec, null)) {
				return false;
			}
			if (null == cadSection && !forceSheetModels) {
				return true;
			}
			// Precedence: forceSheetModels, then the creation mode keyword, then explicit
			// ModelNames, then PREFER_SHEET_MODELS for an embedded source; otherwise the names
			// stay null.
			modelNamesCriteria = null;
			if (forceSheetModels) {
				modelNamesCriteria = new List<string>(1);
				modelNamesCriteria.Add("ALL_SHEET_MODELS");
			}
			else {
				if (null != cadSection) {
					if (cadSection.IsPrintDefsCreationFromModelModeDefined) {
						List<string> names = new List<string>(1);
						// A mode outside these four cases leaves the criterion null, so ModelNames
						// is tried next.
						switch (cadSection.PrintDefsCreationFromModelMode) {
							case PrintDefsCreationFromModelMode.PreferSheetModels:
								names.Add("PREFER_SHEET_MODELS");
								modelNamesCriteria = names;
								break;
							case PrintDefsCreationFromModelMode.AllModels:
								names.Add("ALL_MODELS");
								modelNamesCriteria = names;
								break;
							case PrintDefsCreationFromModelMode.AllSheetModels:
								names.Add("ALL_SHEET_MODELS");
								modelNamesCriteria = names;
								break;
							case PrintDefsCreationFromModelMode.AllDesignModels:
								names.Add("ALL_DESIGN_MODELS");
								modelNamesCriteria = names;
								break;
						}
					}
					if (null == modelNamesCriteria) {
						if (cadSection.IsModelNamesDefined) {
							modelNamesCriteria = cadSection.ModelNames;
						}
					}
				}
				if (null == modelNamesCriteria) {
					if (FUTools.IsEmbedded(sourceFspec.Ufs)) {
						modelNamesCriteria = new List<string>(1);
						modelNamesCriteria.Add("PREFER_SHEET_MODELS");
					}
				}
			}
			if (null != modelNamesCriteria) {
				resolvedModelNames = seedPrintDefinition.GetResolvedModelNames(modelNamesCriteria);
			}
			return true;
		}
		
		private static List<CadPrintDefinition> CreateInitializedPrintDefinitionsFromResolvedModelNames(
			IInternalPrintDefinition uninitializedSeedPrintDefinition, CadPrintDefinition initializedSeedPrintDefinition,
			FileSpec sourceFspec, IList<string> resolvedModelNames, IPrintStyle settings) {
			List<CadPrintDefinition> initializedPrintDefinitions = new List<CadPrintDefinition>();
			// Null names produce the definitions of a single call with a null model name;
			// otherwise the results of each name are concatenated, and null lists are skipped.
			if (null == resolvedModelNames) {
				initializedPrintDefinitions = CreateInitializedPrintDefinitionsUsingModel(
					uninitializedSeedPrintDefinition, initializedSeedPrintDefinition, sourceFspec, null, settings);
			}
			else {
				foreach (string resolvedModelName in resolvedModelNames) {
					List<CadPrintDefinition> definitions = CreateInitializedPrintDefinitionsUsingModel(
						uninitializedSeedPrintDefinition, initializedSeedPrintDefinition, sourceFspec, resolvedModelName, settings);
					if (null != definitions) {
						initializedPrintDefinitions.AddRange(definitions);
					}
				}
			}
			return initializedPrintDefinitions;
		}
		
		#region IPrintDefinitionFactory Members

		public PrintDefinitionType PrintDefinitionType {
			get { return PrintDefinitionType.CadD; }
		}

		public IInternalPrintDefinition CreateUninitializedPrintDefinition(IPrintSet printSet) {
			return new CadPrintDefinition(printSet);
		}

		public IInternalPrintDefinition[] CreateInitializedPrintDefinitions(IInternalPrintDefinition uninitializedSeedPrintDefinition, FileSpec sourceFspec,
			IPrintStyle settings) {

			IInternalPrintDefinition[] initializedPrintDefinitions = null;
			IList<string> resolvedModelNames = null;
			// Copy(false) gives a separate seed, so initializing it leaves the caller's
			// uninitialized seed unchanged; it is closed at the end on every path past this check.
			CadPrintDefinition initializedSeedPrintDefinition = 
				(CadPrintDefinition) uninitializedSeedPrintDefinition.Copy(false);
			if (null == initializedSeedPrintDefinition) {
				return null;
			}
			if (InitializeSeedPrintDefinitionAndGetResolvedModelNames(uninitializedSeedPrintDefinition,
				initializedSeedPrintDefinition, sourceFspec, settings, false, out resolvedModelNames)) {

				List<CadPrintDefinition> finalPrintDefinitions = CreateInitializedPrintDefinitionsFromResolvedModelNames(
					uninitializedSeedPrintDefinition, initializedSeedPrintDefinition, sourceFspec, resolvedModelNames, settings);
				FileSpec[] embeddedFspecs = initializedSeedPrintDefinition.GetEmbeddedFspecs();
				if (null != embeddedFspecs) {
					// Sheet filtering applies unless a creation mode is defined and is not
					// PreferSheetModels.
					bool asDesignModel = true;
					if (null != settings && settings.SectionExists(PrintStyleSectionType.CadPrintSettings)) {
						ICadPrintStyleSection cadSection = (ICadPrintStyleSection)settings.GetSection(
							PrintStyleSectionType.CadPrintSettings);
						if (cadSection.IsPrintDefsCreationFromModelModeDefined &&
							cadSection.PrintDefsCreationFromModelMode != PrintDefsCreationFromModelMode.PreferSheetModels) {
							asDesignModel = false;
						}
					}

					int nbrEmbedded = embeddedFspecs.Length;
					CadPrintDefinition[] embeddedInitializedPrintDefinitions = new CadPrintDefinition[nbrEmbedded];
					IList<string>[] embeddedResolvedModelNames = new IList<string>[nbrEmbedded];
					for (int i = 0; i < nbrEmbedded; ++i) {
						embeddedInitializedPrintDefinitions[i] =
							(CadPrintDefinition)uninitializedSeedPrintDefinition.Copy(false);
						if (null != embeddedInitializedPrintDefinitions[i]) {
							if (!InitializeSeedPrintDefinitionAndGetResolvedModelNames(uninitializedSeedPrintDefinition,
								embeddedInitializedPrintDefinitions[i], embeddedFspecs[i],
								settings, false, out embeddedResolvedModelNames[i])) {

								// An embedded file whose seed fails to initialize is closed and
								// nulled, so later loops skip it.
								embeddedInitializedPrintDefinitions[i].Close();
								embeddedInitializedPrintDefinitions[i] = null;
							}
						}
					}
					if (asDesignModel) {
						bool hasSheetModelsInDesign = false;
						for (int index = 0; index < finalPrintDefinitions.Count; ++index) {
							if (finalPrintDefinitions[index].AreSheetModelsPresentInDgnState()) {
								hasSheetModelsInDesign = true;
								break;
							}
						}
						// Embedded files count too. For example, a main design with no sheets and
						// an embedded file with sheets drops every main-design definition and
						// keeps only the embedded file's.
						if (!hasSheetModelsInDesign) {
							for (int index = 0; index < nbrEmbedded; ++index) {
								if (null != embeddedInitializedPrintDefinitions[index] &&
									embeddedInitializedPrintDefinitions[index].AreSheetModelsPresentInDgnState()) {
									hasSheetModelsInDesign = true;
									break;
								}
							}
						}
						if (hasSheetModelsInDesign) {
							// Runs from the end so that RemoveAt does not shift entries not yet
							// visited.
							for (int index = finalPrintDefinitions.Count - 1; index >= 0; --index) {
								if (!finalPrintDefinitions[index].AreSheetModelsPresentInDgnState()) {
									finalPrintDefinitions[index].Close();
									finalPrintDefinitions.RemoveAt(index);
								}
							}
							for(int index = embeddedInitializedPrintDefinitions.Length - 1; index >= 0; --index) {
								if (null != embeddedInitializedPrintDefinitions[index] &&
									!embeddedInitializedPrintDefinitions[index].AreSheetModelsPresentInDgnState()) {
									embeddedInitializedPrintDefinitions[index].Close();
									embeddedInitializedPrintDefinitions[index] = null;
								}
							}
						}
					}
					for (int index = 0; index < nbrEmbedded; ++index) {
						if (null != embeddedInitializedPrintDefinitions[index]) {
							List<CadPrintDefinition> temp = CreateInitializedPrintDefinitionsFromResolvedModelNames(
								uninitializedSeedPrintDefinition, embeddedInitializedPrintDefinitions[index],
								embeddedFspecs[index], embeddedResolvedModelNames[index], settings);
							if (null != temp) {
								finalPrintDefinitions.AddRange(temp);
							}
							// The embedded seed is closed once its definitions have been created
							// from it.
							embeddedInitializedPrintDefinitions[index].Close();
						}
					}
				}
				// Stays null when the main seed fails to initialize, so the caller gets null
				// rather than an empty array.
				initializedPrintDefinitions = finalPrintDefinitions.ToArray();
			}
			initializedSeedPrintDefinition.Close();
			return initializedPrintDefinitions;
		}

		public ECObjects.Lightweight.LightweightClass CreateLwClass(bool isPublicSchema, IECSchema schema,
			LightweightClass basePrintDefinitionClass) {
			return CadPrintDefinitionLwClass.CreateLwClass(isPublicSchema, schema, basePrintDefinitionClass);
		}

		#endregion IPrintDefinitionFactory Members
	}
}
