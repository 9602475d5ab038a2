/*
 * Drapes topoGRAPH points onto a chosen DTM so that each point's elevation matches the surface.
 * All the work happens in the locate filter, which runs in two phases over the shared base field.
 * In the first phase, the first located element that converts to a DTM element becomes the base
 * surface. In the second phase, each located point is moved vertically by the difference between
 * its draped Z and its current Z, and any other element type ends the command. Accept, Dynamics
 * and LocateFailed do nothing.
 */
namespace Bentley.topoGRAPH
{
    using Bentley.Civil.DTM;
    using Bentley.Geometry;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.MicroStation.InteropServices;
    using Utilities = Bentley.MicroStation.InteropServices.Utilities;
    using Bentley.topoGRAPH.Core;
    using Bentley.DTM.Element;
    using Bentley.topoGRAPH.DTM;
    using Bentley.topoGRAPH.ObjectCreation;
    using TortaTix.Point;

    public class PointElevationCmd : ILocateCommandEvents
    {
        public PointElevationCmd()
        {
            this.baseDTMElement = null;
        }

        public void Accept(Element Element, ref Point3d Point, View View)
        {
        }

        public void Cleanup()
        {
            Utilities.ComApp.CommandState.StartDefaultCommand();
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
            if (this.baseDTMElement == null)
            {
                // The base is set only when the element converts to a DTM element; otherwise the
                // field stays null and the next located element is tried as the base again.
                this.baseDTMElement = Core.Utilities.DTMElementFromElement(element);
                if (this.baseDTMElement != null)
                {
                    Utilities.ComApp.ShowPrompt(DTMStrings.SelectPointCalculateElevation);
                    Accepted = true;
                }
            }
            else
            {
                // Point coordinates are in master units and the DTM works in UORs, so the point is
                // scaled up before draping and the delta is scaled back down.
                double UORConvert = this.UORConvert;
                if (element.IsCPTGPoint())
                {
                    var tgPoint = element.AsCPTGPoint();
                    if (tgPoint != null)
                    {
                        DPoint3d inputPoint = DPoint3d.FromXYZ(tgPoint.GeomPoint.Origin.X * UORConvert,
                            tgPoint.GeomPoint.Origin.Y * UORConvert, tgPoint.GeomPoint.Origin.Z * UORConvert);
                        DTMDrapedPoint drapedPoint = this.baseDTMElement.DTM.DrapePoint(inputPoint);
                        Point3d pt3d;
                        pt3d = new Point3d();
                        pt3d.X = 0.0;
                        pt3d.Y = 0.0;
                        // Only Z gets a delta, so the point moves straight up or down. With 1000
                        // UORs per master unit, a point at Z 12.5 (12500 UORs) draped to 13000
                        // UORs gives (13000 - 12500) / 1000 = 0.5.
                        pt3d.Z = (drapedPoint.Coordinates.Z - inputPoint.Z) / UORConvert;        // draped point z - actual z  in Master Units
						// A zero delta skips the move, rewrite and redraw, leaving the element
						// untouched but still accepted.
						if (pt3d.Z != 0)
                        {
                            element.Move(pt3d);
                            element.Rewrite();
                            element.Redraw(MsdDrawingMode.Normal);
                        }
                        Accepted = true;
                    }
                }
                else
                {
                    // Locating anything other than a topoGRAPH point after the base is chosen ends
                    // the command.
                    LocateReset();
                }
            }
        }

        public void LocateReset()
        {
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Start()
        {
            Utilities.ComApp.ShowPrompt(DTMStrings.Select_Base_DTM_Element);
        }

        /// <summary>
        /// This is read from the active model on every access, so the scale follows whichever model
        /// is active at that moment.
        /// </summary>
        private double UORConvert
        {
            get
            {
                return Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
            }
        }

        private DTMElement baseDTMElement;
    }
}
