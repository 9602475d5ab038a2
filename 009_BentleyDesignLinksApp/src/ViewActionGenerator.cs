using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;


//	=====================================================================================

namespace Bentley.DesignLinksApp
	{
	} // namespace DesignLinksApp
