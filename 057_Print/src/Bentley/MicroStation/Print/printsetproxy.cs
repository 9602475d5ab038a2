using System.ServiceModel;
using System.ServiceModel.Security;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.General;
using Bentley.DGNECPlugin;
using Bentley.ECObjects.Instance;
using Bentley.ECUISupport;
using Bentley.Geometry;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.EC.Persistence.Query;
using Bentley.MicroStation.DesignServicesModel;
using Bentley.WindowsManager;
using Bentley.MicroStation.Interop;

namespace Bentley.MicroStation.Print
{
}
