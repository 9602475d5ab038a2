using SysaNix;
using CPGraphic.Symbol;
using System;
using System.IO;

namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Class <c>CPCoordinatesSettings</c> define the settings for the 'Importa Coordenadas' process
    /// </summary>
    public class CPCoordinatesSettings : SysaNix.CPObject
    {
        /// <summary>
        /// parentObject must be non-null and already linked to its own parent settings, because
        /// both branches reach ParentSettings.ParentSettings.DrawingSettings.
        /// </summary>
        public CPCoordinatesSettings(CPSurveyingSettings parentObject, CPCoordinatesSettings settings = null)
        : base(ObjectType.Undefined, 1)
        {
            ParentSettings = parentObject;
            //if null, create a default object for handlers
            if (settings != null)
            {
                CoordinatePoint = new CPPointProperties(settings.CoordinatePoint, ParentSettings.ParentSettings.DrawingSettings);
            }
            else
            {
                // The default coordinate point uses a fixed symbol, found by id in the drawing
                // symbol collection, drawn in green with a size of 1.
                CPSymbol centralPointSymbol = ParentSettings.ParentSettings.DrawingSettings.SymbolCollection.Get(new Guid("1cdaa6b0-8046-4e9a-b042-0bf38deb648d"));
                CoordinatePoint = new CPPointProperties(centralPointSymbol, System.Drawing.Color.Green, 1, true, false, false);
            }
        }

        /// <summary>
        /// Parent surveying settings
        /// </summary>
        public CPSurveyingSettings ParentSettings
        {
            get { return (CPSurveyingSettings)Parent; }
            private set { Parent = value; }
        }

        /// <summary>
        /// Printing scale
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// Settings for the coordinate point
        /// </summary>
        public CPPointProperties CoordinatePoint { get; set; }

        /// <summary>
        /// Serialize in
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == Versions.V1)
            {
                // The symbol collection is passed so the stored symbol reference can be resolved;
                // Scale is neither written nor read.
                CoordinatePoint.SerializeIn(binStream, ParentSettings.ParentSettings.DrawingSettings.SymbolCollection);
            }
        }

        /// <summary>
        /// Serialize out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            CoordinatePoint.SerializeOut(binStream);
        }
    }
}
