/*
 * Extension methods that link MicroStation interop elements and points to topoGRAPH construction
 * data and COGO geometry. The element methods find the element's topoGRAPH model by its model
 * reference name, then read construction data stored under the element ID. The point helpers
 * convert between Point3d and CPPoint3D, compare plan positions, and compute azimuths and offset
 * points. The perimeter methods add up lengths of chainable elements, and GetConnectedElements
 * walks outward from an element's end point within a fixed snap tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.COGO;
using Bentley.topoGRAPH.Core;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.topoGRAPH.ObjectCreation;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH
{
    public static class PointExtensions
    {

       
        /// <summary>
        /// A point counts as unset only when X or Y is positive infinity; negative infinity and NaN
        /// still pass this check.
        /// </summary>
        public static bool IsValid(this Point3d point)
        {
            return point.X != double.PositiveInfinity && point.Y != double.PositiveInfinity;
        }

        public static Boolean IsCPTGPoint(this Element element)
        {
            ITGModel model = element.GetITGModel();
            // The element ID, cast to UInt64, is the key under which construction data is stored
            // in the model.
            topoGRAPH_CONSTRUCTIONDATATYPE constructionDataType = TGXAttribute.ReadConstructionDataType(model, (UInt64)element.ID);

            return constructionDataType == topoGRAPH_CONSTRUCTIONDATATYPE.Point;
        }

        public static CPTGPoint AsCPTGPoint(this Element element)
        {
            ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(element.ModelReference.Name);
            CPTGPoint cPTGPoint = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(model, (UInt64)element.ID);
            return cPTGPoint;
        }

        public static CPTopographicPoint AsCPTopographicPoint(this Element element)
        {
            ITGModel model = element.GetITGModel();
            CPTGPoint cPTGPoint = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(model, (UInt64)element.ID);

            // Returns null when no point construction data is stored for this element.
            if (cPTGPoint == null)
                return null;

            // The name and description text elements are fetched by the IDs held in the
            // construction data, from the active model reference rather than from the element's
            // own model.
            TextElement pointName = Utilities.ComApp.ActiveModelReference.GetElementByID((long)cPTGPoint.NameElementId) as TextElement;
            TextElement pointDescription = Utilities.ComApp.ActiveModelReference.GetElementByID((long)cPTGPoint.DescriptionElementId) as TextElement;
            Element elev = Utilities.ComApp.ActiveModelReference.GetElementByID((long)cPTGPoint.ElevationElementId);
            Element pointElement = Utilities.ComApp.ActiveModelReference.GetElementByID((long)cPTGPoint.ElementId);

            CPPoint3D pt = new CPPoint3D(cPTGPoint.Origin.X, cPTGPoint.Origin.Y, cPTGPoint.Origin.Z);
            CPTopographicPoint cpt = new CPTopographicPoint(pointName.Text, pointDescription.Text, pt);

            return cpt;
        }

        public static CPPoint3D ToCPPoint3D(this Point3d point)
        {
            return new CPPoint3D(point.X, point.Y, point.Z);
        }

        public static Point3d ToPoint3D(this CPPoint3D point)
        {
            return new Point3d()
            {
                X = point.X,
                Y = point.Y,
                Z = double.IsInfinity(point.Z) ? 0 : point.Z,
            };
        }
       

        public static ITGModel GetITGModel(this Element element)
        {
            ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(element.ModelReference.Name);
            return model;
        }

        public static Boolean IsCoincident(this Point3d pt1, Point3d pt2,double tolerance=0.001)
        {
            double dX = pt2.X - pt1.X;
            double dY = pt2.Y - pt1.Y;

            // Compares the squared plan distance with the squared tolerance, ignoring Z, with 1e-6
            // of slack. With the default 0.001, dX 0.001 gives 0 and matches, and dX 0.003 gives
            // 8e-6 and fails, so the slack lets offsets up to about 0.0014 count.
            if (((dX * dX) + (dY * dY)) - (tolerance * tolerance) <= 0.000001)
            {
                return true;
            }
            return false;
        }

        public static CPAzimuth TGGetAzimuth(this LineElement line)
        {
            return new CPAzimuth(line.StartPoint.ToCPPoint3D(), line.EndPoint.ToCPPoint3D());
        }

        /// <summary>
        /// The azimuth from the start point to the end point (plan coordinates).
        /// </summary>
        public static CPAzimuth TGGetAzimuth(this CPPoint3D start, CPPoint3D end)
        {
            return new CPAzimuth(start.X, start.Y, end.X, end.Y);
        }

        public static Point3d TGLocateFromAzimuthDistance(this Point3d pt,CPAzimuth azim, Double dist)
        {
            // The CPPoint3D constructor places a point from a base point, the azimuth cast to
            // double and a distance, and the result is rebuilt as a MicroStation point.
            CPPoint3D point = new CPPoint3D(pt.ToCPPoint3D(), (double)azim, dist);
            Point3d pt2 = Utilities.ComApp.Point3dFromXYZ(point.X, point.Y, point.Z);
            return pt2;
        }

        public static Double GetTotalPerimeter(this Element element)
        {
            Double dist = 0.0;

            // A non-chainable element returns 0, which also keeps the null result of
            // GetConnectedElements from being iterated.
            if (!element.IsChainableElement())
                return 0.0;

            // The total is the element's own length plus each element chained from its end point.
            dist = element.AsChainableElement().Length;
            List<ChainableElement> connElements = element.GetConnectedElements();
            foreach (ChainableElement connElement in connElements)
            {
                dist = dist + connElement.Length;
            }

            return dist;
        }

        public static Double GetTotalPerimeter(this List<Element> elements)
        {
            Double dist = 0.0;
            // Sums chainable elements only, without following their connections; an empty list
            // returns 0.
            foreach (Element element in elements)
            {
                if (element.IsChainableElement())
                {
                    dist = dist + element.AsChainableElement().Length;
                }
                
            }
            return dist;
        }

        public static List<ChainableElement> GetConnectedElements(this Element element)
        {
            // This snap tolerance serves both the neighbour search and the endpoint match below.
            double SSTol = 0.020;
            Application app = Utilities.ComApp;
            View activeView = null;

            ChainableElement selectedChain = null;
            ChainableElement nextChainElement = null;
            Element firstEle = null;
            Element nextEle = null;

            if (!element.IsChainableElement())
                return null;

            nextChainElement = element.AsChainableElement();
            nextEle = element;
            List<ChainableElement> chainElements = new List<ChainableElement>();
            
            // The Views collection is indexed from 1; view 1 is used when no view is selected.
            for (int i = 1; i <= app.ActiveDesignFile.Views.Count; i++)
            {
                if (app.ActiveDesignFile.Views[i].IsSelected)
                {
                    activeView = app.ActiveDesignFile.Views[i];
                    break;
                }
            }

            if (activeView == null)
            {
                activeView = app.ActiveDesignFile.Views[1];
            }
            // Searches near the current end point, excluding the current element so it cannot find
            // itself.
            firstEle = COGOUtil.GetFirstNearestChainElement(nextChainElement.EndPoint, SSTol, nextEle.ID);
            // The walk stops when no neighbour is found or when it comes back to the start
            // element, so a closed loop ends without adding the start element.
            while (firstEle != null && firstEle.ID != element.ID)
            {
                if (!firstEle.IsChainableElement())
                    break;
     
                selectedChain = firstEle.AsChainableElement();
     
                // A neighbour whose start meets the current end is taken as is; one whose end
                // meets it is reversed so the chain keeps one direction. Any other neighbour ends
                // the walk.
                if (nextChainElement.EndPoint.ToCPPoint3D().GetDistance(selectedChain.StartPoint.ToCPPoint3D()) <= SSTol)
                {
                     chainElements.Add(selectedChain);
                }
                else if (nextChainElement.EndPoint.ToCPPoint3D().GetDistance(selectedChain.EndPoint.ToCPPoint3D()) <= SSTol)
                {
                    selectedChain.Reverse();
                    chainElements.Add(selectedChain);

                }
                else
                    break;

                // The accepted neighbour becomes the current element, and its end point seeds the
                // next search.
                nextChainElement = selectedChain;
                nextEle = firstEle;
     
                firstEle = COGOUtil.GetFirstNearestChainElement(nextChainElement.EndPoint, SSTol, nextEle.ID);
     
            }
            
            // Holds the connected elements in walk order, without the starting element.
            return chainElements;
        }

        


    }
}
