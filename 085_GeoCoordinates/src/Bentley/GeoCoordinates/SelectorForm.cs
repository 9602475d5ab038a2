/*
 * Wraps a GCSSelectionPanel in a modal Adapter form for choosing a coordinate system. It also acts
 * as the panel's host-form provider, through which the panel asks for its property and editing
 * dialogs. The constructor builds the form without attaching it. ShowDialog attaches the form to
 * the add-in and shows it, and SelectedGCS and SaveFavorites then go through the panel. Each
 * Get...Form method returns a new modal Adapter with its own name, localized title and help topic,
 * some with a fixed size. ShowModal attaches such a form before showing it, and Dispose releases
 * the main form.
 */
using System;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.GeoCoordinates
    {
    public class SelectorForm : IHostFormProvider2, IDisposable
        {
        /// <summary>
        /// The panel that holds the selection. SelectedGCS and SaveFavorites both read from or act
        /// on it.
        /// </summary>
        GCSSelectionPanel m_selectionPanel;
        Adapter m_form;

        /// <summary>
        /// Passes a coordinate system only when it reports that it can be written as GeoTIFF keys.
        /// gcs must not be null, because it is dereferenced.
        /// </summary>
        public static Boolean OnlyGeoTiffSaveable (BaseGeoCoordinateSystem gcs)
            {
            return gcs.CanSaveToGeoTiffKeys ();
            }

        public SelectorForm (string title, BaseGeoCoordinateSystem initialCoordSys, String favoritesFileList,
                                Boolean allowOrganizationFileModification, Boolean allowUserLibraryModification, System.Windows.Forms.ImageList imageList, GCSFilterDelegate gcsFilter, String userOrganizationName)
            {
            m_form = new Bentley.MicroStation.WinForms.Adapter();
            // Passes this object as the host-form provider, along with a new SearchSettingsSaver
            // through which the panel can keep its column order and widths.
            m_selectionPanel = new GCSSelectionPanel (initialCoordSys, favoritesFileList, m_form, imageList, true, 
                                allowOrganizationFileModification, allowUserLibraryModification, this, gcsFilter, new SearchSettingsSaver());
            m_selectionPanel.Dock = DockStyle.Fill;
            m_selectionPanel.UserOrganizationName = userOrganizationName;

            m_form.Modal = true;
            m_form.Name = "GCSDialog";
            m_form.Text = title;
            m_form.SuspendLayout();
            m_form.Controls.Add (m_selectionPanel);
            m_form.Size = new System.Drawing.Size (750, 700);
            m_form.ResumeLayout ();
            // The help topic differs per dialog. Each form here reads a different configuration
            // variable for its tag.
            m_form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_GCSSELECT"));
            }

        public BaseGeoCoordinateSystem SelectedGCS
            {
            // Reads the panel's current selection each time it is called. Nothing here caches the
            // value.
            get { return m_selectionPanel.SelectedGCS; }
            }

        public void SaveFavorites ()
            {
            m_selectionPanel.WriteOrganizationFiles ();
            }

        public DialogResult ShowDialog ()
            {
            // Attaching happens at show time, not in the constructor, and is repeated on every
            // call.
            m_form.AttachAsTopLevelForm (GCSAddIn.Instance, true, m_form.Name);
            return m_form.ShowDialog ();
            }

        private void DisposeForm ()
            {
            // The null check covers disposal of an instance whose constructor threw before m_form
            // was assigned.
            if (null != m_form)
                m_form.Dispose ();
            }

        #region IHostFormProvider2 Members

        /// <summary>
        /// Each call creates a new form that is not yet attached. The caller owns it, and passing
        /// it to ShowModal is what attaches it to the add-in.
        /// </summary>
        public virtual Form GetEditPropertiesForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "EditGCS";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("EditGCS");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_GCSEDITPROP"));
            return form;
            }

        public virtual Form GetShowPropertiesForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "GCSProperties";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("GCSProperties");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_GCSSHOWPROP"));
            return form;
            }

        public virtual Form GetGroupPropertiesForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "GCSGroupProperties";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("GCSGroupProperties");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_GCSGROUPPROP"));
            return form;
            }

        public virtual Form GetEditDatumsForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "EditDatums";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("EditDatums");

            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_EDITDATUMS"));
            // Fixed size of 470 by 480 pixels. The edit-datum, edit-ellipsoids and edit-ellipsoid
            // forms below each set their own size, while the first three forms keep the default
            // size.
            form.Size = new System.Drawing.Size (470, 480);
            return form;
            }

        public virtual Form GetEditDatumForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "EditDatum";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("EditDatum");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_EDITDATUM"));
            form.Size = new System.Drawing.Size (420, 480);
            return form;
            }

        public virtual Form GetEditEllipsoidsForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "EditEllipsoids";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("EditEllipsoids");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_EDITELLIPSOIDS"));
            form.Size = new System.Drawing.Size (470, 360);
            return form;
            }

        public virtual Form GetEditEllipsoidForm ()
            {
            Adapter form = new Adapter();
            form.Modal = true;
            form.Name = "EditEllipsoid";
            form.Text = GeoCoordinateLocalization.GetLocalizedString ("EditEllipsoid");
            form.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_EDITELLIPSOID"));
            form.Size = new System.Drawing.Size (420, 280);
            return form;
            }

        public virtual DialogResult ShowModal (Form form)
            {
            // A form that is not an Adapter is shown as a plain modal dialog, without being
            // attached to the add-in.
            Adapter adapter = form as Adapter;
            if (null != adapter)
                adapter.AttachAsTopLevelForm (GCSAddIn.Instance, true, form.Name);
            return form.ShowDialog ();
            }

        #endregion

        /// <summary>
        /// Only the disposing path releases the form. With false, nothing is done.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
            {
            if (disposing)
                DisposeForm();
            }

        #region IDisposable Members

        public void Dispose ()
            {
            Dispose (true);
            // Suppressing finalization tells the runtime the object is already cleaned up.
            GC.SuppressFinalize (this);
            }

        #endregion
        }
    }
