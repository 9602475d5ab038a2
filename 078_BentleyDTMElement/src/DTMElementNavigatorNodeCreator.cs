/*
 * Hooks DTM elements into the element navigator and the property pane. A singleton node creator
 * registers itself with the navigator node creator manager and the property filter list, and
 * forwards action requests to a node's domain adapter. Property-pane editors and type converters
 * for line style, color and weight open drop-down controls and show "by level" values. When every
 * selected item shares one level, they also append that level's setting. Further types cover the
 * edge option list, a delegate-backed friend-model check, and state of the DTM root element
 * wrapper, which holds a native feature-statistics pointer freed on dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BD = Bentley.Interop.MicroStationDGN;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;

using Bentley.ECObjects.UI;
using Bentley.Civil.DTM.ECCategory;
using Bentley.Civil.DTM;
using Bentley.Civil.DTM.Element;
using System.Collections;
using Bentley.ECObjects.Instance;
using static Bentley.MicroStation.WinForms.ECPropertyPane.Utils;

/*__PUBLISH_SECTION_START__*/
namespace Bentley.DTM.Element
/*__PUBLISH_SECTION_END__*/
{
    // When the DLL is loaded the Instance is created
	[InstanceOnLoad]
    internal partial class DTMElementNavigatorNodeCreator : IElementNavigatorNodeCreator, IECPresentationFilter, IActionGenerator
    {
        /// <summary>
        /// Holds the most recently constructed instance; every constructor call overwrites it, so
        /// Instance returns whichever object was built last.
        /// </summary>
        static DTMElementNavigatorNodeCreator s_instance;
        
        /// <summary>
        /// Registration happens in the constructor, so each construction adds this object to the
        /// navigator manager, when Get returns one, and to the property filter list.
        /// </summary>
        public DTMElementNavigatorNodeCreator()
        {
            s_instance = this;
            // Get() is checked for null first, so registration with the navigator is skipped when
            // no manager is available, while the property filter is still added.
            if (null != DgnNavigatorNodeCreatorManager.Get())
                DgnNavigatorNodeCreatorManager.Get().AddNavigatorNodeCreator(this);

            Bentley.Properties.PropertyManager.Instance.PropertyFilters.Add(this);
        }

        /// <summary>
        /// Creates an instance only when none has been assigned yet; because the constructor itself
        /// sets s_instance, an instance built elsewhere is reused here.
        /// </summary>
        public static DTMElementNavigatorNodeCreator Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new DTMElementNavigatorNodeCreator();

                return s_instance;
            }
        }


        #region IActionGenerator Members

        /// <summary>
        /// Only nodes whose domain adapter implements IDTMActionGenerator contribute actions; for
        /// any other node the method returns 0 and leaves actionArrayOut untouched, otherwise the
        /// count comes straight from the adapter.
        /// </summary>
        public virtual int GetActionList(NavigatorNode nodeIn, List<Bentley.DesignExplorer.Action> actionArrayOut)
        {
            IDTMActionGenerator domainAdapter = nodeIn.DomainAdapter as IDTMActionGenerator;

            if (null == domainAdapter)
                return 0;

            return domainAdapter.GetDTMActionList(nodeIn, actionArrayOut);

        }

        #endregion
    }

    /// <summary>
    /// Adds no behaviour of its own to the base view-flags editor.
    /// </summary>
    public class MrDTMViewFlagsTypeEditor : Bentley.Properties.Raster.ViewFlagsTypeEditor
    {
        public MrDTMViewFlagsTypeEditor()
        { }
    }

    /// <summary>
    /// Reuses the base density editor and only replaces the three icon names it shows.
    /// </summary>
    public class MrDTMViewPointDensityTypeEditor : Bentley.PointCloud.DensityEditor
    {
        public MrDTMViewPointDensityTypeEditor()
        { }

        /// <summary>
        /// Each override returns the name under which the base editor looks up the icon for one
        /// density level, so a changed string must still name an existing icon.
        /// </summary>
        protected override string GetLowDensityIconName()
        {
            return "STMDensityLowPoint";
        }

        protected override string GetMedDensityIconName()
        {
            return "STMDensityMedPoint";
        }

        protected override string GetHighDensityIconName()
        {
            return "STMDensityHighPoint";
        }
    }

//-------------------------------------------------------------------------------------
    public class DTMPropertyEnablerHelper
    {
        /// <summary>
        /// Static, so one delegate serves the whole process; it stays null until a caller assigns
        /// it through the IsFriendModelDelegate property.
        /// </summary>
        static IsFriendModelDelegate m_isFriendModelDelegate;            

        //-------------------------------------------------------------------------------------
        private DTMPropertyEnablerHelper() {}

        //-------------------------------------------------------------------------------------
        public static IsFriendModelDelegate IsFriendModelDelegate
        {
            get { return m_isFriendModelDelegate; }
            set { m_isFriendModelDelegate = value; }
        }

        //-------------------------------------------------------------------------------------
        // NOTE: This function ALWAYS returns false unless IsFriendModelDelegate is set.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsFriendModel(IntPtr modelRef)
        {
            if (null != m_isFriendModelDelegate)
                return m_isFriendModelDelegate(modelRef);

            return false;
        }
    }

    /// <summary>
    /// Pairs a major and a minor contour sub-element in one list, with the major contour at index 0
    /// and the minor at index 1.
    /// </summary>
    internal class MajorMinor
    {
        private List<DTMSubElement> m_contourList;
        public MajorMinor(DTMSubElement majorContourElement, DTMSubElement minorContourElement)
        {
            m_contourList = new List<DTMSubElement>();
            m_contourList.Add(majorContourElement);
            m_contourList.Add(minorContourElement);
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so a caller that adds or removes
        /// items changes this object.
        /// </summary>
        public List<DTMSubElement> Items()
        {
            return m_contourList;
        }
    }

    /// <summary>
    /// Outside code cannot call new on this editor directly because the constructor is private; it
    /// passes fixed flags to the base display style editor.
    /// </summary>
    public class DisplayStyleEditorForThematic : Bentley.MicroStation.WinForms.ECPropertyPane.DisplayStyleEditor
    {
        private DisplayStyleEditorForThematic() : base(true, false, true)
        { }
    }

    internal partial class DTMRootElement : IDisposable
    {
        /// <summary>
        /// Native memory for feature statistics, released only in NativeObjectCleanup; null means
        /// there is nothing to free.
        /// </summary>
        private unsafe DTMFeatureStatisticsInfo* m_featureInfo;
        private bool m_hasRandomPoints;
        private int m_regionCount;
        private bool m_hasRegionsCount;
        private NavigatorNode m_node;
        private Bentley.Internal.MicroStation.Elements.Element m_element;
        private Bentley.Internal.MicroStation.Elements.Element m_symbologyElement;
        private bool m_hasBoundary;
        /// <summary>
        /// Cached edge method, read once by GetEdgeMethod in the constructor; the EdgeMethod setter
        /// changes only this cached value.
        /// </summary>
        int m_edgeMethod;
        /// <summary>
        /// m_element is assigned before GetEdgeMethod and UpdateSymbologyElement run, so both calls
        /// can use the wrapped element.
        /// </summary>
        public unsafe DTMRootElement(Bentley.Internal.MicroStation.Elements.Element element)
        {
            m_element = element;
            m_featureInfo= null;
            m_hasRegionsCount = false;
            m_regionCount = 0;            
            m_hasBoundary = false;
            m_edgeMethod = this.GetEdgeMethod();
            UpdateSymbologyElement();             
        }

        private void ManagedObjectCleanup()
        {
        }

        /// <summary>
        /// Copies the pointer to a local, deletes it through Module1.delete when it is non-null,
        /// then nulls the field so a second cleanup call frees nothing.
        /// </summary>
        private unsafe void NativeObjectCleanup()
        {
            DTMFeatureStatisticsInfo* featureInfo = m_featureInfo;
            if (featureInfo != null)
                { Module1.delete(featureInfo); };
            m_featureInfo = null;
        }

        public int EdgeMethod
        {
            get { return m_edgeMethod; }
            set { m_edgeMethod = value; }
        }
        
        public Bentley.Internal.MicroStation.Elements.Element Element
        {
            get { return m_element; }
        }

        /// <summary>
        /// Returns null when no symbology element is held; if the native reference reports its
        /// element as deleted, UpdateSymbologyElement runs first so the caller gets the refreshed
        /// element.
        /// </summary>
        public unsafe Bentley.Internal.MicroStation.Elements.Element SymbologyElement
        {
            get
            {
                if (null == m_symbologyElement)
                    return null;
                if (Module1.elementRef_isElementDeleted((IElementRef*) m_symbologyElement.ElementRef.ToPointer()) != 0)
                    UpdateSymbologyElement();               

                return m_symbologyElement;
            }
        }

        /// <summary>
        /// Stores the navigator node that RefreshNode acts on; until a node is set, RefreshNode
        /// does nothing.
        /// </summary>
        public void SetNode(NavigatorNode node)
        {
            m_node = node;
        }

        //_DOCUMENTATION_START_
        //!%METHOD:
        //!Name: RefreshNode
        //!Description: Reload and refresh the node if it exists.
        //_DOCUMENTATION_END_

        public void RefreshNode()
        {
            if (m_node != null)
            {
                // Reload runs before Refresh, so the redrawn node shows the reloaded content.
                m_node.Reload();
                m_node.Refresh();
            }
        }

        public unsafe bool HasRandomPoints
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The FeatureInfo getter runs for its side effect and its result is discarded;
                // reading m_hasRandomPoints alone would skip that getter.
                _ = FeatureInfo;
                return m_hasRandomPoints;
            }
        }

        /// <summary>
        /// Returns the cached flag, which the constructor sets to false.
        /// </summary>
        public bool HasBoundary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_hasBoundary; }
        }

        /// <summary>
        /// Managed cleanup runs only when called through Dispose(), while the native pointer is
        /// released on both the dispose and the finalizer path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
           if (disposing)
           {
                ManagedObjectCleanup();
            }
           NativeObjectCleanup();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the native memory has already been released by
            // Dispose(true).
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    internal class LineStyleEditor : Bentley.MicroStation.WinForms.ECPropertyPane.LineStyleEditor
    {
        /// <summary>
        /// The panel, editor service and m_value are fields because the event handlers run while
        /// DropDownControl blocks, and they write the chosen style into m_value for EditValue to
        /// read once it returns.
        /// </summary>
        Bentley.MicroStation.WinForms.Controls.LineStyleDropDownPanel m_editorPanel;
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc;
        private object m_value;

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance instance = propertyValue.Instance;
            Bentley.Internal.MicroStation.ModelReference modelRef = GetModelRefFromInstance(instance);
            if (null == instance)
                return value;

            System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            m_edSvc = edSvc;
            if (null == edSvc)
                return value;

            Bentley.Internal.MicroStation.LineStyleID styleId = new Bentley.Internal.MicroStation.LineStyleID();
            // A stored int converts directly to a LineStyleID; a value of any other type opens the
            // panel at InvalidStyle.
            if (value is int)
                styleId = (Bentley.Internal.MicroStation.LineStyleID)((int)value);
            else
                styleId = Bentley.Internal.MicroStation.LineStyleID.InvalidStyle;

            // Capability 17 is switched on only while the panel is constructed, and its previous
            // setting is restored immediately afterwards.
            int oldSetting = Module1.mdlCapability_isEnabled(17u);
            Module1.mdlCapability_set(17u, 1);
            Bentley.Internal.MicroStation.LineStyleID? styleIdBoxed = styleId;
            m_editorPanel = new Bentley.MicroStation.WinForms.Controls.LineStyleDropDownPanel(modelRef, true, styleIdBoxed);
            Module1.mdlCapability_set(17u, oldSetting);

            m_editorPanel.Height = 200;
            // All three handlers end by closing the drop-down, which releases the blocking
            // DropDownControl call below.
            m_editorPanel.ItemSelected += new EventHandler(ItemSelected);
            m_editorPanel.EnterPressed += new EventHandler(EnterPressed);
            m_editorPanel.EscapePressed += new EventHandler(EscapePressed);
            m_value = value;
            // Blocks until a handler calls CloseDropDown. m_value then holds either the original
            // value, after Escape or an invalid pick, or the selected style id stored as an int.
            m_edSvc.DropDownControl(m_editorPanel);
            object styleIdResult = m_value;
            if ((object)Bentley.Internal.MicroStation.LineStyleID.InvalidStyle != styleIdResult)
                value = styleIdResult;

            // The panel is disposed after every edit, and a new one is built on the next call.
            if (null != m_editorPanel)
                m_editorPanel.Dispose();

            return value;
        }

        /// <summary>
        /// The selection is stored only when it is not InvalidStyle; the cast expects SelectedValue
        /// to hold a LineStyleID.
        /// </summary>
        public void ItemSelected(object sender, EventArgs args)
        {
            Bentley.Internal.MicroStation.LineStyleID styleId = (Bentley.Internal.MicroStation.LineStyleID)m_editorPanel.SelectedValue;
            if (Bentley.Internal.MicroStation.LineStyleID.InvalidStyle != styleId)
                m_value = (int)styleId;

            m_edSvc.CloseDropDown();
        }

        /// <summary>
        /// Behaves the same as ItemSelected, so pressing Enter commits the highlighted style.
        /// </summary>
        public void EnterPressed(object sender, EventArgs args)
        {
            Bentley.Internal.MicroStation.LineStyleID styleId = (Bentley.Internal.MicroStation.LineStyleID)m_editorPanel.SelectedValue;
            if (Bentley.Internal.MicroStation.LineStyleID.InvalidStyle != styleId)
                m_value = (int)styleId;

            m_edSvc.CloseDropDown();
        }

        /// <summary>
        /// Closes without touching m_value, so EditValue returns the value it started with.
        /// </summary>
        public void EscapePressed(object sender, EventArgs args)
        {
            m_edSvc.CloseDropDown();
        }
    }

    internal class LineStyleTypeConverter : Bentley.MicroStation.WinForms.ECPropertyPane.LineStyleTypeConverter
    {
        /// <summary>
        /// Only int values become style names; a string value is returned as it is, and a value of
        /// any other type gives null.
        /// </summary>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object value)
        {
            if (value is int)
            {
                IECInstance instance = propVal.Instance;
                if (null == instance)
                    return null;
                Bentley.Internal.MicroStation.LineStyleID styleId = new Bentley.Internal.MicroStation.LineStyleID();
                // When a level is available, the model comes from the element behind the
                // instance's ReferenceObject; otherwise GetModelRefFromInstance supplies it.
                if (null != propVal.GetLevel())
                {
                    IntPtr modelRef = (instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element).ModelRef;
                    Bentley.Internal.MicroStation.LineStyleID styleID = (Bentley.Internal.MicroStation.LineStyleID)((int)value);
                    styleId = styleID;
                    Bentley.Internal.MicroStation.LineStyle lineStyle = new Bentley.Internal.MicroStation.LineStyle(modelRef, styleID);
                    // For a by-level style, every selected value is compared. For example, items
                    // on levels 5, 5 and 5 give "name (level style name)", while levels 5 and 7
                    // give only ByLevelString.
                    if (Bentley.Internal.MicroStation.LineStyleID.StyleByLevel == styleID)
                    {
                        IEnumerator enumerator = propertyDescriptor.GetEnumerator();
                        Bentley.Internal.MicroStation.Level level2 = null;
                        bool isSame = true;
                        if (enumerator.MoveNext())
                        {
                            // The first level found becomes level2 and later levels are compared
                            // with it by Number; continue inside do/while jumps to the loop
                            // condition, so the enumerator still advances.
                            do
                            {
                                IECPropertyValue item = enumerator.Current as IECPropertyValue;
                                if (null != item)
                                {
                                    Bentley.Internal.MicroStation.Level level = item.GetLevel();
                                    if (null != level)
                                    {
                                        if (null == level2)
                                        {
                                            level2 = level;
                                            continue;
                                        }
                                        Bentley.Internal.MicroStation.LevelID number = level.Number;
                                        if (level2.Number != number)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            while (enumerator.MoveNext());
                        }
                        // isSame stays true when no levels were found, so the null check on level2
                        // is what sends that case to ByLevelString.
                        if (isSame && null != level2)
                        {
                            Bentley.Internal.MicroStation.LineStyle physical = new Bentley.Internal.MicroStation.LineStyle(modelRef, level2);
                            return String.Format("{0} ({1})", lineStyle.Name, physical.Name);
                        }
                        return Bentley.Internal.MicroStation.LineStyle.ByLevelString;
                    }
                    return lineStyle.Name;
                }
                Bentley.Internal.MicroStation.ModelReference modelReference = GetModelRefFromInstance(propVal.Instance);
                if (value is int)
                    styleId = (Bentley.Internal.MicroStation.LineStyleID)((int)value);
                else
                    styleId = (Bentley.Internal.MicroStation.LineStyleID)value;
                // Without a level, the name is looked up through the model reference returned by
                // GetModelRefFromInstance.
                return new Bentley.Internal.MicroStation.LineStyle(modelReference, styleId).Name;
            }
            string stringValue = value as string;
            if (null != stringValue)
                return stringValue;
            return null;
        }
    }

    internal class ColorEditor : Bentley.MicroStation.WinForms.ECPropertyPane.ColorEditor
    {
        /// <summary>
        /// Returns value unchanged when there is no instance or no editor service. Otherwise it
        /// opens a color control built on a clone of the current color, so the stored color is
        /// untouched while the user browses.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value, Bentley.ECObjects.Instance.IECPropertyValue propertyValue, Bentley.ECObjects.UI.ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance instance = propertyValue.Instance;
            if (null != instance)
            {
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                m_edSvc = edSvc;
                if (null == edSvc)
                    return value;

                // Capability 17 is enabled only while the color control is constructed, then
                // restored to its prior setting.
                int oldSetting = Module1.mdlCapability_isEnabled(17u);
                Module1.mdlCapability_set(17u, 1);
                Bentley.Internal.MicroStation.Elements.ElementColor elemColor = (Bentley.Internal.MicroStation.Elements.ElementColor)propertyValue.NativeValue;
                Bentley.MicroStation.WinForms.Controls.ColorControl colorControl = new Bentley.MicroStation.WinForms.Controls.ColorControl(GetModelRefFromInstance(propertyValue.Instance), (Bentley.Internal.MicroStation.Elements.ElementColor)elemColor.Clone(), this);
                Module1.mdlCapability_set(17u, oldSetting);
                // For a level-sourced color, only the first enumerated item's level supplies the
                // by-level preview color, and it is cloned before being handed over.
                if (elemColor.Source == Bentley.Internal.MicroStation.Elements.ColorSource.Level)
                {
                    IEnumerator enumerator = propertyDescriptor.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        IECPropertyValue item = enumerator.Current as IECPropertyValue;
                        if (null != item)
                        {
                            Bentley.Internal.MicroStation.Level level = item.GetLevel();
                            if (null != level)
                            {
                                colorControl.ByLevelColor = (Bentley.Internal.MicroStation.Elements.ElementColor)level.ElementColor.Clone();
                            }
                        }
                    }
                }
                
                m_edSvc.DropDownControl(colorControl);
                // The result is replaced only when the control reports that Cancel was not
                // clicked; otherwise the original value is returned.
                if (!colorControl.CancelClicked())
                {
                    value = colorControl.SelectedColor;
                }                
            }
            return value;
        }
    }

    public class ColorTypeConverter : Bentley.MicroStation.WinForms.ECPropertyPane.ColorTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object value)
        {
            // A string value passes through unchanged, and a value that is neither a string nor an
            // ElementColor gives an empty string.
            string convertedValue = value as string;
            if (null == convertedValue)
            {
                Bentley.Internal.MicroStation.Elements.ElementColor elementColor = value as Bentley.Internal.MicroStation.Elements.ElementColor;
                if (null == elementColor)
                    return String.Empty;

                convertedValue = elementColor.ToString();
                // A level-sourced color becomes "color (level color)" only when every selected
                // item with a level shares the same level number; otherwise the plain color text
                // is kept.
                if (elementColor.Source == Bentley.Internal.MicroStation.Elements.ColorSource.Level)
                {
                    IEnumerator enumerator = propertyDescriptor.GetEnumerator();
                    Bentley.Internal.MicroStation.Level level2 = null;
                    bool isSame = true;
                    if (enumerator.MoveNext())
                    {
                        do
                        {
                            IECPropertyValue item = enumerator.Current as IECPropertyValue;
                            if (null != item)
                            {
                                Bentley.Internal.MicroStation.Level level = item.GetLevel();
                                if (null != level)
                                {
                                    if (null == level2)
                                    {
                                        level2 = level;
                                        continue;
                                    }
                                    Bentley.Internal.MicroStation.LevelID number = level.Number;
                                    if (level2.Number != number)
                                    {
                                        isSame = false;
                                    }
                                }
                            }
                        }
                        while (enumerator.MoveNext());
                    }
                    if (isSame && null != level2)
                    {
                        convertedValue = String.Format("{0} ({1})", convertedValue, level2.ElementColor);
                    }
                }
            }

            return convertedValue;
        }
    }
    
    internal class WeightEditor : Bentley.MicroStation.WinForms.ECPropertyPane.WeightEditor
    {
        /// <summary>
        /// The panel, editor service and m_value are fields because the event handlers fill m_value
        /// while DropDownControl blocks in EditValue.
        /// </summary>
        Bentley.MicroStation.WinForms.Controls.LineWeightDropDownPanel m_editorPanel;
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_edSvc;
        private object m_value;


        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // value comes back unchanged when there is no instance or no editor service.
            if (null != propertyValue.Instance)
            {
                System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                m_edSvc = edSvc;
                if (null != edSvc)
                {
                    // Capability 17 is enabled only while the weight panel is constructed, then
                    // restored.
                    int oldSetting = Module1.mdlCapability_isEnabled(17u);
                    Module1.mdlCapability_set(17u, 1);
                    m_editorPanel = new Bentley.MicroStation.WinForms.Controls.LineWeightDropDownPanel();
                    Module1.mdlCapability_set(17u, oldSetting);
                    // The panel starts at the property's current integer weight, and that integer
                    // remains the result if the user presses Escape.
                    m_editorPanel.SelectedValue = propertyValue.IntValue;
                    object weightId = propertyValue.IntValue;
                    m_editorPanel.Height = 200;
                    m_editorPanel.ItemSelected += new EventHandler(ItemSelected);
                    m_editorPanel.EnterPressed += new EventHandler(EnterPressed);
                    m_editorPanel.EscapePressed += new EventHandler(EscapePressed);
                    m_value = weightId;
                    m_edSvc.DropDownControl(m_editorPanel);
                    // Unlike the line style editor, the selected value is taken as it is, with no
                    // check against an invalid value.
                    value = m_value;
                    if (null != m_editorPanel)
                        m_editorPanel.Dispose();
                }
            }            
            
            return value;
        }

        public void ItemSelected(object sender, EventArgs args)
        {
             m_value = m_editorPanel.SelectedValue;
             m_edSvc.CloseDropDown();
        }

        public void EnterPressed(object sender, EventArgs args)
        {
            m_value = m_editorPanel.SelectedValue;
            m_edSvc.CloseDropDown();
        }

        public void EscapePressed(object sender, EventArgs args)
        {
            m_edSvc.CloseDropDown();
        }

    }

    internal class WeightTypeConverter : Bentley.MicroStation.WinForms.ECPropertyPane.WeightTypeConverter
    {
        /// <summary>
        /// Gives null for non-int values or a missing instance. For ints it gives the weight itself
        /// when it lies in 0..MaximumLineWeights (for example 3 gives "3"), the by-level or by-cell
        /// strings for those codes, and an empty string for any other int.
        /// </summary>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object value)
        {
            string str = string.Empty;
            if (value is int && null != propVal.Instance)
            {
                int weight = (int)value;
                Bentley.Internal.MicroStation.LevelID number;
                if ((0 <= weight) && (weight <= (int)Bentley.Internal.MicroStation.Weight.MaximumLineWeights))
                    return weight.ToString();

                if (weight == (int)Bentley.Internal.MicroStation.Weight.WeightByLevel)
                {
                    // Appends the level's weight to ByLevelString only when all selected items
                    // with a level share one level number; mixed levels give ByLevelString alone.
                    IEnumerator enumerator = propertyDescriptor.GetEnumerator();
                    Bentley.Internal.MicroStation.Level level2 = null;
                    bool isSame = true;
                    if (enumerator.MoveNext())
                    {
                        do
                        {
                            IECPropertyValue item = enumerator.Current as IECPropertyValue;
                            if (null != item)
                            {
                                Bentley.Internal.MicroStation.Level level = item.GetLevel();
                                if (null != level)
                                {
                                    if (null == level2)
                                    {
                                        level2 = level;
                                        continue;
                                    }
                                    number = level.Number;
                                    if (level2.Number != number)
                                    {
                                        isSame = false;
                                    }
                                }
                            }
                        }
                        while (enumerator.MoveNext());
                    }
                    if (isSame && null != level2)
                    {
                        return String.Format("{0} ({1})", Bentley.Internal.MicroStation.LineStyle.ByLevelString, level2.ElementWeight);
                    }
                    return Bentley.Internal.MicroStation.LineStyle.ByLevelString;
                }
                if (weight == (int)Bentley.Internal.MicroStation.Weight.WeightByCell)
                {
                    str = Bentley.Internal.MicroStation.LineStyle.ByCellString;
                }
                return str;
            }
            return null;
            
        }
    }

    /// <summary>
    /// Shows -1 as the localized "ByBoundary" text, while the standard value list offers only 0, 1
    /// and 2, so -1 can be displayed but not picked from the list.
    /// </summary>
    internal class EdgeOptionTypeConverter : ECSimpleListTypeConverter
    {
        string m_byBoundaryStr;

        public EdgeOptionTypeConverter()
        {
            // The "ByBoundary" text is localized once, when the converter is created.
            m_byBoundaryStr = StringLocalizer.Instance.GetLocalizedString("ByBoundary");
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only an int -1 converted to string takes this path; every other value and target
            // type falls through to the base converter.
            if (value is int && destinationType == typeof(string) && (int) value == -1)
                return m_byBoundaryStr;

            return base.ConvertTo(context, culture, value, destinationType);
        }
                
        protected override ECStandardValueMemberArray  GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // Builds the choices on each call as localized name and value pairs: None is 0,
            // Slivers is 1 and MaxTriangleLength is 2.
            ECStandardValueMemberArray nameValuePairArray = new ECStandardValueMemberArray();
            
            nameValuePairArray.Add(new ECStandardValueMember(StringLocalizer.Instance.GetLocalizedString("None"), 0));
            nameValuePairArray.Add(new ECStandardValueMember(StringLocalizer.Instance.GetLocalizedString("Slivers"), 1));
            nameValuePairArray.Add(new ECStandardValueMember(StringLocalizer.Instance.GetLocalizedString("MaxTriangleLength"), 2));
            return nameValuePairArray;
        }
    }
}
