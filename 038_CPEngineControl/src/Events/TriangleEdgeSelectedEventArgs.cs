/*
 * Names an edge on a graphic object by two UInt32 values, V1 and V2; unlike the other event
 * argument types here, it does not derive from EventArgs.
 */
using CPEngineControl.Interfaces;
using System;

namespace CPEngineControl.Events
{
    public class TriangleEdgeSelectedEventArgs
    {
        //******************************************
        // public properties
        //******************************************
        public IGraphicObject GraphicObject { get; private set; }

        public UInt32 V1 { get; private set; }

        public UInt32 V2 { get; private set; }

        //******************************************
        //  constructor methods
        //******************************************
        public TriangleEdgeSelectedEventArgs(IGraphicObject obj, UInt32 v1, UInt32 v2)
        {
            GraphicObject = obj;
            V1 = v1;
            V2 = v2;
        }
    }
}
