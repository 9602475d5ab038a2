using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.Ustn;
using Bentley.ViewAttributesDialog.DynamicViewSettings;
using Environment = System.Environment;
namespace Bentley.ViewAttributesDialog.Core
{
    internal sealed unsafe partial class PresentationGroupPanel : CoreViewAttributesGroupPanel
    {
        /// <summary>
        /// Selects how ConfigureLayout arranges the controls; the name of the current value is
        /// written into the persisted settings string by OnLastSaveSettingsChance.
        /// </summary>
        internal enum LayoutMode
        {
            Icon,
            List
        }

        /// <summary>
        /// Set only at the end of CreateControls; ConfigureLayout and the ContentLayoutMode setter
        /// rely on it to avoid laying out controls that do not exist yet.
        /// </summary>
        private bool m_wereControlsCreated;
        /// <summary>
        /// While true, OnUseViewFlagsCheckBoxCheckStateChanged ignores check-state changes, so code
        /// that sets the check box does not write the value back into the model refs.
        /// </summary>
        private bool m_suppressChangeProcessing;
        private bool m_suppressViewSynchronization;
        /// <summary>
        /// Lazily filled cache behind MPToolsMDLDescriptor; null means it has not been looked up
        /// yet, or the lookup returned null.
        /// </summary>
        private mdlDesc* m_mpToolsMDLDescriptor;
        /// <summary>
        /// Native memory owned by this panel: allocated and constructed in the constructor,
        /// registered as a display style event handler, and destructed, freed and reset to null in
        /// Cleanup.
        /// </summary>
        private DisplayStyleEventHandlerProxy* m_displayStyleEventHandlerProxy;
        /// <summary>
        /// Environment.TickCount taken when the HUD markers host form lost activation while the
        /// mouse was over the popup button; compared against the double-click time in
        /// OnHudMarkersPopupDropDownClick.
        /// </summary>
        private int m_lastIgnoreRequestTick;
        private Label m_displayStyleComboBoxLabel;
        private ImageComboBox m_displayStyleComboBox;
        private IconToggle m_displayStyleBrowseButton;
        private CheckBox m_useViewFlagsCheckBox;
        private IconToggle m_tbtnACSTriad;
        private IconToggle m_tbtnBackground;
        private IconToggle m_tbtnBoundaryDisplay;
        private IconToggle m_tbtnCamera;
        private IconToggle m_tbtnClipBack;
        private IconToggle m_tbtnClipFront;
        private IconToggle m_tbtnClipVolume;
        private IconToggle m_tbtnConstructions;
        private IconToggle m_tbtnDimensions;
        private IconToggle m_tbtnDataFields;
        private IconToggle m_tbtnDisplayset;
        private IconToggle m_tbtnFastCells;
        private IconToggle m_tbtnFill;
        private IconToggle m_tbtnGrid;
        private IconToggle m_tbtnLevelOverrides;
        private IconToggle m_tbtnLineStyles;
        private IconToggle m_tbtnLineWeights;
        private IconToggle m_tbtnPatterns;
        private IconToggle m_tbtnDefaultLighting;
        private IconToggle m_tbtnTags;
        private IconToggle m_tbtnText;
        private IconToggle m_tbtnTextNodes;
        private IconToggle m_tbtnTransparency;
        private Label m_globalBrightnessSliderLabel;
        private HorizontalScale m_globalBrightnessSlider;
        private PictureBox m_darkerIcon;
        private PictureBox m_lighterIcon;
        /// <summary>
        /// Exists only outside the PowerView context; it is both a member of AllToggles and the
        /// anchor the HUD markers host form is positioned against.
        /// </summary>
        private IconPopup m_hudMarkersPopup;
        /// <summary>
        /// Created on the first drop-down request and then reused; its size is what
        /// OnLastSaveSettingsChance persists once it exists.
        /// </summary>
        private Form m_hudMarkersPopupHostForm;
        /// <summary>
        /// Size given to the host form when it is first created, and the size persisted when the
        /// form was never opened (300 by 200 from the constructor).
        /// </summary>
        private Size m_hudMarkersPopupHostFormSeedSize;
        private HudMarkersPopupPanel m_hudMarkersPopupContent;
        /// <summary>
        /// Set by OnHudMarkersPopupHostFormDeactivate when the deactivating click landed on the
        /// popup button, so the drop-down click that follows closes the picker instead of reopening
        /// it.
        /// </summary>
        private bool m_ignoreNextHudMarkersPopupRequest;

        /// <summary>
        /// Static constructor fills the layout constants; ROW_HEIGHT and VERTICAL_DIVIDER_HEIGHT
        /// are readonly and can only be assigned here.
        /// </summary>
        static PresentationGroupPanel()
        {
            GLOBAL_BRIGHTNESS_ICON_SIZE = 16;
            GLOBAL_BRIGHTNESS_SLIDER_WIDTH = 120;
            MINIMUM_DISPLAY_STYLE_COMBOBOX_WIDTH = 120;

            // Row height is the toggle icon height plus 10, and the vertical divider is 6 shorter;
            // with a 16-pixel icon that gives a row of 26 and a divider of 20.
            int rowHeight = Constants.ToggleButtonIconSize.Height + 10;

            ROW_HEIGHT = rowHeight;
            VERTICAL_DIVIDER_HEIGHT = rowHeight - 6;

            BRIGHTNESS_SCALE_TO_SLIDER = 10000;
            // BRIGHTNESS_SCALE_TO_SLIDER is a double, so this is floating-point division and
            // yields 0.0001, the exact inverse of the forward factor.
            BRIGHTNESS_SCALE_FROM_SLIDER = 1 / BRIGHTNESS_SCALE_TO_SLIDER;
        }

        /// <summary>
        /// Does no control creation; it only sets the default list layout, allocates and registers
        /// the native display style event handler proxy and turns on auto-sizing.
        /// </summary>
        public PresentationGroupPanel() : base()
        {
            try
            {
                SuspendLayout();

                this.m_layoutMode = LayoutMode.List;

                m_mpToolsMDLDescriptor = null;

                // The proxy is built in two steps, raw native allocation followed by construction
                // in that memory, so the memory must be freed by hand if construction throws.
                DisplayStyleEventHandlerProxy* memory = (DisplayStyleEventHandlerProxy*)NativeMethods.Allocate(8U);
                DisplayStyleEventHandlerProxy* proxy;
                bool constructed = false;
                try
                {
                    // A null allocation leaves the proxy null rather than constructing into it;
                    // constructed is set only after the call returns, so the finally block frees
                    // the memory exactly when construction threw.
                    proxy = null != memory ? NativeMethods.ConstructDisplayStyleEventHandlerProxy(memory, this) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed) NativeMethods.Free(memory);
                }
                this.m_displayStyleEventHandlerProxy = proxy;
                m_hudMarkersPopupHostFormSeedSize = new Size(300, 200);

                // Both the content panel and the group auto-size so that the lazily added layout
                // container drives the group's height.
                this.ContentPanel.AutoSize = true;
                this.AutoSize = true;

                ResumeLayout(false);

                // Registration comes last, after the proxy pointer is stored and layout has
                // resumed, so events only arrive once the panel is fully set up.
                NativeMethods.AddDisplayStyleEventHandler((IDisplayStyleEventHandler*)this.m_displayStyleEventHandlerProxy);
            }
            catch
            {
                // Any failure during construction disposes the base control before rethrowing so
                // that a half-built control does not linger.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Builds a new list on every access; in the PowerView context it holds the 14 toggles
        /// created in every context, otherwise 24 items that add the context-only toggles and the
        /// HUD markers popup. Entries are null until CreateControls has run, so every caller checks
        /// each entry for null.
        /// </summary>
        private List<IconToggle> AllToggles
        {
            get
            {
                if (Utils.IsPowerViewContext(GetEditingContext()))
                {
                    return new List<IconToggle>(new IconToggle[]
                    {
                        m_tbtnClipVolume,
                        m_tbtnConstructions,
                        m_tbtnDimensions,
                        m_tbtnFastCells,
                        m_tbtnFill,
                        m_tbtnLevelOverrides,
                        m_tbtnLineStyles,
                        m_tbtnLineWeights,
                        m_tbtnPatterns,
                        m_tbtnDefaultLighting,
                        m_tbtnTags,
                        m_tbtnText,
                        m_tbtnTextNodes,
                        m_tbtnTransparency,
                    });
                }

                return new List<IconToggle>(new IconToggle[]
                {
                    m_tbtnACSTriad,
                    m_tbtnBackground,
                    m_tbtnBoundaryDisplay,
                    m_tbtnCamera,
                    m_tbtnClipBack,
                    m_tbtnClipFront,
                    m_tbtnClipVolume,
                    m_tbtnConstructions,
                    m_tbtnDimensions,
                    m_tbtnDataFields,
                    m_tbtnDisplayset,
                    m_tbtnFastCells,
                    m_tbtnFill,
                    m_tbtnGrid,
                    m_hudMarkersPopup,
                    m_tbtnLevelOverrides,
                    m_tbtnLineStyles,
                    m_tbtnLineWeights,
                    m_tbtnPatterns,
                    m_tbtnDefaultLighting,
                    m_tbtnTags,
                    m_tbtnText,
                    m_tbtnTextNodes,
                    m_tbtnTransparency,
                });
            }
        }

        /// <summary>
        /// Casts the renderer returned by CreateRenderer; the cast throws if the base Renderer is
        /// ever something other than a PresentationGroupPanelRenderer.
        /// </summary>
        public PresentationGroupPanelRenderer TypedRenderer
        {
            get
            {
                return (PresentationGroupPanelRenderer)base.Renderer;
            }
        }

        /// <summary>
        /// Looks up the native descriptor on first use and caches it; a null result is not cached
        /// as found, so the next access tries the lookup again, and the assertion only fires in
        /// debug builds.
        /// </summary>
        private mdlDesc* MPToolsMDLDescriptor
        {
            get
            {
                if (null == m_mpToolsMDLDescriptor)
                {
                    m_mpToolsMDLDescriptor = NativeMethods.render_getMptoolsTaskId();
                    Debug.Assert(null != m_mpToolsMDLDescriptor, "Could not find MDL descriptor for MPTOOLS.");
                }
                return m_mpToolsMDLDescriptor;
            }
        }

        private void DisposeManaged()
        {
            this.Cleanup();
        }

        /// <summary>
        /// Runs on both dispose paths; after it the proxy pointer is null, so the destruct and free
        /// steps are skipped if it runs a second time.
        /// </summary>
        private void Cleanup()
        {
            // Unregisters before destructing and freeing, so native code cannot call into the
            // proxy after its memory is released.
            NativeMethods.RemoveDisplayStyleEventHandler((IDisplayStyleEventHandler*)this.m_displayStyleEventHandlerProxy);
            DisplayStyleEventHandlerProxy* proxy = this.m_displayStyleEventHandlerProxy;
            if (null != proxy)
            {
                NativeMethods.DestructDisplayStyleEventHandlerProxy(proxy);
                NativeMethods.Free(proxy);
                this.m_displayStyleEventHandlerProxy = null;
            }
        }

        /// <summary>
        /// Both branches release the native proxy first and then dispose the base class inside
        /// finally, so the base is disposed even when cleanup throws.
        /// </summary>
        protected sealed override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the non-disposing path only the native proxy is released, since that memory
                // is not reclaimed by the garbage collector.
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        protected sealed override Bentley.UI.Controls.WinForms.GroupPanel.IGroupPanelRenderer CreateRenderer()
        {
            // Every panel shares one renderer instance instead of creating its own.
            return PresentationGroupPanelRenderer.SharedInstance;
        }

        protected sealed override Bentley.UI.Controls.WinForms.GroupPanel.GroupHeader CreateGroupHeader()
        {
            return new PresentationGroupHeader(this, Utils.GetLocalizedString("GROUPNAME_Presentation"), Utils.GetHeaderIcon("RenderView", this));
        }

        /// <summary>
        /// Persists the layout mode and HUD popup size as one string; with the list layout and a
        /// popup never opened this writes "List;HudMarkerPopupSize=300,200".
        /// </summary>
        protected sealed override void OnLastSaveSettingsChance(EventArgs args)
        {
            base.OnLastSaveSettingsChance(args);

            // Uses the live form size once the popup has been opened, so a user resize of the
            // picker is what gets saved.
            Size size = this.m_hudMarkersPopupHostForm != null ? this.m_hudMarkersPopupHostForm.Size : this.m_hudMarkersPopupHostFormSeedSize;

            SetCustomPersistentData(string.Format("{0};HudMarkerPopupSize={1},{2}", ContentLayoutMode.ToString(), size.Width, size.Height));
        }

        protected sealed override void OnVisibleChanged(EventArgs args)
        {
            base.OnVisibleChanged(args);

            // An empty ContentPanel is the signal that the controls were never built; minimized
            // groups are skipped so the work is deferred until content can actually be seen.
            if (this.Visible && GroupDisplayState.MinimizedState != this.DisplayState && 0 == this.ContentPanel.Controls.Count)
            {
                // We're about to display and we haven't done any material control creation yet.
                FullCreateControls();

                // Only the width of the minimum size is replaced; the minimum width depends on
                // measured controls and therefore can only be computed after FullCreateControls.
                ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize,
                                width: ComputeMinimumWidth(),
                                height: Utils.CreateBlankInt());

                // Raised by hand because assigning the content panel's minimum size does not
                // notify listeners of the group itself.
                OnMinimumSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs before the state changes, so it tests the incoming state in args rather than the
        /// current DisplayState; the minimum width is then updated by OnGroupDisplayStateChanged.
        /// </summary>
        protected sealed override void OnGroupDisplayStateChanging(Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangingEventArgs args)
        {
            base.OnGroupDisplayStateChanging(args);

            if (this.Visible && GroupDisplayState.MinimizedState != args.NewDisplayState && 0 == this.ContentPanel.Controls.Count)
            {
                // We're about to display and we haven't done any material control creation yet.
                FullCreateControls();
            }
        }

        /// <summary>
        /// A minimized group gets a minimum width of 0 so its hidden content no longer forces the
        /// container wide; any other state restores the computed width.
        /// </summary>
        protected sealed override void OnGroupDisplayStateChanged(Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedEventArgs args)
        {
            base.OnGroupDisplayStateChanged(args);

            if (GroupDisplayState.MinimizedState == args.NewDisplayState)
            {
                ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize,
                                                             width: 0,
                                                             height: Utils.CreateBlankInt());
            }
            else
            {
                ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize,
                               width: ComputeMinimumWidth(),
                               height: Utils.CreateBlankInt());
            }

            OnMinimumSizeChanged(EventArgs.Empty);
        }

        /// <summary>
        /// These four static fields are assigned in the static constructor; the brightness factors
        /// convert between stored values and slider positions.
        /// </summary>
        private static int MINIMUM_DISPLAY_STYLE_COMBOBOX_WIDTH;
        private static int GLOBAL_BRIGHTNESS_SLIDER_WIDTH;
        private static int GLOBAL_BRIGHTNESS_ICON_SIZE;
        private static double BRIGHTNESS_SCALE_TO_SLIDER;
        private static double BRIGHTNESS_SCALE_FROM_SLIDER;

        /// <summary>
        /// Returns the widest of the control groups that share a row plus the vertical scroll bar
        /// width and a fixed 16 pixels of side padding; it throws for any layout mode other than
        /// Icon or List.
        /// </summary>
        private int ComputeMinimumWidth()
        {
            switch (ContentLayoutMode)
            {
                case LayoutMode.List:

                    {
                        int maximumDisplayStyleLabelWidth = TextRenderer.MeasureText(Utils.GetLocalizedString("ITEMNAME_DisplayStyle"), Control.DefaultFont).Width;
                        int displayStyleBrowseButtonWidth = this.m_displayStyleBrowseButton != null ? this.m_displayStyleBrowseButton.PreferredSize.Width : 0;
                        // Label width, browse button width, 12 pixels of gaps and the 120-pixel
                        // combo minimum; a 70-pixel label with a 24-pixel button gives 70 + 24 +
                        // 12 + 120 = 226.
                        int displayStyleNameControlGroupWidth = maximumDisplayStyleLabelWidth + displayStyleBrowseButtonWidth + 4 * 3 + MINIMUM_DISPLAY_STYLE_COMBOBOX_WIDTH;

                        var useViewFlagsCheckBoxWidth = this.m_useViewFlagsCheckBox != null ? this.m_useViewFlagsCheckBox.PreferredSize.Width : 0;

                        // In the list layout the toggles sit in two columns, so the widest toggle
                        // doubled plus 6 is the table's need; a widest toggle of 110 gives 226.
                        int maximumToggleWidth = 0;
                        foreach (IconToggle current in this.AllToggles)
                        {
                            if (null != current && current.PreferredSize.Width > maximumToggleWidth)
                            {
                                maximumToggleWidth = current.PreferredSize.Width;
                            }
                        }
                        int displayModeToggleGroupWidth = maximumToggleWidth * 2 + 6;

                        int globalBrightnessControlGroupWidth = 0;

                        if (Utils.HasGlobalBrightness(GetEditingContext()))
                        {
                            var globalBrightnessSliderLabelWidth = TextRenderer.MeasureText(Utils.GetLocalizedString("ITEMNAME_GlobalBrightnessSlider"), Control.DefaultFont).Width;

                            // Label width plus the 120-pixel slider, two 16-pixel icons, 8 pixels
                            // of gaps and 10 more; a 100-pixel label gives 100 + 120 + 32 + 8 + 10
                            // = 270.
                            globalBrightnessControlGroupWidth = globalBrightnessSliderLabelWidth + GLOBAL_BRIGHTNESS_SLIDER_WIDTH + GLOBAL_BRIGHTNESS_ICON_SIZE * 2 + 4 * 2 + 10;
                        }

                        // Continuing the example with a 17-pixel scroll bar, the result is 17 +
                        // max(226, check box, 226, 270) + 16 = 303, assuming the check box is
                        // narrower than 270.
                        return SystemInformation.VerticalScrollBarWidth + Math.Max(displayStyleNameControlGroupWidth, Math.Max(useViewFlagsCheckBoxWidth, Math.Max(displayModeToggleGroupWidth, globalBrightnessControlGroupWidth))) + 2 * (4 + 1 + 1 + 1 + 1);
                    }

                // The icon layout differs only in the toggle term, which is derived from the Fill
                // toggle's width because all icon toggles are sized alike in that layout.
                case LayoutMode.Icon:

                    {
                        int maximumDisplayStyleLabelWidth = TextRenderer.MeasureText(Utils.GetLocalizedString("ITEMNAME_DisplayStyle"), Control.DefaultFont).Width;
                        int displayStyleBrowseButtonWidth = this.m_displayStyleBrowseButton != null ? this.m_displayStyleBrowseButton.PreferredSize.Width : 0;
                        int displayStyleNameControlGroupWidth = maximumDisplayStyleLabelWidth + displayStyleBrowseButtonWidth + 4 * 3 + MINIMUM_DISPLAY_STYLE_COMBOBOX_WIDTH;

                        var useViewFlagsCheckBoxWidth = this.m_useViewFlagsCheckBox != null ? this.m_useViewFlagsCheckBox.PreferredSize.Width : 0;

                        var iconToggleWidth = this.m_tbtnFill != null ? this.m_tbtnFill.Width : 0;
                        // PowerView rows hold fewer toggles; with 24-pixel toggles this gives 24 *
                        // 6 + 43 = 187 in PowerView and 24 * 10 + 68 = 308 otherwise.
                        var viewRepresentationTogglesWidth = Utils.IsPowerViewContext(GetEditingContext()) ? iconToggleWidth * 6 + 43 : iconToggleWidth * 10 + 68;

                        int globalBrightnessControlGroupWidth = 0;

                        if (Utils.HasGlobalBrightness(GetEditingContext()))
                        {
                            var globalBrightnessSliderLabelWidth = TextRenderer.MeasureText(Utils.GetLocalizedString("ITEMNAME_GlobalBrightnessSlider"), Control.DefaultFont).Width;

                            globalBrightnessControlGroupWidth = globalBrightnessSliderLabelWidth + GLOBAL_BRIGHTNESS_SLIDER_WIDTH + GLOBAL_BRIGHTNESS_ICON_SIZE * 2 + 4 * 2 + 10;
                        }

                        return SystemInformation.VerticalScrollBarWidth + Math.Max(displayStyleNameControlGroupWidth, Math.Max(useViewFlagsCheckBoxWidth, Math.Max(viewRepresentationTogglesWidth, globalBrightnessControlGroupWidth))) + 2 * (4 + 1 + 1 + 1 + 1);
                    }

                default:

                    // Guards against a LayoutMode value added without a width rule; the same kind
                    // of guard exists in ConfigureLayout.
                    throw new InvalidOperationException("Could not determine minimum width based on layout mode.");

            }
        }

        /// <summary>
        /// Assigned once in the static constructor from the toggle icon height.
        /// </summary>
        private static readonly int ROW_HEIGHT;
        private static readonly int VERTICAL_DIVIDER_HEIGHT;

        /// <summary>
        /// Starts as List in the constructor and is changed only through ContentLayoutMode.
        /// </summary>
        private LayoutMode m_layoutMode;

        /// <summary>
        /// Changing this after the controls exist rebuilds the whole content container at once,
        /// while earlier changes only take effect when FullCreateControls runs.
        /// </summary>
        internal LayoutMode ContentLayoutMode
        {
            get
            {
                return m_layoutMode;
            }
            set
            {
                // Ignore repeated requests for same value.
                if (value == m_layoutMode) return;

                // Store the new value.
                m_layoutMode = value;

                // Rebuild the layout only if the controls have already been created. Otherwise the
                // new layout mode is picked up when the controls are first created.
                if (m_wereControlsCreated == true) ConfigureLayout();
            }
        }

        /// <summary>
        /// Configures the contents of this pane to use the current layout mode.
        /// </summary>
        private void ConfigureLayout()
        {
            // Also protects against a CreateControls call that threw before the flag was set.
            if (m_wereControlsCreated == false) return; // Controls have not yet been created.

            this.ContentPanel.SuspendLayout();
            // Clearing detaches the previous container without disposing it; the persistent
            // controls inside it are moved into the new container by the Create...LayoutContainer
            // methods.
            this.ContentPanel.Controls.Clear();

            Control parent;

            switch (this.m_layoutMode)
            {
                case LayoutMode.Icon:
                    parent = CreateIconLayoutContainer();
                    break;
                case LayoutMode.List:
                    parent = CreateListLayoutContainer();
                    break;
                default:
                    throw new InvalidOperationException("Could not create layout for current layout mode.");
            }

            // The new container fills the content panel and auto-sizes, which in turn lets the
            // auto-sized group grow to fit it.
            parent.AutoSize = true;
            parent.Dock = DockStyle.Fill;
            this.ContentPanel.Controls.Add(parent);
            this.ContentPanel.ResumeLayout();
        }


        /// <summary>
        /// Creates the controls. Each control will be dressed appropriately
        /// before being added to a layout container elsewhere in this file.
        /// </summary>
        private void CreateControls()
        {
            // Context-only toggles are created only outside the PowerView context; inside it these
            // fields stay null, which is why AllToggles and the enable logic treat them as
            // optional.
            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                // V8i, V7 Fast Stroking, or just a general non-PowerView context (unknown).

                m_tbtnACSTriad = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ACS"), DisplayAttributeFlag.ACSTriad, new EventHandler(this.toggleButton_Click));
                m_tbtnBackground = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Background"), DisplayAttributeFlag.Background, new EventHandler(this.toggleButton_Click));
                m_tbtnBoundaryDisplay = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Boundaries"), DisplayAttributeFlag.BoundaryDisplay, new EventHandler(this.toggleButton_Click));
                m_tbtnCamera = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Camera"), DisplayAttributeFlag.Camera, new EventHandler(this.toggleButton_Click));
                m_tbtnClipBack = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ClipBack"), DisplayAttributeFlag.ClipBack, new EventHandler(this.toggleButton_Click));
                m_tbtnClipFront = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ClipFront"), DisplayAttributeFlag.ClipFront, new EventHandler(this.toggleButton_Click));
                m_tbtnDataFields = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("EnterDataField"), DisplayAttributeFlag.DataFields, new EventHandler(this.toggleButton_Click));
                m_tbtnDisplayset = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("DisplaySet"), DisplayAttributeFlag.Displayset, new EventHandler(this.toggleButton_Click));
                m_tbtnGrid = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Grid"), DisplayAttributeFlag.Grid, new EventHandler(this.toggleButton_Click));
            }

            // Create those toggle buttons that are used in every context.
            m_tbtnClipVolume = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ClipVolume"), DisplayAttributeFlag.ClipVolume, new EventHandler(this.toggleButton_Click));
            m_tbtnConstructions = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ConstructionToggle"), DisplayAttributeFlag.Constructions, new EventHandler(this.toggleButton_Click));
            m_tbtnDimensions = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Dimension"), DisplayAttributeFlag.Dimensions, new EventHandler(this.toggleButton_Click));
            m_tbtnFastCells = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("FastCells"), DisplayAttributeFlag.FastCells, new EventHandler(this.toggleButton_Click));
            m_tbtnFill = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("ChangeAreaFill"), DisplayAttributeFlag.Fill, new EventHandler(this.toggleButton_Click));
            m_tbtnLevelOverrides = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("LevelOverrides"), DisplayAttributeFlag.LevelOverrides, new EventHandler(this.toggleButton_Click));
            m_tbtnLineStyles = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("LineStyle"), DisplayAttributeFlag.LinesStyles, new EventHandler(this.toggleButton_Click));
            m_tbtnLineWeights = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("LineWeight"), DisplayAttributeFlag.LineWeights, new EventHandler(this.toggleButton_Click));
            m_tbtnPatterns = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("PatternArea"), DisplayAttributeFlag.Patterns, new EventHandler(this.toggleButton_Click));
            m_tbtnDefaultLighting = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("DefaultLighting"), DisplayAttributeFlag.DefaultLighting, new EventHandler(this.toggleButton_Click));
            m_tbtnTags = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Tag"), DisplayAttributeFlag.Tags, new EventHandler(this.toggleButton_Click));
            m_tbtnText = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("PlaceText"), DisplayAttributeFlag.Text, new EventHandler(this.toggleButton_Click));
            m_tbtnTextNodes = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("TextNode"), DisplayAttributeFlag.TextNodes, new EventHandler(this.toggleButton_Click));
            m_tbtnTransparency = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Transparency"), DisplayAttributeFlag.Transparency, new EventHandler(this.toggleButton_Click));

            // Configure the tooltip text for all toggle buttons, then the button text.

            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                // V8i, V7 Fast Stroking, or just a general non-PowerView context (unknown).

                SetHelpTextForControl(m_tbtnACSTriad, Utils.GetLocalizedString("TOOLTIP_ACSTriad"));
                SetHelpTextForControl(m_tbtnBackground, Utils.GetLocalizedString("TOOLTIP_Background"));
                SetHelpTextForControl(m_tbtnBoundaryDisplay, Utils.GetLocalizedString("TOOLTIP_BoundaryDisplay"));
                SetHelpTextForControl(m_tbtnCamera, Utils.GetLocalizedString("TOOLTIP_Camera"));
                SetHelpTextForControl(m_tbtnClipBack, Utils.GetLocalizedString("TOOLTIP_ClipBack"));
                SetHelpTextForControl(m_tbtnClipFront, Utils.GetLocalizedString("TOOLTIP_ClipFront"));
                SetHelpTextForControl(m_tbtnDataFields, Utils.GetLocalizedString("TOOLTIP_DataFields"));
                SetHelpTextForControl(m_tbtnDisplayset, Utils.GetLocalizedString("TOOLTIP_Displayset"));
                SetHelpTextForControl(m_tbtnGrid, Utils.GetLocalizedString("TOOLTIP_Grid"));
            }

            SetHelpTextForControl(m_tbtnClipVolume, Utils.GetLocalizedString("TOOLTIP_ClipVolume"));
            SetHelpTextForControl(m_tbtnConstructions, Utils.GetLocalizedString("TOOLTIP_Constructions"));
            SetHelpTextForControl(m_tbtnDimensions, Utils.GetLocalizedString("TOOLTIP_Dimensions"));
            SetHelpTextForControl(m_tbtnFastCells, Utils.GetLocalizedString("TOOLTIP_FastCells"));
            SetHelpTextForControl(m_tbtnFill, Utils.GetLocalizedString("TOOLTIP_Fill"));
            SetHelpTextForControl(m_tbtnLevelOverrides, Utils.GetLocalizedString("TOOLTIP_LevelOverrides"));
            SetHelpTextForControl(m_tbtnLineStyles, Utils.GetLocalizedString("TOOLTIP_LineStyles"));
            SetHelpTextForControl(m_tbtnLineWeights, Utils.GetLocalizedString("TOOLTIP_LineWeights"));
            SetHelpTextForControl(m_tbtnPatterns, Utils.GetLocalizedString("TOOLTIP_Patterns"));
            SetHelpTextForControl(m_tbtnDefaultLighting, Utils.GetLocalizedString("TOOLTIP_DefaultLighting"));
            SetHelpTextForControl(m_tbtnTags, Utils.GetLocalizedString("TOOLTIP_Tags"));
            SetHelpTextForControl(m_tbtnText, Utils.GetLocalizedString("TOOLTIP_Text"));
            SetHelpTextForControl(m_tbtnTextNodes, Utils.GetLocalizedString("TOOLTIP_TextNodes"));
            SetHelpTextForControl(m_tbtnTransparency, Utils.GetLocalizedString("TOOLTIP_Transparency"));


            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                // V8i, V7 Fast Stroking, or just a general non-PowerView context (unknown).

                m_tbtnACSTriad.ButtonText = Utils.GetLocalizedString("TOOLTIP_ACSTriad");
                m_tbtnBackground.ButtonText = Utils.GetLocalizedString("TOOLTIP_Background");
                m_tbtnBoundaryDisplay.ButtonText = Utils.GetLocalizedString("TOOLTIP_BoundaryDisplay");
                m_tbtnCamera.ButtonText = Utils.GetLocalizedString("TOOLTIP_Camera");
                m_tbtnClipBack.ButtonText = Utils.GetLocalizedString("TOOLTIP_ClipBack");
                m_tbtnClipFront.ButtonText = Utils.GetLocalizedString("TOOLTIP_ClipFront");
                m_tbtnDataFields.ButtonText = Utils.GetLocalizedString("TOOLTIP_DataFields");
                m_tbtnDisplayset.ButtonText = Utils.GetLocalizedString("TOOLTIP_Displayset");
                m_tbtnGrid.ButtonText = Utils.GetLocalizedString("TOOLTIP_Grid");
            }

            m_tbtnClipVolume.ButtonText = Utils.GetLocalizedString("TOOLTIP_ClipVolume");
            m_tbtnConstructions.ButtonText = Utils.GetLocalizedString("TOOLTIP_Constructions");
            m_tbtnDimensions.ButtonText = Utils.GetLocalizedString("TOOLTIP_Dimensions");
            m_tbtnFastCells.ButtonText = Utils.GetLocalizedString("TOOLTIP_FastCells");
            m_tbtnFill.ButtonText = Utils.GetLocalizedString("TOOLTIP_Fill");
            m_tbtnLevelOverrides.ButtonText = Utils.GetLocalizedString("TOOLTIP_LevelOverrides");
            m_tbtnLineStyles.ButtonText = Utils.GetLocalizedString("TOOLTIP_LineStyles");
            m_tbtnLineWeights.ButtonText = Utils.GetLocalizedString("TOOLTIP_LineWeights");
            m_tbtnPatterns.ButtonText = Utils.GetLocalizedString("TOOLTIP_Patterns");
            m_tbtnDefaultLighting.ButtonText = Utils.GetLocalizedString("TOOLTIP_DefaultLighting");
            m_tbtnTags.ButtonText = Utils.GetLocalizedString("TOOLTIP_Tags");
            m_tbtnText.ButtonText = Utils.GetLocalizedString("TOOLTIP_Text");
            m_tbtnTextNodes.ButtonText = Utils.GetLocalizedString("TOOLTIP_TextNodes");
            m_tbtnTransparency.ButtonText = Utils.GetLocalizedString("TOOLTIP_Transparency");

            // The HUD markers popup is created only outside the PowerView context, matching the
            // lists in AllToggles and both layout builders.
            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                // V8i or V7 Fast Stroking.

                Bitmap markerIcon = Utils.GetToggleIcon("Marker");
                // The popup is sized from the marker icon and wired to two handlers: the button
                // part toggles like other toggles, and the drop-down part opens the marker picker
                // form.
                this.m_hudMarkersPopup = new IconPopup(markerIcon.Size);
                this.m_hudMarkersPopup.SuspendLayout();
                this.m_hudMarkersPopup.AutoSize = true;
                this.m_hudMarkersPopup.BorderDrawOption = Bentley.UI.Controls.WinForms.BorderDrawOption.EmbellishmentOnly;
                this.m_hudMarkersPopup.ButtonClick += new EventHandler(OnHudMarkersPopupButtonClick);
                this.m_hudMarkersPopup.ButtonText = Utils.GetLocalizedString("ITEMNAME_HUDMarkers");
                this.m_hudMarkersPopup.ButtonIcon = markerIcon;
                this.m_hudMarkersPopup.CheckedPresentationMode = Bentley.UI.Controls.WinForms.CheckedPresentationMode.UseGlobalCheckMark;
                this.m_hudMarkersPopup.DividerDrawOption = DividerDrawOption.AlwaysDraw;
                this.m_hudMarkersPopup.DropDownClick += new EventHandler(this.OnHudMarkersPopupDropDownClick);
                // Tagged like the other toggles so it can be treated as one of the display
                // attribute toggles.
                this.m_hudMarkersPopup.Tag = DisplayAttributeFlag.HudMarkers;
                SetHelpTextForControl(this.m_hudMarkersPopup, Utils.GetLocalizedString("TOOLTIP_HUDMarkersPicker"));
                this.m_hudMarkersPopup.ResumeLayout(false);
            }

            Padding c_Padding = new Padding(1);

            // The label is docked left and the combo box is docked to fill; the order they are
            // added to their parent panels decides the final arrangement.
            this.m_displayStyleComboBoxLabel = new Label();
            this.m_displayStyleComboBoxLabel.SuspendLayout();
            this.m_displayStyleComboBoxLabel.AutoSize = true;
            this.m_displayStyleComboBoxLabel.Dock = DockStyle.Left;
            this.m_displayStyleComboBoxLabel.Padding = new Padding(0, 4, 6, 0);
            this.m_displayStyleComboBoxLabel.Text = Utils.GetLocalizedString("ITEMNAME_DisplayStyle") + ":";
            this.m_displayStyleComboBoxLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.m_displayStyleComboBoxLabel.ResumeLayout(false);

            this.m_displayStyleComboBox = new ImageComboBox();
            this.m_displayStyleComboBox.SuspendLayout();
            this.m_displayStyleComboBox.AllowItemTextWrapping = false;
            this.m_displayStyleComboBox.AutoSize = true;
            this.m_displayStyleComboBox.Dock = DockStyle.Fill;
            this.m_displayStyleComboBox.DropDown += new EventHandler(this.OnDisplayStyleComboBoxOpened);
            this.m_displayStyleComboBox.DropDownClosed += new EventHandler(this.OnDisplayStyleComboBoxClosed);
            this.m_displayStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The combo box is disabled when the display styles dialog feature aspect is not
            // allowed.
            this.m_displayStyleComboBox.Enabled = PowerPlatform.FeatureAspects.IsAllowed(PowerPlatform.AspectID.displayStylesDialog);
            this.m_displayStyleComboBox.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.m_displayStyleComboBox.ImageList.ImageSize = new Size(16, 16);
            // Item height of 18 leaves room for the 16 by 16 images set on the image list above.
            this.m_displayStyleComboBox.ItemHeight = 18;
            this.m_displayStyleComboBox.MaxDropDownItems = 13;
            // Selection changes are the main input of this group; the opened and closed handlers
            // only pin and unpin the auto-pop manager.
            this.m_displayStyleComboBox.SelectedIndexChanged += new EventHandler(this.OnDisplayStyleComboBoxSelectedIndexChanged);
            this.m_displayStyleComboBox.ResumeLayout(false);

            // The browse button is not created in a workspace context, so both layouts and
            // ComputeMinimumWidth handle it being null.
            if (false == Utils.IsWorkspaceContext(GetEditingContext()))
            {
                // Created through the toggle factory with no Tag, and AutoCheck off so clicking it
                // never leaves it checked.
                this.m_displayStyleBrowseButton = GUIItemFactory.CreateToggleButtonWithIconAndTag(Utils.GetToggleIcon("Browse"), null, new EventHandler(this.OnDisplayStyleBrowseButtonClick));
                this.m_displayStyleBrowseButton.SuspendLayout();
                this.m_displayStyleBrowseButton.AutoCheck = false;
                this.m_displayStyleBrowseButton.Margin = c_Padding;
                // When the feature is not allowed the button is still created but disabled, and
                // its tooltip explains why.
                if (PowerPlatform.FeatureAspects.IsAllowed(PowerPlatform.AspectID.displayStylesDialog))
                {
                    this.m_displayStyleBrowseButton.CustomToolTipText = Utils.GetLocalizedString("TOOLTIP_OpenDisplayStylesDialog");
                }
                else
                {
                    this.m_displayStyleBrowseButton.CustomToolTipText = Utils.GetLocalizedString("TXT_FeatureNotSupported");
                    this.m_displayStyleBrowseButton.Enabled = false;
                }
                this.m_displayStyleBrowseButton.ResumeLayout(false);
            }


            // The brightness label, slider and both icons exist only when the context has global
            // brightness; every use of them repeats the same check.
            if (Utils.HasGlobalBrightness(GetEditingContext()))
            {
                this.m_globalBrightnessSliderLabel = new Label();
                this.m_globalBrightnessSliderLabel.SuspendLayout();
                this.m_globalBrightnessSliderLabel.AutoSize = true;
                this.m_globalBrightnessSliderLabel.Dock = DockStyle.Left;
                this.m_globalBrightnessSliderLabel.Padding = new Padding(0, 2, 6, 0);
                this.m_globalBrightnessSliderLabel.Text = Utils.GetLocalizedString("ITEMNAME_GlobalBrightnessSlider");
                this.m_globalBrightnessSliderLabel.TextAlign = ContentAlignment.TopLeft;
                this.m_globalBrightnessSliderLabel.ResumeLayout(false);

                this.m_globalBrightnessSlider = new HorizontalScale();
                this.m_globalBrightnessSlider.SuspendLayout();
                this.m_globalBrightnessSlider.AutoSize = true;
                this.m_globalBrightnessSlider.Dock = DockStyle.Fill;
                // The slider works in whole steps from -200 to 500, moving 1 for a small change
                // and 10 for a large one; values are handled when a change completes, not while
                // dragging.
                this.m_globalBrightnessSlider.MinimumValue = -200;
                this.m_globalBrightnessSlider.MaximumValue = 500;
                this.m_globalBrightnessSlider.SmallChange = 1;
                this.m_globalBrightnessSlider.LargeChange = 10;
                this.m_globalBrightnessSlider.ValueChangeComplete += new EventHandler(this.OnGlobalBrightnessSliderValueChangeComplete);
                this.m_globalBrightnessSlider.ResumeLayout(false);

                {
                    this.m_darkerIcon = new PictureBox();
                    this.m_darkerIcon.SuspendLayout();
                    this.m_darkerIcon.Dock = DockStyle.Left;
                    Size darkerIconSize = new Size(16, 16);
                    this.m_darkerIcon.Image = Utils.GetIconByName("RenderDarker", ref darkerIconSize);
                    // Only the right padding of the darker icon is set to 4, keeping a gap between
                    // it and the slider; the lighter icon gets the same gap on its left.
                    this.m_darkerIcon.Padding = ControlUtilities.MutatePadding(this.m_darkerIcon.Padding, Utils.CreateBlankInt(), Utils.CreateBlankInt(), 4, Utils.CreateBlankInt());
                    ControlUtilities.SetFixedWidth(this.m_darkerIcon, 20);
                    ControlUtilities.SetFixedHeight(this.m_darkerIcon, 16);
                    this.m_darkerIcon.ResumeLayout(false);

                }

                {
                    this.m_lighterIcon = new PictureBox();
                    this.m_lighterIcon.SuspendLayout();
                    this.m_lighterIcon.Dock = DockStyle.Right;
                    Size lighterIconSize = new Size(16, 16);
                    this.m_lighterIcon.Image = Utils.GetIconByName("RenderBrighter", ref lighterIconSize);
                    this.m_lighterIcon.Padding = ControlUtilities.MutatePadding(this.m_lighterIcon.Padding, 4, Utils.CreateBlankInt(), Utils.CreateBlankInt(), Utils.CreateBlankInt());
                    ControlUtilities.SetFixedWidth(this.m_lighterIcon, 20);
                    ControlUtilities.SetFixedHeight(this.m_lighterIcon, 16);
                    this.m_lighterIcon.ResumeLayout(false);

                }
            }


            // The use-view-flags check box exists only in the PowerView context; the PowerView
            // branches of both layouts reference it without a null check.
            if (Utils.IsPowerViewContext(GetEditingContext()))
            {
                this.m_useViewFlagsCheckBox = new CheckBox();
                this.m_useViewFlagsCheckBox.SuspendLayout();
                this.m_useViewFlagsCheckBox.AutoCheck = true;
                this.m_useViewFlagsCheckBox.AutoSize = true;
                this.m_useViewFlagsCheckBox.CheckStateChanged += new EventHandler(this.OnUseViewFlagsCheckBoxCheckStateChanged);
                this.m_useViewFlagsCheckBox.Text = Utils.GetLocalizedString("ITEMNAME_UseViewFlags");
                this.m_useViewFlagsCheckBox.ResumeLayout(false);
            }

            // Set last, so if any creation step throws, ConfigureLayout continues to treat the
            // controls as missing.
            this.m_wereControlsCreated = true;
        }

        /// <summary>
        /// Horizontal dividers dock to the top and are stacked between the rows by the order they
        /// are added.
        /// </summary>
        private Control CreateHorizontalDivider()
        {
            var control = GUIItemFactory.CreateHorizontalDivider();
            control.Dock = DockStyle.Top;
            return control;
        }

        private Control CreateVerticalDivider()
        {
            var control = GUIItemFactory.CreateVerticalDivider();
            // Only the minimum height is set, to VERTICAL_DIVIDER_HEIGHT, so dividers between
            // toggles in a flow row are a little shorter than the row.
            control.MinimumSize = ControlUtilities.MutateSize(control.MinimumSize, height: VERTICAL_DIVIDER_HEIGHT, width: Utils.CreateBlankInt());
            return control;
        }

        /// <summary>
        /// Builds the icon layout: a display style row, an optional use-view-flags row, three rows
        /// of icon toggles separated by vertical dividers, and an optional brightness row, each
        /// separated by horizontal dividers.
        /// </summary>
        private Control CreateIconLayoutContainer()
        {
            foreach (IconToggle current in this.AllToggles)
            {
                if (null != current)
                {
                    // Clearing the previous parent removes every child of the old container, not
                    // just this toggle, so all shared controls are freed for re-parenting before
                    // the new layout is built.
                    if (null != current.Parent && current.Parent.IsDisposed == false) current.Parent.Controls.Clear();
                    current.SuspendLayout();
                    current.AutoSize = false;
                    current.Dock = DockStyle.None;
                    current.Margin = new Padding(1, 2, 1, 1);
                    current.ShowButtonText = false;
                    // In icon mode toggles are fixed-size, shown without text and sized to their
                    // preferred size, which is what ComputeMinimumWidth reads via the Fill toggle.
                    current.Size = current.PreferredSize;
                }
            }

            this.m_displayStyleComboBoxLabel.SuspendLayout();
            this.m_displayStyleComboBox.SuspendLayout();

            // Create the flow panel that will house any existing display style browse button.
            FlowLayoutPanel displayStyleContainer = new FlowLayoutPanel();
            displayStyleContainer.SuspendLayout();
            displayStyleContainer.AutoSize = true;
            displayStyleContainer.Dock = DockStyle.Right;
            displayStyleContainer.Margin = new Padding(0);
            displayStyleContainer.Padding = new Padding(3, 0, 0, 0);
            displayStyleContainer.WrapContents = false;
            if (null != this.m_displayStyleBrowseButton)
            {
                displayStyleContainer.Controls.Add(m_displayStyleBrowseButton);
            }

            // Top row. Create a panel to center the display style combo box and label within a padded context.
            Panel displayStylePanel = new Panel();
            displayStylePanel.SuspendLayout();
            displayStylePanel.AutoSize = true;
            displayStylePanel.Dock = DockStyle.Top;
            displayStylePanel.Padding = new Padding(4);
            // The fill-docked combo box is added first on purpose: docking is applied in reverse
            // collection order, so the label and browse container take their edges first and the
            // combo box gets the rest.
            displayStylePanel.Controls.AddRange(new Control[] { this.m_displayStyleComboBox, this.m_displayStyleComboBoxLabel, displayStyleContainer });

            Panel useViewFlagsPanel = null;
            if (Utils.IsPowerViewContext(GetEditingContext()))
            {
                // Only need to do this when using PowerViews toggle semantics.

                this.m_useViewFlagsCheckBox.SuspendLayout();
                this.m_useViewFlagsCheckBox.Dock = DockStyle.Fill;

                useViewFlagsPanel = new Panel();
                useViewFlagsPanel.SuspendLayout();
                useViewFlagsPanel.AutoSize = true;
                useViewFlagsPanel.Dock = DockStyle.Top;
                useViewFlagsPanel.Padding = new Padding(2, 6, 4, 4);
                useViewFlagsPanel.Controls.AddRange(new Control[] { this.m_useViewFlagsCheckBox });
            }

            // Row of the "model" controls: Fill, LevelOverrides, LineStyles, LineWeights, Transparency, FastCells.
            FlowLayoutPanel topPanel = new FlowLayoutPanel();
            topPanel.SuspendLayout();
            topPanel.AutoSize = true;
            topPanel.Dock = DockStyle.Top;
            topPanel.Padding = new Padding(4);
            topPanel.Controls.AddRange(new Control[]
            {
                this.m_tbtnFill,
                this.m_tbtnLevelOverrides,
                this.m_tbtnLineStyles,
                this.m_tbtnLineWeights,
                this.m_tbtnTransparency,
                CreateVerticalDivider(),
                this.m_tbtnFastCells,
            });

            // Middle row.
            FlowLayoutPanel middlePanel = new FlowLayoutPanel();
            middlePanel.SuspendLayout();
            middlePanel.AutoSize = true;
            middlePanel.Dock = DockStyle.Top;
            middlePanel.Padding = new Padding(4);

            // The PowerView middle row omits Displayset and DataFields, which are not created in
            // that context.
            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                middlePanel.Controls.AddRange(new Control[]
                {
                    this.m_tbtnConstructions,
                    this.m_tbtnDisplayset,
                    CreateVerticalDivider(),
                    this.m_tbtnDataFields,
                    this.m_tbtnDimensions,
                    this.m_tbtnPatterns,
                    this.m_tbtnText,
                    this.m_tbtnTextNodes,
                    this.m_tbtnTags,
                });
            }
            else
            {
                middlePanel.Controls.AddRange(new Control[]
                {
                    this.m_tbtnConstructions,
                    CreateVerticalDivider(),
                    this.m_tbtnDimensions,
                    this.m_tbtnPatterns,
                    this.m_tbtnText,
                    this.m_tbtnTextNodes,
                    this.m_tbtnTags,
                });
            }


            FlowLayoutPanel bottomPanel = new FlowLayoutPanel();
            bottomPanel.SuspendLayout();
            bottomPanel.AutoSize = true;
            bottomPanel.Dock = DockStyle.Top;
            bottomPanel.Padding = new Padding(4);

            // Outside the PowerView context the bottom row holds nine controls including the HUD
            // markers popup; in PowerView only clip volume and default lighting remain.
            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                bottomPanel.Controls.AddRange(new Control[]
                {
                    this.m_tbtnACSTriad,
                    this.m_tbtnBackground,
                    this.m_tbtnBoundaryDisplay,
                    this.m_tbtnGrid,
                    this.m_hudMarkersPopup,
                    CreateVerticalDivider(),
                    this.m_tbtnClipVolume,
                    this.m_tbtnClipBack,
                    this.m_tbtnClipFront,
                    CreateVerticalDivider(),
                    this.m_tbtnCamera,
                    this.m_tbtnDefaultLighting,
                });
            }
            else
            {
                bottomPanel.Controls.AddRange(new Control[]
                {
                    this.m_tbtnClipVolume,
                    CreateVerticalDivider(),
                    this.m_tbtnDefaultLighting,
                });
            }


            Panel globalBrightnessContainer = null;

            if (Utils.HasGlobalBrightness(GetEditingContext()))
            {
                globalBrightnessContainer = new Panel();
                globalBrightnessContainer.SuspendLayout();
                globalBrightnessContainer.AutoSize = true;
                globalBrightnessContainer.Dock = DockStyle.Top;
                globalBrightnessContainer.Padding = new Padding(4);
                globalBrightnessContainer.Controls.AddRange(new Control[]{
                    this.m_globalBrightnessSlider,
                    this.m_darkerIcon,
                    this.m_globalBrightnessSliderLabel,
                    this.m_lighterIcon,
                });
            }


            // Every section docks to the top, and dock layout processes controls from the end of
            // the collection backwards, so the display style panel added last ends up first on
            // screen and the brightness row added first ends up last.
            Panel main = new Panel();
            main.SuspendLayout();
            if (null != globalBrightnessContainer)
            {
                main.Controls.AddRange(new Control[]{
                    globalBrightnessContainer,
                    CreateHorizontalDivider(),
                });
            }

            main.Controls.AddRange(new Control[]{
                bottomPanel,
                CreateHorizontalDivider(),
                middlePanel,
                CreateHorizontalDivider(),
                topPanel,
                CreateHorizontalDivider(),
            });


            if (null != useViewFlagsPanel)
            {
                main.Controls.AddRange(new Control[]{
                    useViewFlagsPanel,
                    CreateHorizontalDivider(),
                });
            }

            main.Controls.Add(displayStylePanel);

            // All the panels were suspended while being filled; they are resumed together without
            // forcing a layout pass here, leaving the layout to ConfigureLayout's ResumeLayout.
            ControlUtilities.RecursiveResumeLayout(main, performLayout: false);

            return main;
        }

        /// <summary>
        /// Builds the list layout: a display style row on top, an optional use-view-flags row, a
        /// two-column table of text-labelled toggles that fills the middle, and an optional
        /// brightness row at the bottom.
        /// </summary>
        private Control CreateListLayoutContainer()
        {
            foreach (IconToggle current in this.AllToggles)
            {
                if (null != current)
                {
                    // As in the icon layout, the toggle's previous container is emptied entirely
                    // so each shared control can be added to the new one.
                    if (null != current.Parent && current.Parent.IsDisposed == false) current.Parent.Controls.Clear();
                    current.SuspendLayout();
                    current.AutoSize = false;
                    current.Dock = DockStyle.Fill;
                    current.Margin = new Padding(0, 0, 1, 1);
                    current.ShowButtonText = true;
                    Size size = current.PreferredSize;
                    // Only the height follows the preferred size; the width is left to the table
                    // cell because the toggle is docked to fill it.
                    current.Height = size.Height;
                }
            }

            this.m_displayStyleComboBoxLabel.SuspendLayout();
            this.m_displayStyleComboBox.SuspendLayout();

            // Create the flow panel that will house any existing display style browse button.
            FlowLayoutPanel displayStyleContainer = new FlowLayoutPanel();
            displayStyleContainer.SuspendLayout();
            displayStyleContainer.AutoSize = true;
            displayStyleContainer.Dock = DockStyle.Right;
            displayStyleContainer.Margin = new Padding(0);
            displayStyleContainer.Padding = new Padding(3, 0, 0, 0);
            displayStyleContainer.WrapContents = false;

            // Unlike the icon layout, this layout also requires the edit display style aspect
            // before it shows the browse button.
            if (null != this.m_displayStyleBrowseButton && PowerPlatform.FeatureAspects.IsAllowed(PowerPlatform.AspectID.editDisplayStyle))
            {
                displayStyleContainer.Controls.Add(m_displayStyleBrowseButton);
            }

            // Top row. Create a panel to center the display style combo box and label within a padded context.
            Panel topPanel = new Panel();
            topPanel.SuspendLayout();
            topPanel.AutoSize = true;
            topPanel.Dock = DockStyle.Top;
            topPanel.Padding = new Padding(4, 4, 4, 4);
            topPanel.Controls.AddRange(new Control[]{
                this.m_displayStyleComboBox,
                this.m_displayStyleComboBoxLabel,
                displayStyleContainer
            });


            Panel useViewFlagsPanel = null;
            if (Utils.IsPowerViewContext(GetEditingContext()))
            {
                // Only need to do this when using PowerViews toggle semantics.

                this.m_useViewFlagsCheckBox.SuspendLayout();
                this.m_useViewFlagsCheckBox.Dock = DockStyle.Fill;

                useViewFlagsPanel = new Panel();
                useViewFlagsPanel.SuspendLayout();
                useViewFlagsPanel.AutoSize = true;
                useViewFlagsPanel.Dock = DockStyle.Top;
                useViewFlagsPanel.Padding = new Padding(4, 6, 4, 4);
                useViewFlagsPanel.Controls.AddRange(new Control[]
                {
                    this.m_useViewFlagsCheckBox,
                });
            }

            // Two-column table of all the toggle buttons for the current context.
            TableLayoutPanel topTable = new TableLayoutPanel();
            topTable.SuspendLayout();
            topTable.AutoSize = true;
            topTable.ColumnCount = 2;
            topTable.Dock = DockStyle.Fill;
            // With two fixed 50 percent columns and AddRows, the 24 or 14 controls produce 12 or 7
            // rows.
            topTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            topTable.Padding = new Padding(4);
            topTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            topTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            if (false == Utils.IsPowerViewContext(GetEditingContext()))
            {
                topTable.Controls.AddRange(new Control[]{
                    this.m_tbtnACSTriad,
                    this.m_tbtnFastCells,
                    this.m_tbtnBackground,
                    this.m_tbtnFill,
                    this.m_tbtnBoundaryDisplay,
                    this.m_tbtnGrid,
                    this.m_tbtnCamera,
                    this.m_tbtnLevelOverrides,
                    this.m_tbtnClipBack,
                    this.m_tbtnLineStyles,
                    this.m_tbtnClipFront,
                    this.m_tbtnLineWeights,
                    this.m_tbtnClipVolume,
                    this.m_hudMarkersPopup,
                    this.m_tbtnConstructions,
                    this.m_tbtnPatterns,
                    this.m_tbtnDefaultLighting,
                    this.m_tbtnTags,
                    this.m_tbtnDimensions,
                    this.m_tbtnText,
                    this.m_tbtnDataFields,
                    this.m_tbtnTextNodes,
                    this.m_tbtnDisplayset,
                    this.m_tbtnTransparency,
                });
            }
            else
            {
                topTable.Controls.AddRange(new Control[]{
                    this.m_tbtnClipVolume,
                    this.m_tbtnLineStyles,
                    this.m_tbtnConstructions,
                    this.m_tbtnLineWeights,
                    this.m_tbtnDefaultLighting,
                    this.m_tbtnPatterns,
                    this.m_tbtnDimensions,
                    this.m_tbtnTags,
                    this.m_tbtnFastCells,
                    this.m_tbtnText,
                    this.m_tbtnFill,
                    this.m_tbtnTextNodes,
                    this.m_tbtnLevelOverrides,
                    this.m_tbtnTransparency,
                });
            }

            Panel globalBrightnessContainer = null;

            if (Utils.HasGlobalBrightness(GetEditingContext()))
            {
                globalBrightnessContainer = new Panel();
                globalBrightnessContainer.SuspendLayout();
                globalBrightnessContainer.AutoSize = true;
                // The brightness panel docks to the bottom, so it stays under the table no matter
                // how many rows the table has.
                globalBrightnessContainer.Dock = DockStyle.Bottom;
                globalBrightnessContainer.Padding = new Padding(4, 8, 4, 4);
                globalBrightnessContainer.Controls.AddRange(new Control[]{
                    this.m_globalBrightnessSlider,
                    this.m_darkerIcon,
                    this.m_globalBrightnessSliderLabel,
                    this.m_lighterIcon,
                });
            }


            // This divider is created and added in every context, even without a brightness row,
            // and sits between the top sections and the table.
            Control globalBrightnessContainerDivider = this.CreateHorizontalDivider();
            globalBrightnessContainerDivider.Dock = DockStyle.Top;
            globalBrightnessContainerDivider.Padding = new Padding(4, 4, 4, 8);

            // lowDivider is non-null exactly when globalBrightnessContainer is, since both depend
            // on the same check, so the AddRange below never adds a null divider.
            Control lowDivider = null;
            if (Utils.HasGlobalBrightness(GetEditingContext()))
            {
                lowDivider = this.CreateHorizontalDivider();
                lowDivider.Dock = DockStyle.Bottom;
                lowDivider.Padding = new Padding(4, 8, 4, 4);
            }


            // upDivider is non-null exactly when useViewFlagsPanel is, since both depend on the
            // PowerView check.
            Control upDivider = null;
            if (Utils.IsPowerViewContext(GetEditingContext()))
            {
                upDivider = this.CreateHorizontalDivider();
                upDivider.Dock = DockStyle.Top;
                upDivider.Padding = new Padding(4, 8, 4, 4);
            }


            Panel main = new Panel();
            main.SuspendLayout();
            // The fill-docked table is added first so that all top and bottom docked sections are
            // placed before it takes the remaining space.
            main.Controls.AddRange(new Control[] { topTable, globalBrightnessContainerDivider });
            if (null != globalBrightnessContainer)
            {
                main.Controls.AddRange(new Control[]{
                    lowDivider,
                    globalBrightnessContainer
                });
            }

            if (null != useViewFlagsPanel)
            {
                main.Controls.AddRange(new Control[]{
                    useViewFlagsPanel,
                    upDivider
                });
            }

            // Added last so that, with docking applied in reverse order, this row lands at the
            // very top.
            main.Controls.Add(topPanel);

            ControlUtilities.RecursiveResumeLayout(main, performLayout: false);

            return main;
        }

        /// <summary>
        /// Required order: controls must exist before ConfigureLayout places them, and
        /// SynchronizeWithSettings runs only once they are created and placed.
        /// </summary>
        private void FullCreateControls()
        {
            this.SuspendLayout();

            // Don't actually create the controls until they are necessary.
            this.CreateControls();

            // Put the controls in the appropriate layout container and add it
            // to the contents panel.
            this.ConfigureLayout();
            this.SynchronizeWithSettings();
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Sets which toggles can be used; in the PowerView context all toggles are first enabled
        /// or disabled together, and the method stops there when they are disabled.
        /// </summary>
        private void UpdateViewFlagTogglesEnabledStates()
        {
            bool displayModeToggleEnabledState, miscellangeousDisplayAttributesEnabledState, typicalViewModelAttributesEnabledState;

            if (Utils.IsPowerViewContext(GetEditingContext()))
            {
                // Toggles are usable in PowerView only in a prefs context of the model ref or a
                // full PowerView context.
                displayModeToggleEnabledState = Utils.IsPVPrefsContext(Utils.GetDgnModelRef(GetEditingContext())) || Utils.IsFullPVContext(GetEditingContext());

                foreach (var current in this.AllToggles)
                {
                    current.Enabled = displayModeToggleEnabledState;
                }

                // Nothing more to do while the toggles are disabled.
                if (displayModeToggleEnabledState == false) return;
            }

            // Camera and clip toggles follow whether the active model's view uses display flags.
            typicalViewModelAttributesEnabledState = Utils.ViewUsesDisplayFlags(Utils.GetActiveModelRef(GetEditingContext()));

            // Two native capability checks decide the remaining states: one controls level
            // overrides, the other controls the six display-mode toggles below, replacing the
            // PowerView value computed above.
            if (0 != NativeMethods.mdlCapability_isEnabled(276U))
            {
                miscellangeousDisplayAttributesEnabledState = true;
            }
            else
            {
                miscellangeousDisplayAttributesEnabledState = false;
            }

            if (0 != NativeMethods.mdlCapability_isEnabled(311U))
            {
                displayModeToggleEnabledState = true;
            }
            else
            {
                displayModeToggleEnabledState = false;
            }

            {
                // Camera, clip back and clip front exist only outside the PowerView context, so
                // each is checked for null before use.
                var control = m_tbtnCamera;
                if (null != control)
                {
                    control.Enabled = typicalViewModelAttributesEnabledState;
                }
            }

            {
                var control = m_tbtnClipBack;
                if (null != control)
                {
                    control.Enabled = typicalViewModelAttributesEnabledState;
                }
            }

            {
                var control = m_tbtnClipFront;
                if (null != control)
                    control.Enabled = typicalViewModelAttributesEnabledState;
            }

            // These toggles are created in every context, so they are set without null checks.
            m_tbtnLevelOverrides.Enabled = miscellangeousDisplayAttributesEnabledState;
            m_tbtnClipVolume.Enabled = displayModeToggleEnabledState;
            m_tbtnConstructions.Enabled = displayModeToggleEnabledState;
            m_tbtnDimensions.Enabled = displayModeToggleEnabledState;
            m_tbtnFastCells.Enabled = displayModeToggleEnabledState;
            m_tbtnLineStyles.Enabled = displayModeToggleEnabledState;
            m_tbtnPatterns.Enabled = displayModeToggleEnabledState;

        }

        /// <summary>
        /// Decides whether any model in the editing context is not a sheet. A single model ref is
        /// answered from the active model; otherwise indices 1 and up are scanned, and the root
        /// model ref is tested only when none of them resolved.
        /// </summary>
        private bool HasNonSheet()
        {
            if (1U == Utils.GetModelRefCount(this.GetEditingContext()))
                return 0 == NativeMethods.mdlModelRef_isSheet(Utils.GetActiveModelRef(this.GetEditingContext()));
            bool foundSheet = false;
            // Any resolved non-sheet answers true at once; for example with a count of 3 where
            // index 1 is a sheet and index 2 is not, the result is true.
            for (uint index = 1U; index < Utils.GetModelRefCount(this.GetEditingContext()); ++index)
            {
                DgnModelRef* modelRef = Utils.GetModelRefPointer(Utils.GetDgnModelRef(this.GetEditingContext(), index));
                if (null != modelRef)
                {
                    if (0 == NativeMethods.mdlModelRef_isSheet(modelRef))
                        return true;
                    foundSheet = true;
                }
            }
            // Reaching this point with a resolved model means every resolved one was a sheet.
            if (foundSheet)
                return false;
            return 0 == NativeMethods.mdlModelRef_isSheet(Utils.GetRootModelRef(this.GetEditingContext()));
        }

        /// <summary>
        /// Removes transient display style items from the combo box, leaving the item at the
        /// position that was selected when the method started.
        /// </summary>
        private void RemoveTransientDisplayStyles()
        {
            int selectedIndex = this.m_displayStyleComboBox.SelectedIndex;
            for (int index = 0; index < this.m_displayStyleComboBox.Items.Count; ++index)
            {
                if (null != (this.m_displayStyleComboBox.Items[index] as TransientDisplayStyleListItem) && selectedIndex != index)
                {
                    this.m_displayStyleComboBox.Items.RemoveAt(index);
                    // Stepping the index back makes the loop look again at the item that shifted
                    // down into the removed slot; selectedIndex is lowered on each removal as
                    // well.
                    index--;
                    selectedIndex--;
                }
            }
        }

        /// <summary>
        /// Pins the auto-pop manager while the drop-down list is open; OnDisplayStyleComboBoxClosed
        /// releases it, so the two handlers must stay paired.
        /// </summary>
        private void OnDisplayStyleComboBoxOpened(object sender, EventArgs args)
        {
            AutoPopManager.Instance.Pinned = true;
        }

        private void OnDisplayStyleComboBoxClosed(object sender, EventArgs args)
        {
            AutoPopManager.Instance.Pinned = false;
        }

        /// <summary>
        /// Opens the display styles dialog through a queued key-in, passing the selected item's
        /// text in quotes when there is a selection; selecting "Shaded" appends " \"Shaded\"" to
        /// the key-in.
        /// </summary>
        private void OnDisplayStyleBrowseButtonClick(object sender, EventArgs args)
        {
            string keyin = "MDL KEYIN CUSTOMDISPMODE DIALOG DISPLAYSTYLES";

            if (null != this.m_displayStyleComboBox.SelectedItem)
            {
                keyin += string.Format(@" ""{0}""", this.m_displayStyleComboBox.SelectedItem);
            }

            // The key-in is queued at the back of the input queue rather than run at once.
            Session.Instance.EnqueueKeyinFromExtended(keyin, true, Session.InputQueuePosition.Back, null, Session.InputSource.vAdvancedBrowse, true, false);
            // When the dialog was opened as a popup, close it.
            if (ViewAttributesDialogAddIn.Instance.Dialog.OpenMode == ViewAttributesDialog.DialogOpenMode.Popup || ViewAttributesDialogAddIn.Instance.Dialog.OpenMode == ViewAttributesDialog.DialogOpenMode.PopupAtCursor)
            {
                // The close key-in is queued behind the open key-in, so a popup-mode dialog closes
                // only after the display styles dialog request is processed.
                Session.Instance.EnqueueKeyinFromExtended("VIEWATTRIBUTESDIALOG CLOSE", true, Session.InputQueuePosition.Back, null, Session.InputSource.vAdvancedBrowse, true, false);
            }
        }

        /// <summary>
        /// Writes the check box value into every model ref of the editing context, from index 0 to
        /// the count, and then recomputes which toggles are enabled.
        /// </summary>
        private void OnUseViewFlagsCheckBoxCheckStateChanged(object sender, EventArgs args)
        {
            if (m_suppressChangeProcessing == false)
            {
                CheckBox control = sender as CheckBox;
                if (null != control)
                {
                    // Mark the view flags as changed.
                    Utils.GetEditStamp(GetEditingContext())[2] = 1;

                    for (uint index = 0; index < Utils.GetModelRefCount(GetEditingContext()); index = index + 1U)
                    {
                        Utils.SetUseViewFlags(Utils.GetDgnModelRef(GetEditingContext(), index), control.Checked);
                    }

                    UpdateViewFlagTogglesEnabledStates();
                }
            }
        }

        /// <summary>
        /// Opens the HUD markers picker below its button; the form is created once and reused, and
        /// it is moved above the button or left along the screen edge when it would not fit.
        /// </summary>
        private void OnHudMarkersPopupDropDownClick(object sender, EventArgs args)
        {
            // A click on the button that deactivated the open picker sets the flag; if the
            // drop-down click arrives within the double-click time it is swallowed. With a 500 ms
            // limit and the flag set at tick 1000, a click at 1300 is ignored and one at 1600
            // opens the picker.
            if (this.m_ignoreNextHudMarkersPopupRequest && Environment.TickCount - this.m_lastIgnoreRequestTick < SystemInformation.DoubleClickTime)
            {
                // The user closed the HUD marker picker by clicking again on the drop-down button.
                this.m_ignoreNextHudMarkersPopupRequest = false;
                return;
            }

            // The sender is always the HUD markers popup, since this handler is attached only to
            // its DropDownClick.
            var buttonAsControl = (IconPopup)sender;

            // Check the button if it is not checked yet.
            if (((buttonAsControl.ToggleState & IconToggleState.Checked) == IconToggleState.Checked) == false)
            {
                this.OnHudMarkersPopupButtonClick(sender, args);
            }

            // Create the HUD marker picker panel and its host form if needed.
            if (this.m_hudMarkersPopupHostForm == null)
            {
                this.m_hudMarkersPopupContent = new HudMarkersPopupPanel(GetEditingContext())
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(2)
                };

                m_hudMarkersPopupHostForm = new HudMarkersPopupHostForm();

                // Deactivation is what hides the picker; there is no explicit close button path in
                // this code.
                this.m_hudMarkersPopupHostForm.Deactivate += new EventHandler(OnHudMarkersPopupHostFormDeactivate);
                this.m_hudMarkersPopupHostForm.MinimumSize = new Size(250, 150);
                this.m_hudMarkersPopupHostForm.Owner = this.ParentForm;
                this.m_hudMarkersPopupHostForm.Size = m_hudMarkersPopupHostFormSeedSize;
                this.m_hudMarkersPopupHostForm.StartPosition = FormStartPosition.Manual;
                this.m_hudMarkersPopupHostForm.Controls.Add(m_hudMarkersPopupContent);
            }

            // Position the host window.
            Point belowButton = new Point(0, this.m_hudMarkersPopup.Height + 1);
            Point location = this.m_hudMarkersPopup.PointToScreen(belowButton);
            Screen screen = Screen.FromControl(m_hudMarkersPopup);

            // If the form would run past the right edge of the working area it is shifted left so
            // its right edge lines up with that edge.
            if (location.X + this.m_hudMarkersPopupHostForm.Width > screen.WorkingArea.Right)
            {
                location.X = (screen.WorkingArea.Right - this.m_hudMarkersPopupHostForm.Width);
            }

            // If it would run past the bottom it is placed directly above the button instead; for
            // example with a bottom of 1040, a top of 900 and a height of 200, 1100 exceeds 1040
            // and the form moves above.
            if (location.Y + this.m_hudMarkersPopupHostForm.Height > screen.WorkingArea.Bottom)
            {
                Point aboveButton = new Point(0, -1);
                Point aboveButtonOnScreen = this.m_hudMarkersPopup.PointToScreen(aboveButton);
                location.Y = aboveButtonOnScreen.Y - this.m_hudMarkersPopupHostForm.Height;
            }

            this.m_hudMarkersPopupHostForm.DesktopLocation = location;
            // IsPopupOpen is set here and cleared in OnHudMarkersPopupHostFormDeactivate, keeping
            // the button's state in step with the form.
            this.m_hudMarkersPopup.IsPopupOpen = true;
            // Show and bring up the host window.
            this.m_hudMarkersPopupHostForm.Show();
            this.m_hudMarkersPopupHostForm.Enabled = true;
            this.m_hudMarkersPopupHostForm.BringToFront();
            this.m_hudMarkersPopupHostForm.Focus();
            // The form is registered with the auto-pop manager as a dependency of the dialog.
            AutoPopManager.Instance.PushMonitoredForm(this.m_hudMarkersPopupHostForm, AutoPopManager.FormPopType.Dependency, true);
        }

        /// <summary>
        /// Hides the picker when it loses activation; the IsDisposed check keeps it from touching
        /// the button after the panel has been disposed.
        /// </summary>
        private void OnHudMarkersPopupHostFormDeactivate(object sender, EventArgs args)
        {
            if (IsDisposed == false)
            {
                Point mousePosition = Control.MousePosition;
                Point mouseInButton = this.m_hudMarkersPopup.PointToClient(mousePosition);
                Rectangle buttonRectangle = this.m_hudMarkersPopup.ClientRectangle;
                // When the mouse is over the popup button, the click that deactivated the form is
                // about to reach the button, so the flag and tick make
                // OnHudMarkersPopupDropDownClick ignore it.
                if (buttonRectangle.Contains(mouseInButton) == true)
                {
                    this.m_ignoreNextHudMarkersPopupRequest = true;
                    this.m_lastIgnoreRequestTick = Environment.TickCount;
                }

                // The form is hidden, not closed, so the same instance and its size are reused on
                // the next open and persisted by OnLastSaveSettingsChance.
                if (this.m_hudMarkersPopupHostForm.Visible == true)
                {
                    this.m_hudMarkersPopupHostForm.Hide();
                }

                this.m_hudMarkersPopup.IsPopupOpen = false;
            }
        }
    }
}
