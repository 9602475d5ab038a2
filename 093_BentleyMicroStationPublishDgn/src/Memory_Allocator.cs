namespace Bentley.MicroStation.PublishDgn
{
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using Bentley.Interop.MicroStationDGN;
    using Bentley.MicroStation.Interfaces;
    using Bentley.EC.Persistence.CachedInstance.Selection;
    using Bentley.DGNECPlugin.DetailingSymbolECPlugin;
    using Bentley.DGNECPlugin.Common;
    using Bentley.MicroStation.PublishDgn.UI;

    using global::PublishDgn.Interfaces.Transformation;
    using Bentley.Publish;

    /// <summary>
    /// Delegate for handlers that receive ValidPackageSettingsEventArgs, taking the sender and
    /// those event arguments like the other handler delegates.
    /// </summary>
    public delegate void ValidPackageSettingsEventHandler(object sender, ValidPackageSettingsEventArgs e);
}
