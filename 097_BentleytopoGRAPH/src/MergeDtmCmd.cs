/*
 * Interactive locate command that merges a second DTM element into a first one. Start prompts for
 * the first element, and LocateFilter does all the work across two picks, with _dtm serving as the
 * state. The first pick stores and highlights the element. On the second pick, a trial merge on a
 * clone must succeed first; then the second DTM is merged into the first, the first element is
 * committed, the view is refreshed and the command ends. Accepted is left false on every path, and
 * Accept does nothing.
 */
using System;
using Bentley.DTM.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using SysaNix;
using Bentley.Geometry;
using Bentley.Civil.DTM;

namespace Bentley.topoGRAPH
{
    public class MergeDtmCmd : ILocateCommandEvents
    {
        private Bentley.Civil.DTM.DTM _dtm;
        private DTMElement _dtmElement;
        private Element _firstElement;

        public MergeDtmCmd()
        {
            _dtm = null;
            _dtmElement = null;
        }

        #region ILocateCommandEvents Members

        public void Accept(Element Element, ref Point3d Point, View View)
        {
        
        }

        public void Cleanup()
        {
            // Cleanup and LocateReset both end the command by starting the default one, so a reset
            // after the first pick does not go back to the first prompt.
            Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {

        }

        public void LocateFailed()
        {

        }

        public void LocateFilter(Element element, ref Point3d Point, ref bool Accepted)
        {
            Accepted = false;

            // A null _dtm means no first element has been taken yet.
            if (_dtm == null)
            {
                _dtmElement = Utilities.DTMElementFromElement(element);
                if (_dtmElement == null)
                {
                    Accepted = false;
                    return;
                }

                _dtm = _dtmElement.DTM;

                Bentley.MicroStation.InteropServices.Utilities.ComApp.ShowPrompt(DTM.DTMStrings.DTM_Merge_2);

                _firstElement = element;
                _firstElement.IsHighlighted = true;
            }
            else
            {
                DTMElement secondDTMElement = Utilities.DTMElementFromElement(element);
                // A non-DTM second pick returns before the first element is unhighlighted, so the
                // command keeps waiting for a valid second element.
                if (secondDTMElement == null)
                {
                    Accepted = false;
                    return;
                }

                _firstElement.IsHighlighted = false;

                Bentley.Civil.DTM.DTM dtmSecond = secondDTMElement.DTM;

                #region First Test

                Bentley.Civil.DTM.DTM dtmTest;

                try
                {
                    // The trial merge and triangulation run on a clone, so a failure leaves the
                    // first DTM and its element unchanged; the catch then shows an error and ends
                    // the command.
                    dtmTest = _dtm.Clone();
                    dtmTest.Merge(dtmSecond);
                    dtmTest.Triangulate();
                }
                catch (Exception )
                {
                    CPUserMessage.ShowError(DTM.DTMStrings.MergeError);
                    this.LocateReset();
                    return;
                }

                #endregion

                // merge do element!!!!
                _dtm.Merge(dtmSecond);
                // Only after the trial succeeds is the real DTM merged, triangulated again and
                // committed to its element.
                _dtm.Triangulate();
                _dtmElement.Commit();

                element.IsHighlighted = false;
                _firstElement.IsHighlighted = true;

                #region Refresh

                // Only the currently selected view is refreshed to show the merged surface.
                int viewNumber = TGApplicationBase.Instance.ViewManager.GetSelectedView();
                TGApplicationBase.Instance.ViewManager.RefreshView(viewNumber); 

                #endregion

                LocateReset();
            }
        }

        public void LocateReset()
        {
            Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            Bentley.MicroStation.InteropServices.Utilities.ComApp.ShowPrompt(DTM.DTMStrings.DTM_Merge_1);
        }

        #endregion
    }
}
