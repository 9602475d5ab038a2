/*
 * Defines the shared placement flow for tables. Create runs the subclass's OnInitialize and, only
 * on success, starts a placement command whose callbacks send pointer motion to OnDynamics and
 * accepted points to OnDatapoint.
 */
using Bentley.MicroStation.Elements;
using Bentley.MicroStation.Elements.Tables;

namespace Bentley.TableGenerator
{
  public abstract class TableAPI
  {
    /// <summary>
    /// Table name; GridTable uses it as the default title.
    /// </summary>
    protected string m_name;
    public abstract bool OnInitialize();
    public abstract unsafe bool OnDynamics(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle);
    public abstract unsafe bool OnDatapoint(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle);

    /// <summary>
    /// Initializes the table and, when that succeeds, starts the host's placement: the table follows
    /// the pointer and is placed at the accepted data point.
    /// </summary>
    public void Create()
    {
      if (!OnInitialize())
      {
        return;
      }

      Bentley.Internal.MicroStation.PlacementCommand.Start(
        ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_ToolName),
        ECTableGeneratorResourceManager.GetLocalizedString(Constants.LSID_Prompt),
        point => OnPoint(point, false), point => OnPoint(point, true));
    }

    private unsafe bool OnPoint(Bentley.Geometry.DPoint3d point, bool isDatapoint)
    {
      // Copies the managed point into the native struct and passes the address of a handle local
      // to this call, so callees must not keep that pointer after they return.
      _dPoint3d nativePoint;
      nativePoint.x = point.x;
      nativePoint.y = point.y;
      nativePoint.z = point.z;
      Bentley.Ustn.Element.EditElemHandle elementHandle = new Bentley.Ustn.Element.EditElemHandle();
      return isDatapoint ? OnDatapoint(nativePoint, &elementHandle) : OnDynamics(nativePoint, &elementHandle);
    }
  }
}
