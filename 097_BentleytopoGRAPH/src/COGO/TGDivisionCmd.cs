/*
 * Divides a chosen element, or a chain of selected elements, into points spaced either by a fixed
 * distance or by a number of equal parts, creating a numbered topographic point at each spot.
 * StartLocatePointCommand first checks the current selection: a single divisible element is
 * divided at once, several elements are marked as a sequence for Start to divide, and with no
 * selection the user picks elements through LocateFilter. Each pick sorts the element into one of
 * the selected* fields, asks a dialog for the interval and first number, divides the element, then
 * starts a fresh command for the next pick. The point number goes up by one for each point
 * created, and CurrentGraphDoc.PointNumberCounter is raised to the last number used.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.Document;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.COGODivide;
using Bentley.topoGRAPH.EngineViewer.Managers;
using Bentley.topoGRAPH.Support;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using TortaTix.Surveying;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

#endregion

namespace Bentley.topoGRAPH.COGO
{
    internal class TGDivisionCmd : TGPointCmd, ILocateCommandEvents
    {
        #region Attributes

        /// <summary>
        /// Distance or Parts; chooses which dialog supplies the interval and which prompt Start
        /// shows.
        /// </summary>
        private DivisionType operationID;
        /// <summary>
        /// Tells which of the selected* fields below holds the element to divide;
        /// GetElementPerimeter and DivideElement branch on it, and Multiple means elementSequence
        /// is used instead.
        /// </summary>
        private DivisionElement divisionElement;
        /// <summary>
        /// Set by VerifySelectedElements when anything was selected as the command began;
        /// DivideElement only divides a Multiple sequence when it is true.
        /// </summary>
        private bool alreadySelectedElements;
        private Element selectedElement;
        private ChainableElement selectedChainable;
        private TraversableElement selectedTraversable;
        private EllipseElement selectedEllipse;
        /// <summary>
        /// Selected elements other than topographic points and point strings, in the order
        /// TGUtilities.AddElementToSequence leaves them; DivideSequence reads them as one chain
        /// from the first element's start to the last element's end.
        /// </summary>
        private List<Element> elementSequence;

        #endregion

        #region Construtors

        public TGDivisionCmd(AddIn pAddIn, DivisionType operationID, CPGraphDoc currentGraphDoc)
            : base(pAddIn, currentGraphDoc)
        {
            this.operationID = operationID;
            this.elementSequence = new List<Element>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a fresh command, lets VerifySelectedElements act on any existing selection, then
        /// hands the command to MicroStation's locate handling, which calls Start and the other
        /// ILocateCommandEvents members. LocateFilter and VerifySelectedElements call back into
        /// this to begin the next pick.
        /// </summary>
        internal static void StartLocatePointCommand(AddIn pAddIn, DivisionType opeId, CPGraphDoc currentGraphDoc)
        {
            AddIn instance = pAddIn;
            Application app = Utilities.ComApp;
            TGDivisionCmd divisionCommand = new TGDivisionCmd(instance, opeId, currentGraphDoc);
            CommandState cmdState = app.CommandState;
            // Must run before StartLocate so that divisionElement is already Multiple when Start
            // checks it.
            VerifySelectedElements(divisionCommand);

            cmdState.StartLocate(divisionCommand);
        }

        #endregion

        #region ILocateCommand

        void ILocateCommandEvents.Accept(Element Element, ref Point3d Point, View View) { }

        void ILocateCommandEvents.Cleanup() { }

        void ILocateCommandEvents.Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode) { }

        void ILocateCommandEvents.LocateFailed() { }

        /// <summary>
        /// Called for each element the user locates; the whole division happens here, since Accept
        /// is empty. Elements that are not chainable, traversable or ellipses are rejected, and the
        /// tests run in that order, so an element that passes more than one is handled by the
        /// first.
        /// </summary>
        void ILocateCommandEvents.LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            if (CurrentGraphDoc == null)
            {
                Accepted = false;
                return;
            }

            this.selectedElement = Element;
            if (Element.IsChainableElement())
            {
                this.divisionElement = DivisionElement.Chainable;
                this.selectedChainable = Element.AsChainableElement();
            }
            else if (Element.IsTraversableElement())
            {
                this.divisionElement = DivisionElement.Traversable;
                this.selectedTraversable = Element.AsTraversableElement();
            }
            else if (Element.IsEllipseElement())
            {
                this.divisionElement = DivisionElement.Ellipse;
                this.selectedEllipse = Element.AsEllipseElement();
            }
            else
            {
                Accepted = false;
                return;
            }

            // The highlight stays on while the dialog is open and is cleared once dividing ends or
            // is cancelled.
            this.selectedElement.IsHighlighted = true;
            double? interval = 0.0;
            double perimeter = this.GetElementPerimeter();
            int initialPoint = 0;
            if (this.operationID == DivisionType.Distance)
            {
                interval = this.GetIntervalByDistance(out initialPoint);
            }
            else
            {
                interval = this.GetIntervalByParts(out initialPoint);
            }

            // A null interval means the dialog was cancelled, so no points are made, but the
            // command still restarts.
            if (interval.HasValue)
            {
                this.DivideElement(Point, perimeter, interval.Value, initialPoint);
            }

            this.selectedElement.IsHighlighted = false;
            // Restarts with a new command object so the user can pick another element; this
            // object's selected fields are not reused.
            StartLocatePointCommand(this.m_AddIn, this.operationID, this.CurrentGraphDoc);
        }

        void ILocateCommandEvents.LocateReset()
        {
            // A reset ends division and returns to MicroStation's default command.
            this.m_App.CommandState.StartDefaultCommand();
        }

        void ILocateCommandEvents.Start()
        {
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(COGOStrings.ErrorDrawing, "", null, MessageBoxButtons.OK);
                return;
            }

            // Only VerifySelectedElements sets Multiple, so this branch runs when several elements
            // were selected beforehand; they are divided at once and no locating takes place.
            if (this.divisionElement == DivisionElement.Multiple)
            {
                // tem mais de um elemento
                this.ProcessMultipleElements();
                m_App.CommandState.StartDefaultCommand();
                return;
            }

            // Stays empty if operationID is neither value.
            string prompt = "";
            if (this.operationID == DivisionType.Distance)
            {
                prompt = COGOStrings.CmdDivisionDistance + COGOStrings.CmdSelectOneElement;
            }
            else if (this.operationID == DivisionType.Parts)
            {
                prompt = COGOStrings.CmdDivisionParts + COGOStrings.CmdSelectOneElement;
            }
            m_App.ShowPrompt(prompt);
        }

        #endregion

        #region Process Elements

        /// <summary>
        /// Divides the preselected sequence as one path, with the perimeter taken from
        /// elementSequence.GetTotalPerimeter; a cancelled dialog leaves the model untouched.
        /// </summary>
        private void ProcessMultipleElements()
        {
            double? interval = 0.0;
            double perimeter = this.GetElementPerimeter();
            int initialPoint = 0;
            if (this.operationID == DivisionType.Distance)
            {
                interval = this.GetIntervalByDistance(out initialPoint);

            }
            if (this.operationID == DivisionType.Parts)
            {
                interval = this.GetIntervalByParts(out initialPoint);
            }

            if (!interval.HasValue)
            {
                return;
            }
            this.DivideSequence(perimeter, interval.Value,  initialPoint);
        }

        /// <summary>
        /// Routes to the overload that matches divisionElement; only the chainable case uses the
        /// picked point, to choose the end that measuring starts from.
        /// </summary>
        private void DivideElement(Point3d point, double perimeter, double interval, int initialPoint)
        {
            if (this.divisionElement == DivisionElement.Chainable)
            {
                this.DivideElement(this.selectedChainable, this.selectedElement.GetITGModel(), point, perimeter, interval, initialPoint);
            }
            else if (this.divisionElement == DivisionElement.Traversable)
            {
                this.DivideElement(this.selectedTraversable, this.selectedElement.GetITGModel(), perimeter, interval, initialPoint);
            }
            else if (this.divisionElement == DivisionElement.Ellipse)
            {
                // Resolves to the TraversableElement overload, the only one that takes these
                // arguments, so an ellipse is walked from its own distance 0.
                this.DivideElement(selectedEllipse, this.selectedElement.GetITGModel(), perimeter, interval, initialPoint);
            }
            else if (this.divisionElement == DivisionElement.Multiple)
            {
                if (this.alreadySelectedElements)
                {
                    this.DivideSequence(perimeter, interval, initialPoint);
                }
            }
        }

        /// <summary>
        /// Walks elementSequence as one path: intervalLength is the running length up to the end of
        /// element[counter], and each target distance is mapped into the element that contains it.
        /// All points go into the model of the first element.
        /// </summary>
        private void DivideSequence(double perimeter, double interval, int initialPoint)
        {

            // Fractional counts are allowed, e.g. 100 / 30 = 3.33, so points go at 0, 30, 60 and 90;
            // an open sequence's end gets a point too when the interval fits to 3 decimals, a closed
            // one's end, being its start, gets none.
            Point3d startPoint = elementSequence[0].AsChainableElement().StartPoint;
            Point3d endPoint = elementSequence[elementSequence.Count - 1].AsChainableElement().EndPoint;
            // Start and end within 0.00001 of each other count as closed, which stops the loop
            // from adding an end point that duplicates the start.
            bool closed = Utilities.ComApp.Point3dEqualTolerance(ref startPoint, ref endPoint, 0.00001);
            double totalLength = 0;
            string pointNumber = string.Empty;
            int counter = 0;
            Point3d resultPoint;

            ChainableElement element = elementSequence[counter].AsChainableElement();
            double intervalLength = element.Length;

            ITGModel model = elementSequence[counter].GetITGModel();

            // Compared at three decimals through CPMath.Fix, so floating-point error on the last
            // step does not add or drop the end point.
            for (int i = 0; CPMath.Fix(i * interval, 3) < CPMath.Fix(perimeter, 3) || (!closed && CPMath.Fix(i * interval, 3) == CPMath.Fix(perimeter, 3)); i++)
            {
                // Math.Min keeps a last step that overshoots by rounding at the end of the path
                // instead of beyond it.
                totalLength = Math.Min(i * interval, perimeter);
                                
                // Moves on to the element that holds totalLength and adds its length to
                // intervalLength; e.g. with lengths 40 and 60, a target of 60 exceeds 40, so
                // counter becomes 1 and intervalLength 100. If the walk runs past the last
                // element, the test below fails and that target gets no point.
                while(totalLength > intervalLength)
                {                    
                    counter++;
                    if(counter >= elementSequence.Count)
                        break;

                    element = elementSequence[counter].AsChainableElement();
                    intervalLength += element.Length;
                }

                if (totalLength <= intervalLength)
                {
                    pointNumber = initialPoint++.ToString();

                    // Offset within the current element: with lengths 40 and 60, a target of 60
                    // gives 60 - (100 - 60) = 20 along the second element, and a target of 30 on
                    // the first gives 40 - (40 - 30) = 30.
                    double distance = element.Length - (intervalLength - totalLength);

                    resultPoint = element.PointAtDistance(distance);
                    COGOUtil.CreateCustomPoint(model, CurrentGraphDoc, pointNumber, string.Empty, resultPoint, resultPoint.ToCPPoint3D());      
                }

            }

            // Raises the counter to the last number used, never lowering it.
            if (initialPoint - 1 > CurrentGraphDoc.PointNumberCounter)
                CurrentGraphDoc.PointNumberCounter = initialPoint - 1;
        }

        /// <summary>
        /// Measures from whichever end lies nearer the picked point, so numbering runs away from
        /// where the user clicked. E.g. with length 100 and interval 30, a pick near the end gives
        /// points at 100, 70, 40 and 10, and a pick near the start gives 0, 30, 60 and 90. With
        /// interval 25 the far end gets a point too, since the loop runs while the distance is at
        /// most the perimeter.
        /// </summary>
        private void DivideElement(ChainableElement element, ITGModel model, Point3d point, double perimeter, double interval, int initialPoint)
        {
            CPPoint3D startPoint = element.StartPoint.ToCPPoint3D();
            CPPoint3D endPoint = element.EndPoint.ToCPPoint3D();
            CPPoint3D originPoint = point.ToCPPoint3D();

            double distOriginStart = startPoint.GetDistance(originPoint);
            double distOriginEnd = endPoint.GetDistance(originPoint);

            double distance = 0;
            string pointNumber = "";

            do
            {
                pointNumber = initialPoint++.ToString();
                // When both distances are equal, measuring starts from the end.
                double pointDistance = (distOriginStart < distOriginEnd) ? distance : perimeter - distance;

                // Stops on a slightly negative distance from the end, which can occur when the
                // last step reaches the perimeter only through rounding.
                if (CPMath.Fix(pointDistance, 3) < 0)
                    break;

                Point3d resultPoint = element.PointAtDistance(pointDistance);
                COGOUtil.CreateCustomPoint(model, CurrentGraphDoc, pointNumber, string.Empty, resultPoint, resultPoint.ToCPPoint3D());
                distance += interval;
            }
            while (CPMath.Fix(distance, 3) <= CPMath.Fix(perimeter, 3));

            // Raises the counter to the last number used, never lowering it.
            if (initialPoint - 1 > this.CurrentGraphDoc.PointNumberCounter)
                this.CurrentGraphDoc.PointNumberCounter = initialPoint - 1;
        }

        /// <summary>
        /// Always measures from the element's own start, at distance 0; a closed element's end, being its
        /// start, gets no second point.
        /// </summary>
        private void DivideElement(TraversableElement element, ITGModel model, double perimeter, double interval, int initialPoint)
        {
            // Read from selectedElement rather than from element, so it reflects the element that
            // was picked or preselected.
            bool closed = this.selectedElement.IsClosedElement();
            double distance = 0;
            string pointNumber = "";
            do
            {
                pointNumber = (initialPoint++).ToString();

                Point3d resultPoint = element.PointAtDistance(distance);
                COGOUtil.CreateCustomPoint(model, CurrentGraphDoc, pointNumber, string.Empty, resultPoint, resultPoint.ToCPPoint3D());                

                distance += interval;
            }
            while (CPMath.Fix(distance, 3) < CPMath.Fix(perimeter, 3) || (!closed && CPMath.Fix(distance, 3) == CPMath.Fix(perimeter, 3)));

            // Raises the counter to the last number used, never lowering it.
            if (initialPoint - 1 > CurrentGraphDoc.PointNumberCounter)
                CurrentGraphDoc.PointNumberCounter = initialPoint - 1;

        }

        #endregion

        #region Operations

        /// <summary>
        /// Returns the perimeter divided by the chosen number of parts, e.g. 100 in 4 parts gives
        /// 25, and outputs the dialog's first point number; returns null on cancel. Four parts give
        /// five points on an open element, the end included, and four on a closed one.
        /// </summary>
        private double? GetIntervalByParts(out int initialPoint)
        {
            DlgDivideByParts dlg;
            double perimeter = this.GetElementPerimeter();
            dlg = new DlgDivideByParts(this.CurrentGraphDoc, perimeter);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                initialPoint = 0;
                return null;
            }

            initialPoint = dlg.InitialNumber;

            return (perimeter / dlg.NumberOfParts);
        }

        /// <summary>
        /// Returns the dialog's distance unchanged along with its first point number, or null and 0
        /// when the dialog is not confirmed. The dialog is given the perimeter.
        /// </summary>
        private double? GetIntervalByDistance(out int initialPoint)
        {
            DlgDivideByDistance dlg;

            double perimeter = this.GetElementPerimeter();
            dlg = new DlgDivideByDistance(this.CurrentGraphDoc, perimeter);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                initialPoint = 0;
                return null;
            }

            initialPoint = dlg.InitialNumber;

            return dlg.Distance;
        }

        /// <summary>
        /// The length that bounds the division loops: chain length, closed perimeter, ellipse
        /// perimeter or sequence total, depending on divisionElement. A traversable element that is
        /// neither closed nor chainable, and an unset divisionElement, give -1.
        /// </summary>
        private double GetElementPerimeter()
        {
            if (this.divisionElement == DivisionElement.Chainable)
            {
                return this.selectedChainable.Length;
            }
            else if (this.divisionElement == DivisionElement.Traversable)
            {
                if (this.selectedElement.IsClosedElement())
                {
                    return this.selectedElement.AsClosedElement().Perimeter();
                }
                if (this.selectedElement.IsChainableElement())
                {
                    return this.selectedElement.AsChainableElement().Length;
                }
            }
            else if (this.divisionElement == DivisionElement.Ellipse)
            {
                return this.selectedEllipse.Perimeter();
            }
            else if (this.divisionElement == DivisionElement.Multiple)
            {
                return elementSequence.GetTotalPerimeter();                
            }

            return -1;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Reads the active model's selection, skips topographic points and point strings, and
        /// passes every other element to AddElementToSequence. A single remaining element is sorted
        /// by type, divided at once and followed by a new locate command; two or more set Multiple
        /// for Start to process; with nothing selected the command waits for a pick.
        /// </summary>
        private static void VerifySelectedElements(TGDivisionCmd command)
        {
            Application app = Utilities.ComApp;

            if (!Utilities.ComApp.ActiveModelReference.AnyElementsSelected)
            {
                return;
            }

            command.alreadySelectedElements = true;

            ElementEnumerator selectedElements = Utilities.ComApp.ActiveModelReference.GetSelectedElements();
            Element element;
            while (selectedElements.MoveNext())
            {
                element = selectedElements.Current;

                if (element.IsCPTGPoint())
                    continue;

                if (element.IsPointStringElement())
                    continue; 

                TGUtilities.AddElementToSequence(command.elementSequence, selectedElements.Current);
            }

            // Point passed on to DivideElement; only the chainable overload reads it, and because
            // it is set to the start point, that case measures from the start.
            Point3d point = app.Point3dFromXYZ(0, 0, 0);
            int selectedCount = command.elementSequence.Count;
            if (selectedCount > 0)
            {
                if (selectedCount == 1)
                {
                    command.selectedElement = command.elementSequence[0];
                    if (command.selectedElement.IsChainableElement())
                    {
                        command.divisionElement = DivisionElement.Chainable;
                        command.selectedChainable = command.selectedElement.AsChainableElement();
                        point = app.Point3dFromXYZ(command.selectedChainable.StartPoint.X, command.selectedChainable.StartPoint.Y, command.selectedChainable.StartPoint.Z);
                    }
                    else if (command.selectedElement.IsTraversableElement())
                    {
                        command.divisionElement = DivisionElement.Traversable;
                        command.selectedTraversable = command.selectedElement.AsTraversableElement();
                        point = command.selectedTraversable.PointAtDistance(0);
                        
                    }
                    else if (command.selectedElement.IsEllipseElement())
                    {
                        command.divisionElement = DivisionElement.Ellipse;
                        command.selectedEllipse = command.selectedElement.AsEllipseElement();
                        // Point on the ellipse at the center plus the primary radius along X.
                        point = app.Point3dFromXYZ(command.selectedEllipse.CenterPoint.X + command.selectedEllipse.PrimaryRadius, command.selectedEllipse.CenterPoint.Y, command.selectedEllipse.CenterPoint.Z);
                    }
                    else
                    {
                        return;
                    }

                    double? interval = 0.0;
                    int initialPoint = 0;
                    double perimeter = command.GetElementPerimeter();
                    if (command.operationID == DivisionType.Distance)
                    {
                        interval = command.GetIntervalByDistance(out initialPoint);
                    }
                    else
                    {
                        interval = command.GetIntervalByParts(out initialPoint);
                    }

                    if (interval.HasValue)
                    {
                        command.DivideElement(point, perimeter, interval.Value, initialPoint);
                    }

                    command.selectedElement.IsHighlighted = false;
                    TGDivisionCmd.StartLocatePointCommand(command.m_AddIn, command.operationID, command.CurrentGraphDoc);
                    return;
                }

                // Reached only when at least two elements remain, so DivideSequence has a first
                // and a last element to read.
                command.divisionElement = DivisionElement.Multiple;
            }
        }

        #endregion
    }
}
