using Bentley.MicroStation.Elements;
using Bentley.MicroStation.Elements.Tables;

namespace Bentley.TableGenerator
{
  /// <summary>
  /// Base for table builders: initialize once, then build elements for each pointer move and for
  /// the placing click.
  /// </summary>
  public abstract class TableAPI
  {
    protected string m_name;
    public abstract bool OnInitialize();
    /// <summary>
    /// Builds the preview table at the given point into the supplied element handle.
    /// </summary>
    public abstract unsafe bool OnDynamics(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle);
    public abstract unsafe bool OnDatapoint(_dPoint3d point, Bentley.Ustn.Element.EditElemHandle* elementHandle);
  }
}
