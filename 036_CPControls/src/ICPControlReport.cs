using System;
using System.Drawing;
using System.IO;
using TortaTix.Point;

namespace CPControls
{
    /// <summary>
    /// A header or footer element with position, size and binary persistence.
    /// </summary>
    public interface ICPControlReport
    {
        /// <summary>
        /// Defines the serializable object version 
        /// </summary>
        int Version { get; set; }

        /// <summary>
        /// False if control cannot be moved
        /// </summary>
        bool IsMoveable { get; set; }
        
        /// <summary>
        /// Those control can have different behaviour depending if the move is Horzontal or Vertical
        /// </summary>
        ControlReportMoveDirection MoveDirection { get; set; }

        /// <summary>
        /// Draw Control on Header/Footer
        /// </summary>
        ControlReportSection ReportSection { get; set; }

        /// <summary>
        /// Map values of Point 
        /// </summary>
        CPPoint2D ControlPosition { get; set; }

        /// <summary>
        /// Width and height are floats in the same units as ControlPosition.
        /// </summary>
        float ControlWidth { get; set; }

        float ControlHeight { get; set; }

        ControlReportType ControlType { get; set; }

        /// <summary>
        /// Binary input method
        /// </summary>
        /// <param name="binStream"></param>
        void SerializeIn(BinaryReader binStream);

        /// <summary>
        /// Binary output method
        /// </summary>
        /// <param name="binStream"></param>
        void SerializeOut(BinaryWriter binStream);
    }
}
