/*
 * Extends the panel layout with one engine configuration for a single view, and stores that
 * configuration in the stream after the panel data. SerializeIn reads the panel fields through the
 * base and then the configuration, mirroring SerializeOut.
 */
using System;
using Janus.Windows.UI.Dock;
using CPEngineControl.OpenGL;
using CPEngineControl;

namespace CPGraphic.Document.Structure
{
    /// <summary>
    /// Stores the information of a View panel layout
    /// </summary>
    public class CPViewStructure : CPPanelStructure
    {
        private CPOpenGLConfig _EngineConfig;
        public CPOpenGLConfig EngineConfig
        {
            get { return _EngineConfig; }
            set { _EngineConfig = value; }
        }

        /// <summary>
        /// Constructor for make null structures
        /// </summary>
        public CPViewStructure()
        {
            // Each default structure gets its own new configuration, which SerializeOut then
            // writes after the panel data.
            EngineConfig = new CPOpenGLConfig(1);
        }

        public CPViewStructure(UIPanel parent, CPOpenGLConfig cfg) : base(parent)
        {
            // The given configuration object is kept, not copied, so later changes made through
            // the caller's reference show in this structure.
            EngineConfig = cfg;
        }

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                // A fresh configuration replaces the current one before reading, so an object
                // passed in earlier is not altered by the read.
                EngineConfig = new CPOpenGLConfig(1);
                EngineConfig.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            EngineConfig.SerializeOut(binStream);
        }
    }

}
