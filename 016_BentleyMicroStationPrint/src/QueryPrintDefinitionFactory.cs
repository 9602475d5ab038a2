namespace Bentley.MicroStation.Print
    {
    using Bentley.Print;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Lightweight;

    /// <summary>
    ///    Implementation of the IPrintDefinitionFactory interface for
    ///  Query PrintDefinitions.
    /// </summary>
    public class QueryPrintDefinitionFactory : IInternalPrintDefinitionFactory
        {
        /// <see cref="IPrintDefinitionFactory.PrintDefinitionType" />
        public PrintDefinitionType PrintDefinitionType
            {
            get { return PrintDefinitionType.Query; }
            }
        /// <summary>
        /// Determines whether the specified source file is compatible with this PrintDefinition type.
        /// </summary>
        /// <param name="printSet">The PrintSet containing the PrintDefinition.</param>
        /// <param name="sourceFspec">The source file spec.</param>
        /// <returns>
        /// true if the specified source file can be represented by a PrintDocument; otherwise, false.
        /// </returns>
        public static bool IsValidSourceFile (IPrintSet printSet, FileSpec sourceFspec)
            {
            // Query definitions accept exactly the source files a CAD definition accepts, so any
            // change to the CAD rule changes this one too.
            return CadPrintDefinitionFactory.IsValidSourceFile(printSet, sourceFspec);
            }

        /// <see cref="IPrintDefinitionFactory.CanCreateFromSourceFspec(IPrintSet,FileSpec)" />
        public bool CanCreateFromSourceFspec (IPrintSet printSet, FileSpec sourceFspec)
            {
            // Query definitions are offered only when variable definition mode is enabled in the
            // foundation preferences; otherwise this factory never claims a source file, even one
            // that passes the CAD file check.
            if (PrintManager.Singleton.GetFoundationPreferences().EnableVariableDefinitionMode == false)
                return false;

            return IsValidSourceFile(printSet, sourceFspec);
            }

        /// <see cref="IInternalPrintDefinitionFactory.CreateUninitializedPrintDefinition(IPrintSet)" />
        public IInternalPrintDefinition CreateUninitializedPrintDefinition (IPrintSet printSet)
            {
            QueryPrintDefinition     printDefinition = new QueryPrintDefinition(printSet);

            return printDefinition;
            }
        /// <see cref="IInternalPrintDefinitionFactory.CreateInitializedPrintDefinitions(IInternalPrintDefinition,FileSpec,IPrintStyle)" />
        public IInternalPrintDefinition[] CreateInitializedPrintDefinitions (IInternalPrintDefinition uninitializedSeedPrintDefinition, FileSpec sourceFspec, IPrintStyle settings)
            {
            IInternalPrintDefinition[]  printDefinitions = null;

            // The seed is copied, not initialized in place, so it stays uninitialized and can be
            // reused. The cast assumes the seed came from CreateUninitializedPrintDefinition.
            QueryPrintDefinition printDefinition = (QueryPrintDefinition)uninitializedSeedPrintDefinition.Copy(true);
            if (printDefinition.InitializePrintDefinition(sourceFspec, settings))
                {
                printDefinitions = new IInternalPrintDefinition[1];
                printDefinitions[0] = printDefinition;
                }

            // Returns null, not an empty array, when initialization fails, so callers must check
            // for null.
            return printDefinitions;
            }
        /// <see cref="IPrintDefinitionFactory.CreateLwClass" />
        public LightweightClass CreateLwClass (bool isPublicSchema, IECSchema schema, LightweightClass basePrintDefinitionClass)
            {
            return QueryPrintDefinitionLwClass.CreateLwClass(isPublicSchema, schema, basePrintDefinitionClass);
            }
        }
    }
