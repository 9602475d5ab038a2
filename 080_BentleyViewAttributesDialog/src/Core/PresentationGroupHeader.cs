/*
 * Group panel header that, while its panel is expanded, offers two indicators for switching the
 * panel's content between icon and list layout. Both the tooltip and the mouse-up handling ask the
 * parent panel's renderer whether the pointer is over the icon or the list indicator. Over one of
 * them, the header shows the matching localized tooltip, and a click sets the panel's layout mode.
 * Otherwise the base header behavior applies.
 */
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.ViewAttributesDialog.Core
{
    #region Presentation group header control class definition

    /// <summary>
    /// Derives from the GroupHeader class
    /// </summary>
    internal sealed class PresentationGroupHeader : GroupHeader
    {
        #region Constructors

        public PresentationGroupHeader( GroupPanel parentGroupPanel, string title, Bitmap icon ) :
            base( parentGroupPanel, title, icon )
        {
            //empty body, initialization done in base class
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A strongly-typed accessor for the base parent group panel. 
        /// </summary>
        /// <value>Parent group panel.</value>
        public PresentationGroupPanel TypedParentGroupPanel
        {
            get
            {
                // The cast throws InvalidCastException if the header's parent is not a
                // PresentationGroupPanel; the tooltip and click handling below depend on it.
                return (PresentationGroupPanel)base.ParentGroupPanel;
            }
        }

        #endregion

        #region Overridden properties and methods

        /// <summary>
        /// Gets the tooltip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        protected override string ToolTipText
        {
            get
            {
                string toolTipText = base.ToolTipText;

                // The icon indicator is checked first, so if the renderer reports the pointer over
                // both, the icon tooltip wins.
                if ( this.TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderIconIndicator( this ) )
                {
                    toolTipText = Utils.GetLocalizedString( "TOOLTIP_IconLayoutMode" );
                }
                else if ( this.TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderListIndicator( this ) )
                {
                    toolTipText = Utils.GetLocalizedString( "TOOLTIP_ListLayoutMode" );
                }

                return toolTipText;
            }
        }

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.OnMouseUp(MouseEventArgs)"/> for more details.
        /// </summary>
        /// <param name="args"></param>
        protected override sealed void OnMouseUp( MouseEventArgs args )
        {
            // Indicators are acted on only while the panel is expanded; in any other display state
            // the click goes straight to the base handler.
            if ( GroupDisplayState.Expanded != this.ParentGroupPanel.DisplayState )
            {
                base.OnMouseUp( args );
                return;
            }

            if ( this.TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderIconIndicator( this ) )
            {
                this.TypedParentGroupPanel.ContentLayoutMode = PresentationGroupPanel.LayoutMode.Icon;
                // Repaints the header after the layout mode changes.
                this.Invalidate();
            }
            else if ( this.TypedParentGroupPanel.TypedRenderer.IsMouseOverHeaderListIndicator( this ) )
            {
                this.TypedParentGroupPanel.ContentLayoutMode = PresentationGroupPanel.LayoutMode.List;
                this.Invalidate();
            }
            else
            {
                // A click away from both indicators keeps the base header behavior.
                base.OnMouseUp( args );
            }
        }

        #endregion
    }

    #endregion
}
