using System;
using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.InteropServices;
using Bentley.Ustn;
using TortaTix.Point;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using System.Drawing;
using Bentley.DTM.Element;
using SysaNix;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;

namespace Bentley.topoGRAPH.Core
{
    public partial class Utilities
    {
        /// <summary>
        /// Copies a string into a newly allocated, null-terminated wchar_t buffer.
        /// </summary>
        /// <param name="input">String to convert.</param>
        /// <returns>wchar_t pointer.</returns>
        public unsafe static char*  WCharFromString(string input)
        {
            // Buffer sized to the input plus terminator, allocated with malloc; the caller owns it
            // and must release it with the matching free.
            var str = (char*) malloc((uint)(input.Length + 1) * sizeof (char));

            // Marshal the string to unmanaged memory, then copy it into the buffer.
            IntPtr ip = Marshal.StringToCoTaskMemUni(input);

            try
            {
                // Copies input.Length characters. The terminator below is written at input.Length,
                // the last slot of the buffer.
                wcsncpy_s(str, (uint)input.Length + 1, (char*)ip.ToPointer(), (uint)input.Length);
                *(str + input.Length) = '\0'; // ALWAYS null terminate the string!
            }
            finally
            {
                Marshal.FreeCoTaskMem(ip);
            }

            // Done!
            return str;
        }

        /// <summary>
        /// Converts a color to an MSUInt32 equivalent.
        /// </summary>
        /// <param name="color">Color to convert.</param>
        /// <returns>MSUInt32 representation of said color.</returns>
        public static uint ColorFromSystem(ITGModel model, Color color)
        {
            // Alpha is passed through unchanged; the model decides how the colour maps to its
            // colour table.
            return ColorFromRGBA(model, color.R, color.G, color.B, color.A);
        }

        public unsafe static uint ColorFromRGBA(ITGModel model, byte red, byte green, byte blue, byte alpha)
        {
            return ColorFromRGBA(model.GetModelRef(), red, green, blue, alpha);
        }

        public unsafe static DTMElement DTMElementFromElement(Bentley.Interop.MicroStationDGN.Element elem)
        {
            // The element ID is cast to int before being widened to ulong, so IDs above
            // int.MaxValue do not round-trip.
            var elementId = (int)elem.ID;
            var modelRef = Bentley.Internal.MicroStation.ModelReference.FromHandle(elem.ModelReference.MdlModelRefP());
            var modelRefIntPtr = modelRef.DgnModelRefIntPtr;
            return DTMElement.FromElement(Bentley.Internal.MicroStation.Elements.Element.FromElementID((ulong)elementId, modelRefIntPtr));
        }

        public unsafe static TElement GetManagedElementFromID<TElement>(DgnModelRef* modelRef, uint theElementId)
            where TElement : Element
        {
            var modelRefPtr = new IntPtr(modelRef);
            // The cast throws InvalidCastException if the element found is not a TElement.
            return (TElement)Element.FromElementID(theElementId, modelRefPtr);
        }

        public unsafe static Bentley.Interop.MicroStationDGN.ModelReference GetInteropModelReference(ModelReference modelReference)
        {
            return Bentley.MicroStation.InteropServices.Utilities.ComApp.MdlGetModelReferenceFromModelRefP(modelReference.DgnModelRefPtr);
        }

        public static void SetActiveLevel(uint levelID)
        {
            mdlLevel_setActive(levelID);
        }

        public unsafe static void SetLevelVisibility(ITGModel model, uint levelID, [MarshalAsAttribute(UnmanagedType.U1)] bool visible)
        {
            mdlLevel_setDisplay(model.GetModelRef(), levelID, visible ? 1 : 0);
            // Rewriting the level table makes the display change persist in the model's level
            // table.
            mdlLevelTable_rewrite(model.GetModelRef());
        }

        internal unsafe static double ConvertMasterUnitsToUors(double masterUnits, DgnModelRef* modelRef)
        {
            // A null model reference falls back to the active model's unit conversion.
            if (modelRef != null)
            {
                // Example: with 10000 UORs per master unit, 2.5 master units gives 25000 UORs.
                return mdlModelRef_getUorPerMaster(modelRef) * masterUnits;
            }
            else
            {
                return mdlCnv_masterUnitsToUors(masterUnits);
            }
        }

        public unsafe static double ConvertMasterUnitsToUors(double masterUnits, ITGModel model)
        {
            return ConvertMasterUnitsToUors(masterUnits, model.GetModelRef());
        }

        internal unsafe static _dPoint3d ConvertToDPoint3d(CPPoint3D point, DgnModelRef* modelRef)
        {
            return Utilities.ConvertToDPoint3d(point.X, point.Y, point.Z, modelRef);
        }

        internal unsafe static _dPoint3d ConvertToDPoint3d(CPPoint2D point, DgnModelRef* modelRef)
        {
            return ConvertToDPoint3d(point.X, point.Y, 0, modelRef);
        }

        /// <summary>
        /// Gets the bounds of a shape from an array of _dPoint3d.
        /// </summary>
        /// <param name="points">Points to process.</param>
        /// <param name="numPoints">Number of points in the array.</param>
        /// <param name="left">Leftmost bounds.</param>
        /// <param name="right">Rightmost bounds.</param>
        /// <param name="bottom">Bottom bounds.</param>
        /// <param name="top">Top bounds.</param>
        internal unsafe static void GetBoundsFromShape(_dPoint3d* points, int numPoints, double* left, double* right, double* bottom, double* top)
        {
            // With zero points the four outputs are left untouched, so callers must initialise
            // them.
            if (numPoints > 0)
            {
                *right = (*points).x;
                *left = (*points).x;
                *top = (*points).y;
                *bottom = (*points).y;

                if (numPoints > 1)
                {
                    _dPoint3d* point = points + 1;

                    // Runs numPoints - 1 times, visiting every point after the first, which
                    // already seeded the bounds.
                    for (uint i = (uint)numPoints - 1; i > 0; --i)
                    {
                        *left = point->x < *left ? point->x : *left;
                        *right = point->x > *right ? point->x : *right;
                        *bottom = point->y < *bottom ? point->y : *bottom;
                        *top = point->y > *top ? point->y : *top;

                        // Go to the next point.
                        point = point + 1;
                    }
                }
            }
        }

        internal unsafe static double ConvertUorsToMasterUnits(double uors, DgnModelRef* modelRef)
        {
            if (modelRef != null)
            {
                // Inverse of ConvertMasterUnitsToUors: 25000 UORs at 10000 per master unit gives
                // 2.5.
                return uors / mdlModelRef_getUorPerMaster(modelRef);
            }
            else
            {
                return mdlCnv_uorsToMasterUnits(uors);
            }
        }
    }
}
