using Bentley.Print;

namespace Bentley.MicroStation.Print
{
	public sealed partial class CadPrintDefinitionFactory
	{
		public bool CanCreateFromSourceFspec(IPrintSet printSet, FileSpec sourceFspec) {
			return IsValidSourceFile(printSet, sourceFspec);
		}
	}
}
