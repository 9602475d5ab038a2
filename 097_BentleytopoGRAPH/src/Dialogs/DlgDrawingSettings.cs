/*
 * Shows a tabbed dialog for drawing and georeferencing settings. The constructor uses its flags to
 * choose which settings objects to expose, and leaving a property null hides its tab. Load calls
 * SetPropertyGrid, which puts a property grid on each tab that has an object and removes the
 * others, then builds the caption from the type of the settings' parent. Restore default replaces
 * the selected tab's object with one built from the defaults, pushes the result to the graph view
 * when there is one, and rebuilds the grids. The public properties hold the objects the grids
 * edit, so the caller can read them after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.PropertyGrids.Settings;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.UI.Tab;

namespace Bentley.topoGRAPH.Dialogs
{
	public partial class DlgDrawingSettings : DlgParent
	{
		private PGDrawingSettings pgSettings;
		private PGModelSettings graphicViewSettings;
		private PGGeoReferenceSettings geoRefSettings;
        private CPGraphView graphView;

		/// <summary>
		/// When true the drawing tab hosts PGDrawingSettings, otherwise PGModelSettings; the flag
		/// also chooses the caption suffix in Load.
		/// </summary>
		private bool ShowGraphicView = true;

		#region Properties

		private CPSettings Settings { get; set; }
		private CPSettings DefaultSettings { get; set; }

		public CPDrawingSettings DrawingSettings { get; set; }

		public CPGeoReferenceSettings GeoRefSettings { get; set; }

		#endregion

		public DlgDrawingSettings( CPSettings settings, CPSettings defaultSettings, CPGraphView graphView, bool bShowDrawing, bool bShowGeoreference, bool bShowGraphicView )
		{
			InitializeComponent();

			DefaultSettings = defaultSettings;

			Settings = settings;
			// Both the drawing page and the graphic-view page use the drawing object, so either
			// flag keeps it; null here makes SetPropertyGrid remove the drawing tab.
			if( bShowDrawing || bShowGraphicView )
			{
				DrawingSettings = settings.DrawingSettings;
			}
			else
			{
				DrawingSettings = null;
			}

			if( bShowGeoreference )
			{
				GeoRefSettings = settings.GeoRefSettings;
			}
			else
			{
				GeoRefSettings = null;
			}

			ShowGraphicView = bShowGraphicView;

			this.graphView = graphView;
		}

		private void DlgDrawingSettings_Load( object sender, EventArgs e )
		{
			SetPropertyGrid();

			string tmpText = ( ShowGraphicView ) ? CPTG3DStrings.GraphicViewSettings : CPTG3DStrings.String109;

			if( Settings.Parent is CPProjectDoc )
			{
				this.Text = CPTG3DStrings.Project + " '" + ( Settings.Parent as CPProjectDoc ).Name + "'  - " + tmpText;
			}
			else if( Settings.Parent is CPGraphDoc )
			{
				this.Text = CPTG3DStrings.String95 + " '" + ( Settings.Parent as CPGraphDoc ).Name + "' - " + tmpText;
			}
			else
			{
				this.Text = CPTG3DStrings.String96 + " - " + tmpText;
			}
		}

		private void SetPropertyGrid()
		{
			// The tab is cleared first because the restore-default handler calls this method again
			// after replacing the settings objects, so the old grid is dropped before the new one
			// is added.
			pageDrawing.Controls.Clear();
			if( DrawingSettings != null )
			{
				if( ShowGraphicView )
				{
					pgSettings = new PGDrawingSettings( AppCfg.Instance.AppSettings, DrawingSettings, graphView, DefaultSettings.DrawingSettings );
					pageDrawing.Controls.Add( pgSettings );
				}
				else
				{
                    graphicViewSettings = new PGModelSettings(AppCfg.Instance.AppSettings, DrawingSettings, graphView, DefaultSettings.DrawingSettings);
                    pageDrawing.Controls.Add(graphicViewSettings);
				}
			}
			else
			{
				tabPages.TabPages.Remove( pageDrawing );
			}

			pageGeoreferencing.Controls.Clear();
			if( GeoRefSettings != null )
			{
				geoRefSettings = new PGGeoReferenceSettings( AppCfg.Instance.AppSettings, GeoRefSettings, graphView, DefaultSettings.GeoRefSettings );
				pageGeoreferencing.Controls.Add( geoRefSettings );
			}
			else
			{
				tabPages.TabPages.Remove( pageGeoreferencing );
			}
		}

		private void btRestoreDefault_Click( object sender, EventArgs e )
		{
			if( CPUserMessage.ShowQuestion( CPTG3DStrings.String101, "", null ) == System.Windows.Forms.DialogResult.No )
			{
				return;
			}

			// Only the selected tab is reset; with the georeferencing tab selected, for example,
			// the drawing object is left unchanged.
			if( DrawingSettings != null && tabPages.SelectedTab == pageDrawing )
			{
				DrawingSettings = new CPDrawingSettings( DrawingSettings.ParentSettings, DefaultSettings.DrawingSettings );

				if( pgSettings != null )
				{
					pgSettings.DefaultObject = DrawingSettings;
				}
			}

			if( GeoRefSettings != null && tabPages.SelectedTab == pageGeoreferencing )
			{
				GeoRefSettings = new CPGeoReferenceSettings( GeoRefSettings.ParentSettings, DefaultSettings.GeoRefSettings );

				if( geoRefSettings != null )
				{
					geoRefSettings.DefaultObject = GeoRefSettings;
				}
			}

			if( graphView != null )
			{
				// A null property means its tab was hidden, so the document keeps its current
				// object for that part.
				graphView.GraphDoc.Settings.DrawingSettings = DrawingSettings ?? graphView.GraphDoc.Settings.DrawingSettings;
				graphView.GraphDoc.Settings.GeoRefSettings = GeoRefSettings ?? graphView.GraphDoc.Settings.GeoRefSettings;
				graphView.SetOptions( graphView.GraphDoc.Settings, true );
			}

			SetPropertyGrid();
		}

		private void btOk_Click( object sender, EventArgs e )
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}
	}
}
