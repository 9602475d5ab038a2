/*
 * Declares only the handler signature for projection or view changes, a sender plus plain
 * EventArgs.
 */
using System;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using System.Windows.Forms;
using OpenTK;
using TortaTix.Point;
using SysaNix;
using TortaTix.PointCloud;
using CPEngineControl.Drawable;
using CPEngineControl.OpenGL.Solids;
using CPEngineControl.Events;
using CPEngineControl.Interfaces;

namespace CPEngineControl.OpenGL
{
    public delegate void ProjectionViewChangedEvent(object sender, EventArgs eventArgs);
}
