/*
 * Wraps each property edit made in the pane in a host command. Before a change it restarts the
 * current command, names it with a localized caption and sets an undo mark. After the change it
 * processes dependencies, clears the name, restarts the command and schedules a view refresh.
 */
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Property;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.XML;
using Bentley.PointCloud;


using Bentley.Internal.MicroStation;

public class StylePropertyPane : ECPropertyPane
  {
  /// <summary>
  /// Passes null as the base's first argument and forwards every other argument unchanged.
  /// </summary>
  public StylePropertyPane(ECFilterList filterList,
                                            ECMenuProviderList menuProviderList,
                                            string requestor,
                                            bool showNullProperties,
                                            bool handleArrayCountChanges,
                                            bool handleRefreshReloadChanges,
                                            string stateFileName,
                                            int refreshTimeout) :
    base(null, filterList, menuProviderList, requestor, showNullProperties,
                                       handleArrayCountChanges, handleRefreshReloadChanges,
                                       stateFileName, refreshTimeout)
    {
    }

  override public void BeforePropertyChangeEventHandler(object senderIn, ECMultiInstanceChangeEventArgs argsIn)
    {
    base.BeforePropertyChangeEventHandler(senderIn, argsIn);

    string caller = Utilities.GetLocalizedString("Element change");
    Session.Instance.RestartCurrentCommand();
    Session.Instance.SetCurrentCommandName(caller);
    // The mark is set in the before-change handler, after the base handler, so it comes before the
    // edit.
    Session.Instance.SetUndoMark();
    }

  override public void AfterPropertyChangeEventHandler(object senderIn, ECMultiInstanceChangeEventArgs argsIn)
    {
    base.AfterPropertyChangeEventHandler(senderIn, argsIn);

    // The base handler runs first; dependencies are then processed while the command still carries
    // its name.
    Session.Instance.ProcessDependencies();
    Session.Instance.SetCurrentCommandName(null);
    Session.Instance.RestartCurrentCommand();

    DisplayStyleActions.ScheduleViewUpdate(false);
    }
  }
