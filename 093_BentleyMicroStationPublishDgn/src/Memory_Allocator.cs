/*
 * Declares one delegate type, for handlers that receive a sender and
 * ValidPackageSettingsEventArgs.
 */
namespace Bentley.MicroStation.PublishDgn
{
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using Bentley.Interop.MicroStationDGN;
    using Bentley.DGNECPlugin.Common;

    using global::PublishDgn.Interfaces.Transformation;

    /// <summary>
    /// Follows the usual .NET event pattern: the sender object comes first, then the arguments.
    /// </summary>
    public delegate void ValidPackageSettingsEventHandler(object sender, ValidPackageSettingsEventArgs e);
}
