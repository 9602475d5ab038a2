using Bentley.Print;

namespace Bentley.MicroStation.Print
{
	public sealed partial class CadPrintDefinitionFactory
	{
		public bool CanCreateFromSourceFspec(IPrintSet printSet, FileSpec sourceFspec) {
			// In variable definition mode the query factory takes the source files.
			return !new PrintFoundationPreferences().EnableVariableDefinitionMode && IsValidSourceFile(printSet, sourceFspec);
		}
	}
}
