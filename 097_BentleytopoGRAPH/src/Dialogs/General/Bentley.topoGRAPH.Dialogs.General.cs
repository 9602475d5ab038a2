/*
 * A delegate signature taking a sender and ShowPropertiesEventArgs.
 */
namespace Bentley.topoGRAPH.Dialogs.General {
    public delegate void ShowPropertiesEventHandler(object sender, ShowPropertiesEventArgs e);
}
