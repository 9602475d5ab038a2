/*
 * Defines two kinds of row for multi-column list boxes. NamedViewListItem holds a native
 * named-view pointer and spreads a status icon, view name, model type icon and model name over
 * four columns. ModelListItem shows a model's type icon, dimension icon and name over three
 * columns. Each property reads or writes a fixed column slot of the base item's Images,
 * ToolTipStrings or DisplayLabels. NamedViewListItem follows the dispose pattern, so
 * CleanupNamedView runs through either Dispose or the finalizer.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.UI.Controls.WinForms;

using Bentley.MicroStation.WinForms;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.WinForms;
using static Bentley.Internal.MicroStation.Settings;
using Bentley.Internal.MicroStation.Collections;

using MicroStationApplication   = Bentley.Interop.MicroStationDGN.Application;

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
    {
    internal sealed partial class NamedViewListItem : MultiColumnListBoxItem, System.IDisposable
        {
        unsafe private Bentley.Ustn.INamedView* m_namedView;

        /// <summary>
        /// Returns the stored pointer itself, not a copy of the named view it points to.
        /// </summary>
        public unsafe Bentley.Ustn.INamedView* NamedView
            {
            get
                {
                return  m_namedView;
                }
            }

        /// <summary>
        /// Column 0 holds the status icon and its tooltip.
        /// </summary>
        public Image NamedViewStatusIcon
            {
            get
                {
                return  Images[0];
                }

            set
                {
                Images[0]   = value;
                }
            }

        public String NamedViewStatusIconToolTipString
            {
            get
                {
                return  ToolTipStrings[0];
                }

            set
                {
                ToolTipStrings[0]   = value;
                }
            }

        /// <summary>
        /// Column 1 is the text column for the view name. Columns 2 and 3 hold the model type icon
        /// and the model name with their tooltips.
        /// </summary>
        public String NamedViewName
            {
            get
                {
                return  DisplayLabels[1];
                }

            set
                {
                DisplayLabels[1]    = value;
                }
            }

        public Image ModelTypeIcon
            {
            get
                {
                return  Images[2];
                }

            set
                {
                Images[2]   = value;
                }
            }

        public String ModelTypeIconToolTipString
            {
            get
                {
                return  ToolTipStrings[2];
                }

            set
                {
                ToolTipStrings[2]   = value;
                }
            }

        public String ModelName
            {
            get
                {
                return  DisplayLabels[3];
                }

            set
                {
                DisplayLabels[3]    = value;
                }
            }

        public String ModelNameToolTipString
            {
            get
                {
                return  ToolTipStrings[3];
                }

            set
                {
                ToolTipStrings[3]   = value;
                }
            }

        /// <summary>
        /// base(4) gives the item the four columns that the properties index 0 through 3. The
        /// pointer and the status are handed to SetNamedView.
        /// </summary>
        public unsafe NamedViewListItem(Bentley.Ustn.INamedView* namedView, NamedViewStatus namedViewStatus) : base(4)
            {
            SetNamedView(namedView, namedViewStatus);
            }

        ~NamedViewListItem()
            {
            Dispose(false);
            }

        unsafe private void EmergencyCleanup()
            {
            CleanupNamedView();
            }

        /// <summary>
        /// Both branches end in CleanupNamedView: the disposing path goes through EmergencyCleanup,
        /// and the finalizer path calls it directly.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                EmergencyCleanup();
            else
                CleanupNamedView();
            }

        /// <summary>
        /// Suppressing finalization after cleanup keeps the finalizer from running CleanupNamedView
        /// a second time.
        /// </summary>
        public sealed override void Dispose()
            {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            }
        }

    internal sealed class ModelListItem : MultiColumnListBoxItem
        {
        public String ModelName
            {
            get
                {
                return  DisplayLabels[2];
                }

            set
                {
                DisplayLabels[2]    = value;
                }
            }

        public Image ModelTypeIcon
            {
            get
                {
                return  Images[0];
                }

            set
                {
                Images[0]   = value;
                }
            }

        public Image ModelDimensionIcon
            {
            get
                {
                return  Images[1];
                }

            set
                {
                Images[1]   = value;
                }
            }

        /// <summary>
        /// base(3) gives three columns: icons in columns 0 and 1, and the model name as text in
        /// column 2.
        /// </summary>
        public ModelListItem(String modelName, Image modelTypeIcon, Image modelDimensionIcon) : base(3)
            {
            ModelName           = modelName;
            ModelTypeIcon       = modelTypeIcon;
            ModelDimensionIcon  = modelDimensionIcon;
            }
        }
    }
