/*
 * Event data for picking a design drawing in the Link Drawing To Road dialog. It carries the
 * drawing document and DTM fixed at construction, a settable point cloud document that starts
 * null, and a Cancel flag that starts false.
 */
using System;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Controls
{
    /// <summary>
    /// Arguments for DesignDrawings selection feature in Link Drawing To Road dialog
    /// </summary>
    public class LinkDrawingToRoadEventArgs : EventArgs
    {
        public CPGraphDoc   DrawingDoc      {get; private set;}
        public CPDTM        DTM             {get; private set;}
        public CPGraphDocPointsCloud PointCloudDoc { get; set; }
        public bool         Cancel          {get; set;}

        public LinkDrawingToRoadEventArgs(CPGraphDoc drawingDoc, CPDTM dtm)
        {
            this.DrawingDoc = drawingDoc;
            this.DTM        = dtm;
            this.PointCloudDoc = null;
            this.Cancel     = false;
        }
    }
}
