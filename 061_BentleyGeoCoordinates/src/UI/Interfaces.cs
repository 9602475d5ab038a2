using System;
using System.Windows.Forms;

namespace Bentley.GeoCoordinates
    {
    /// <summary>Chooses which coordinate systems a selection panel offers; true keeps the system.</summary>
    public delegate bool GCSFilterDelegate (BaseGeoCoordinateSystem gcs);

    /// <summary>
    /// Supplies the host's empty forms that the selection panel fills for its sub-dialogs, and shows them.
    /// </summary>
    public interface IHostFormProvider2
        {
        Form GetEditPropertiesForm ();
        Form GetShowPropertiesForm ();
        Form GetGroupPropertiesForm ();
        Form GetEditDatumsForm ();
        Form GetEditDatumForm ();
        Form GetEditEllipsoidsForm ();
        Form GetEditEllipsoidForm ();
        DialogResult ShowModal (Form form);
        }

    /// <summary>Keeps the column order and widths of the selection panel's search results between sessions.</summary>
    public interface ISearchSettingsSaver
        {
        void ReadState ();
        void SaveState ();
        Int32[] GetColumnOrder ();
        Int32[] GetColumnWidths ();
        void SaveColumnOrder (Int32[] columnOrder);
        void SaveColumnWidths (Int32[] columnWidths);
        }
    }
