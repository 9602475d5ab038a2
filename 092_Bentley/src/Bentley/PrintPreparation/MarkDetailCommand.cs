/*
 * A tool-settings form that also runs as a MicroStation primitive command, showing each chosen
 * detail area as a transient element. The constructor subscribes to property selection and value
 * changes, then draws the transients once. Every later change or selection rebuilds the whole
 * transient set, and the selected property is drawn with highlight flag 2. A data point or a reset
 * both add the details to the model and switch to the default command. Cleanup clears the
 * transients and detaches from tool settings.
 */
using System;
using Bentley.Collections;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.ResourceManagement;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Allows the user to select a marked detail target. Similar to ElementLocateCommand
    * but highlights the target 
    +---------------+---------------+---------------+---------------+---------------+------*/
    public partial class MarkDetailCommand : MarkDetailForm, IPrimitiveCommandEvents
        {
        private AddIn m_addin;
        private ECInstance m_instance;

        public MarkDetailCommand (AddIn addin, ECInstance instance)
            : base (instance)
            {
            // success becomes true only as the last step of the try, so the finally disposes the
            // form only when an exception skipped it; the exception still propagates.
            bool success = false;
            try
                {
                m_addin    = addin;
                m_instance = instance;

                m_pane.PropertySelectedChanged += new PropertySelectedChangedHandler (OnPropertySelectedChanged);
                m_instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(OnPropertyValueChanged);

                // A null selection draws every detail area without highlight.
                UpdateDetailTransients (null);

                success = true;
                }
            finally
                {
                if (!success)
                    Dispose (true);
                }
            }

        #region IPrimitiveCommandEvents Implementation

        public virtual void Cleanup ()
            {
            ClearDetailTransients();
            DetachFromToolSettings ();
            }

        public virtual void DataPoint(ref Point3d point, View view)
            {
            // The point is ignored; accepting the tool and resetting both commit the details.
            AddDetailsToModel ();
            Module1.mdlState_startDefaultCommand ();
            }

        public virtual void Dynamics(ref Point3d point, View view, MsdDrawingMode drawMode)
            {
            }

        public virtual void Keyin(string keyin)
            {
            }

        public virtual void Reset ()
            {
            AddDetailsToModel ();
            Module1.mdlState_startDefaultCommand ();
            }

        public virtual void Start ()
            {
            // Attaching to tool settings is deferred until the command actually starts.
            AttachToToolSettings (m_addin);
            }

        #endregion

        void OnPropertyValueChanged (object sender, ECPropertyValueChangedEventArgs args) 
            {
            UpdateDetailTransients (args.PropertyValue);
            }

        void OnPropertySelectedChanged (object sender, PropertySelectedChangedEventArgs args)
            {
            UpdateDetailTransients (args.PropertyValue);
            }

        unsafe void UpdateDetailTransients (IECPropertyValue selectedValue)
            {
            // The set is cleared first and rebuilt from every property, so removed or zeroed
            // details disappear.
            ClearDetailTransients ();

            using (var enumerator = m_instance.GetEnumerator())
                {
                while(enumerator.MoveNext())
                    {
                    var propertyValue = (ECPropertyValue)enumerator.Current;

                    // A zero value means the detail is not chosen; a nonzero value is passed on to
                    // GetDetailAreaDescr to pick the area.
                    if (0 == propertyValue.IntValue)
                        continue;

                    // Each property carries a native IntersectInfo pointer in its extended data;
                    // properties without one are skipped.
                    IntPtr eePointer = (IntPtr)((IExtendable)propertyValue.Property).ExtendedData["IntersectInfo"];
                    if (IntPtr.Zero == eePointer)
                        continue;
                    IntersectInfo* ii = (IntersectInfo*) eePointer.ToPointer();
                    if (null == ii)
                        continue;

                    msElementDescr* descr = Module1.GetDetailAreaDescr (ii, propertyValue.IntValue);
                    if (null == descr)
                        continue;

                    int hiliteColorFlag = 0;
                    // Properties are compared by their ECProperty object, so only the selected
                    // property's area gets highlight flag 2.
                    if ((null != selectedValue) && (propertyValue.Property == ((ECPropertyValue) selectedValue).Property))
                        hiliteColorFlag = 2;

                    // The returned set replaces Module1.detailTransients only when adding succeeded, so a failed
                    // add keeps the previous set.
                    TransElemDescr* tedPointer = Module1.mdlTransient_addElemDescr (Module1.detailTransients, descr, 0, 255, hiliteColorFlag, 0, 0, 1);
                    if (tedPointer != null)
                        Module1.detailTransients = tedPointer;
                    }
                }

            // Views are refreshed once after the whole set is rebuilt.
            UpdateViews ();
            }
        }
    }
