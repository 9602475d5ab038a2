using Bentley.MicroStation;
using Bentley.MicroStation.Windowing;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Core
{
    public partial class TGViewManager : ITGViewManager
    {
        #region Public Methods

        public unsafe void AddViewMonitor(IViewMonitor* viewMonitor)
        {
            // A null pointer is ignored rather than passed on; watchers are registered against the
            // active design file only.
            if (viewMonitor != (void*)0)
                Util.Instance.AddViewMonitor(Session.Instance.GetActiveDgnFile(), viewMonitor);
        }

        public unsafe void DropViewMonitor(IViewMonitor* viewMonitor)
        {
            // Dropping uses the active design file at call time, so it should match the file used
            // when the watcher was added.
            if (viewMonitor != (void*)0)
                Util.Instance.DropViewMonitor(Session.Instance.GetActiveDgnFile(), viewMonitor);
        }

        #endregion Public Methods

        #region ITGViewManager Members

        /// <summary>
        /// Get the selected view
        /// </summary>
        public virtual int GetSelectedView()
        {
            return Utilities.mdlWindow_getSelectedViewIndex();
        }

        /// <summary>
        /// Refresh the view
        /// </summary>
        public virtual bool RefreshView(int viewIndex)
        {
            // The native view calls report success as 0, so any nonzero status becomes false.
            return Utilities.mdlView_updateSingle(viewIndex) == 0;
        }

        /// <summary>
        /// Fits the view
        /// </summary>
        public virtual unsafe bool Fit(int viewIndex)
        {
            // The second argument is passed as 0 on every fit.
            int num = Utilities.mdlView_fit(viewIndex, 0);
            return num == 0;
        }

        /// <summary>
        /// Turns on the specified view
        /// </summary>
        public virtual bool TurnOn(int viewIndex)
        {
            return Utilities.mdlView_turnOn(viewIndex) == 0;
        }

        /// <summary>
        /// Turn off the specified view.
        /// </summary>
        public virtual bool TurnOff(int viewIndex)
        {
            return Utilities.mdlView_turnOff(viewIndex) == 0;
        }

        /// <summary>
        /// Determines whether the view index is valid
        /// </summary>
        public virtual bool IsValidIndex(int viewIndex)
        {
            // The native check returns 1 for a valid index; any other value, including other
            // nonzero values, counts as invalid here.
            return Utilities.mdlView_isValidIndex(viewIndex) == 1;
        }

        /// <summary>
        /// Determines whether the view is on
        /// </summary>
        public virtual bool IsVisible(int viewIndex)
        {
            // A window counts as visible only when the native call returns exactly 1.
            return Utilities.mdlView_isActive(viewIndex) == 1;
        }

        /// <summary>
        /// Create a named view from the view specified
        /// </summary>
        public virtual unsafe bool CreateNamedView(int viewIndex, string viewName, string viewDescription, string viewNameSpace, double width, double height)
        {
            bool result;

            // An invalid index returns false before any native call, so no named view is saved and
            // no string is converted.
            if (!IsValidIndex(viewIndex))
            {
                result = false;
            }
            else
            {
                result = Utilities.mdlView_saveNamed(Utilities.WCharFromString(viewName),
                                                     Utilities.WCharFromString(viewDescription),
                                                     Utilities.WCharFromString(viewNameSpace),
                                                     viewIndex) == 0;
            }

            return result;
        }

        /// <summary>
        /// Attach a Named View to a Sheet View window
        /// </summary>
        public virtual unsafe bool AttachNamedViewToSheetView(string namedView, int sheetView)
        {
            bool success;

            if (!IsValidIndex(sheetView))
            {
                success = false;
            }
            else
            {
                // The namespace argument is always passed as an empty string, so only the name
                // selects the named view; the attach is skipped when the sheet window index is not
                // valid.
                success = Utilities.mdlView_attachNamed(Utilities.WCharFromString(namedView), Utilities.WCharFromString(""), sheetView) == 0;
            }

            return success;
        }

        /// <summary>
        /// Sets views to a model
        /// </summary>
        public virtual unsafe bool SetModel(int viewIndex, Bentley.Internal.MicroStation.ModelReference modelReference)
        {
            // Success is a zero status from the native call.
            return Utilities.mdlView_setModel(modelReference.DgnModelRefPtr, viewIndex) == 0;
        }
        #endregion ITGViewManager Members
    }
}
