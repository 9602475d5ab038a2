namespace Bentley.DTM.Element
{
    using System;
    using System.Collections.Generic;

    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.UI;
    using Bentley.Geometry;
    using Bentley.Properties;
    using PropertyCategory = Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory;
    using PropertyExtendedType = Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType;

    internal partial class DTMPropertyEnabler
    {
        #region Classes

        /// <summary>A class built on first use and added to the schema, its properties put in by fill.</summary>
        private LightweightClass GetClass (ref LightweightClass ecClass, string name, Action<LightweightClass> fill)
        {
            if (null == ecClass)
            {
                ecClass = new LightweightClass (name, true);
                this.Schema.AddClass (ecClass);
                fill (ecClass);
            }

            return ecClass;
        }

        /// <summary>The element's display switches: calculated and source features.</summary>
        internal LightweightClass DTMPropertiesClass
        {
            get { return GetClass (ref m_DTMPropertiesClass, "DTMProperties", c => { FillProperties (c); FillFeatureCategory (c); FillSourceCategory (c); FillSymbologyCategory (c); }); }
        }

        /// <summary>The element's name, its DTM's counts and range.</summary>
        internal LightweightClass DTMInformationClass
        {
            get { return GetClass (ref m_DTMInformationClass, "DTMInformation", FillDisplayCategory); }
        }

        internal LightweightClass DTMEdgeMethodClass
        {
            get { return GetClass (ref m_DTMEdgeMethodClass, "DTMEdgeMethod", FillEdgeMethodCategory); }
        }

        internal LightweightClass DTMSourcePropertiesClass
        {
            get { return GetClass (ref m_DTMSourcePropertiesClass, "DTMSourceProperties", FillSourceCategory); }
        }

        internal LightweightClass DTMFeaturePropertiesClass
        {
            get { return GetClass (ref m_DTMFeaturePropertiesClass, "DTMFeatureProperties", FillFeatureCategory); }
        }

        internal LightweightClass DTMOSTemplateClass
        {
            get { return GetClass (ref m_DTMOSTemplateClass, "DTMOSTemplate", FillSymbologyCategory); }
        }

        /// <summary>A component's display switch.</summary>
        internal LightweightClass SubElementDisplayPropertiesClass
        {
            get
            {
                return GetClass (ref m_subElementDisplayPropertiesClass, "DTMSubElementDisplay", c => AddVisible (c, "Visible"));
            }
        }

        /// <summary>The major and minor contour intervals.</summary>
        internal LightweightClass DTMGeneralContoursClass
        {
            get
            {
                return GetClass (ref m_DTMGeneralContoursClass, "DTMGeneralContours", c =>
                {
                    IECInstance category = ECPropertyPane.CreateCategory ("Contours", StringLocalizer.Instance.GetLocalizedString ("Contours"), null, (int) DTMSortProperty.DisplayCategoryContours);
                    AddProperty (c, "MajorInterval", PropertyExtendedType.DistanceDouble, DTMSortProperty.ContourIntervalMajor, category, DTMPropertySelector.MajorContourInterval, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("MajorInterval"));
                    AddProperty (c, "MinorInterval", PropertyExtendedType.DistanceDouble, DTMSortProperty.ContourIntervalMinor, category, DTMPropertySelector.MinorContourInterval, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("MinorInterval"));
                });
            }
        }

        internal LightweightClass DTMGeneralContoursMajorClass
        {
            get { return GetClass (ref m_DTMGeneralContoursMajorClass, "DTMGeneralContoursMajor", c => AddVisible (c, "MajorContours")); }
        }

        internal LightweightClass DTMGeneralContoursMinorClass
        {
            get { return GetClass (ref m_DTMGeneralContoursMinorClass, "DTMGeneralContoursMinor", c => AddVisible (c, "MinorContours")); }
        }

        private void AddVisible (LightweightClass ecClass, string label)
        {
            ECPropertyPane.SetBooleanDisplayStrings (
                AddProperty (ecClass, "Visible", DTMSortProperty.Visible, PropertyCategory.General, DTMPropertySelector.Visible, false, BooleanType (), StringLocalizer.Instance.GetLocalizedString (label)),
                StringLocalizer.Instance.GetLocalizedString ("On"),
                StringLocalizer.Instance.GetLocalizedString ("Off"));
        }

        /// <summary>A contour component's labels.</summary>
        internal LightweightClass DTMContoursClass
        {
            get
            {
                return GetClass (ref m_DTMContoursClass, "DTMContours", c =>
                {
                    IECInstance category = ECPropertyPane.CreateCategory ("ContourLabel", StringLocalizer.Instance.GetLocalizedString ("ContourLabel"), null, (int) DTMSortProperty.DisplayCategoryContourLabel);
                    ECPropertyPane.SetBooleanDisplayStrings (
                        AddProperty (c, "DrawText", DTMSortProperty.ContourDrawText, category, DTMPropertySelector.ContourDrawText, false, BooleanType (), StringLocalizer.Instance.GetLocalizedString ("DisplayText")),
                        StringLocalizer.Instance.GetLocalizedString ("On"),
                        StringLocalizer.Instance.GetLocalizedString ("Off"));
                    AddProperty (c, "TextInterval", PropertyExtendedType.DistanceDouble, DTMSortProperty.ContourTextInterval, category, DTMPropertySelector.ContourTextInterval, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("TextInterval"));
                    AddProperty (c, "LabelPrecision", DTMSortProperty.ContourLabelPrecision, category, DTMPropertySelector.ContourLabelPrecision, false, IntType (), StringLocalizer.Instance.GetLocalizedString ("LabelPrecision"));
                });
            }
        }

        internal LightweightClass DTMRegionsClass
        {
            get
            {
                return GetClass (ref m_DTMRegionsClass, "DTMRegions", c =>
                {
                    AddProperty (c, "Description", DTMSortProperty.RegionDescription, PropertyCategory.General, DTMPropertySelector.RegionDescription, false, StringType (), StringLocalizer.Instance.GetLocalizedString ("Description"));
                    AddProperty (c, "Tag", DTMSortProperty.RegionTag, PropertyCategory.General, DTMPropertySelector.RegionTag, false, StringType (), StringLocalizer.Instance.GetLocalizedString ("Tag"));
                });
            }
        }

        internal LightweightClass DTMTrianglesClass
        {
            get { return GetClass (ref m_DTMTrianglesClass, "DTMTriangles", c => { }); }
        }

        internal LightweightClass DTMRasterDrapingClass
        {
            get { return GetClass (ref m_DTMRasterDrapingClass, "DTMRasterDraping", c => { }); }
        }

        internal LightweightClass DTMSpotsClass
        {
            get
            {
                return GetClass (ref m_DTMSpotsClass, "DTMSpots", c =>
                {
                    ECPropertyPane.SetBooleanDisplayStrings (
                        AddProperty (c, "WantSpotText", DTMSortProperty.WantSpotText, PropertyCategory.General, DTMPropertySelector.WantSpotText, false, BooleanType (), StringLocalizer.Instance.GetLocalizedString ("DisplayText")),
                        StringLocalizer.Instance.GetLocalizedString ("On"),
                        StringLocalizer.Instance.GetLocalizedString ("Off"));
                    AddProperty (c, "PrefixText", DTMSortProperty.SpotTextPrefix, PropertyCategory.General, DTMPropertySelector.SpotTextPrefix, false, StringType (), StringLocalizer.Instance.GetLocalizedString ("TextPrefix"));
                    AddProperty (c, "SuffixText", DTMSortProperty.SpotTextSuffix, PropertyCategory.General, DTMPropertySelector.SpotTextSuffix, false, StringType (), StringLocalizer.Instance.GetLocalizedString ("TextSuffix"));
                });
            }
        }

        internal LightweightClass DTMFlowArrowsClass
        {
            get { return GetClass (ref m_DTMFlowArrowsClass, "DTMFlowArrows", c => AddProperty (c, "CellSize", DTMSortProperty.FlowArrowCellSize, PropertyCategory.General, DTMPropertySelector.FlowArrowCellSize, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("CellScale"))); }
        }

        internal LightweightClass DTMLowPointsClass
        {
            get { return GetClass (ref m_DTMLowPointsClass, "DTMLowPoints", c => AddProperty (c, "MinimumDepth", PropertyExtendedType.DistanceDouble, DTMSortProperty.LowPointMinimumDepth, PropertyCategory.General, DTMPropertySelector.LowPointMinimumDepth, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("MinimumDepth"))); }
        }

        internal LightweightClass DTMHighPointsClass
        {
            get { return GetClass (ref m_DTMHighPointsClass, "DTMHighPoints", c => AddProperty (c, "CellSize", DTMSortProperty.HighPointCellSize, PropertyCategory.General, DTMPropertySelector.HighPointCellSize, false, DoubleType (), StringLocalizer.Instance.GetLocalizedString ("CellScale"))); }
        }

        internal LightweightClass DTMFeaturesClass
        {
            get { return GetClass (ref m_DTMFeaturesClass, "DTMFeatures", c => { }); }
        }

        private LightweightBooleanType BooleanType ()
        {
            return new LightweightBooleanType (this.GetBooleanDelegate, this.SetBooleanDelegate);
        }

        private LightweightDoubleType DoubleType ()
        {
            return new LightweightDoubleType (this.GetDoubleDelegate, this.SetDoubleDelegate);
        }

        private LightweightInt32Type IntType ()
        {
            return new LightweightInt32Type (this.GetIntDelegate, this.SetIntDelegate);
        }

        private LightweightStringType StringType ()
        {
            return new LightweightStringType (this.GetStringDelegate, this.SetStringDelegate);
        }

        #endregion

        #region Instances

        /// <summary>
        /// A terrain element's instances: its display switches and edge method, then those GetPropertiesDTM adds.
        /// Other elements are not this enabler's.
        /// </summary>
        public override PropertyStatus GetProperties (ECInstanceList propertyList, Bentley.Internal.MicroStation.Elements.Element mstnElement, ECPropertyPane.PropertyCategory categoryMask)
        {
            if (!DTMElementManager.IsDTMElement (mstnElement))
                return PropertyStatus.SourceObjectNotSupported;

            DTMRootElement rootElement = new DTMRootElement (mstnElement);
            foreach (LightweightClass ecClass in new LightweightClass[] { DTMPropertiesClass, DTMEdgeMethodClass })
            {
                IECInstance instance = ecClass.CreateInstance (rootElement);
                instance.ReferenceObject = mstnElement;
                propertyList.Add (instance);
            }

            return GetPropertiesDTM (propertyList, mstnElement, categoryMask, rootElement);
        }

        /// <summary>
        /// The instances that depend on where the element is: a terrain model seen through a reference (or in a
        /// friend model) gets its symbology override switch.
        /// </summary>
        internal PropertyStatus GetPropertiesDTM (ECInstanceList propertyList, Bentley.Internal.MicroStation.Elements.Element mstnElement, ECPropertyPane.PropertyCategory categoryMask, DTMRootElement rootElement)
        {
            Bentley.Internal.MicroStation.ModelReference model = mstnElement.GetModelReference ();
            if (model.IsAttachment || DTMPropertyEnablerHelper.IsFriendModel (model.Handle))
            {
                IECInstance instance = DTMOverrideSymbologyClass.CreateInstance (rootElement);
                instance.ReferenceObject = mstnElement;
                propertyList.Add (instance);
            }

            return PropertyStatus.Success;
        }

        #endregion

        #region Value Delegates

        /// <summary>The values that hold until set; every other one starts at its type's default.</summary>
        static readonly Dictionary<DTMPropertySelector, object> s_defaults = new Dictionary<DTMPropertySelector, object>
        {
            { DTMPropertySelector.WantTriangles, true },
            { DTMPropertySelector.WantContours, true },
            { DTMPropertySelector.WantFeatureSpots, true },
            { DTMPropertySelector.MajorContourInterval, 5.0 },
            { DTMPropertySelector.MinorContourInterval, 1.0 },
            { DTMPropertySelector.ContourTextInterval, 5.0 },
            { DTMPropertySelector.ContourLabelPrecision, 2 },
            { DTMPropertySelector.FlowArrowCellSize, 1.0 },
            { DTMPropertySelector.HighPointCellSize, 1.0 },
            { DTMPropertySelector.SpotCellScale, 1.0 },
        };

        /// <summary>The element data and key a value of the instance is kept under; null data for an element that is gone.</summary>
        static DTMDataRefData Storage (object instanceData, DTMPropertySelector selector, out string key)
        {
            MajorMinor majorMinor = instanceData as MajorMinor;
            if (null != majorMinor)
                instanceData = majorMinor.Items ()[selector == DTMPropertySelector.MinorContourInterval ? 1 : 0];
            DTMSubElement subElement = instanceData as DTMSubElement;
            if (null != subElement)
            {
                key = subElement.Key (selector);
                return subElement.GetElement ().Data;
            }

            DTMRootElement rootElement = instanceData as DTMRootElement;
            key = selector.ToString ();
            return null == rootElement || null == rootElement.DTMElement ? null : rootElement.DTMElement.Data;
        }

        internal static T GetValue<T> (object instanceData, object propertyData)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            string key;
            DTMDataRefData data = Storage (instanceData, selector, out key);
            object value;
            if (null != data && data.Values.TryGetValue (key, out value))
                return (T) value;
            return s_defaults.TryGetValue (selector, out value) ? (T) value : default (T);
        }

        internal static void SetValue<T> (object instanceData, object propertyData, T value)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            string key;
            DTMDataRefData data = Storage (instanceData, selector, out key);
            if (null == data)
                throw new InvalidOperationException ("The terrain element is gone.");
            data.Values[key] = value;
        }

        /// <summary>The source-feature switches are the element's Want*Features; a component's Visible is its own switch.</summary>
        bool GetBooleanDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            DTMRootElement rootElement = instanceData as DTMRootElement;
            DTMSubElement subElement = instanceData as DTMSubElement;
            if (null != subElement && selector == DTMPropertySelector.Visible)
                return subElement.Visible;
            if (null != rootElement && null != rootElement.DTMElement)
            {
                switch (selector)
                {
                    case DTMPropertySelector.WantBreaklineFeatures: return rootElement.DTMElement.WantBreaklineFeatures;
                    case DTMPropertySelector.WantBoundaryFeatures: return rootElement.DTMElement.WantBoundaryFeatures;
                    case DTMPropertySelector.WantContourFeatures: return rootElement.DTMElement.WantContourFeatures;
                    case DTMPropertySelector.WantIslandFeatures: return rootElement.DTMElement.WantIslandFeatures;
                    case DTMPropertySelector.WantHoleFeatures: return rootElement.DTMElement.WantHoleFeatures;
                    case DTMPropertySelector.WantVoidFeatures: return rootElement.DTMElement.WantVoidFeatures;
                }
            }

            return GetValue<bool> (instanceData, propertyData);
        }

        void SetBooleanDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, bool value)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            DTMRootElement rootElement = instanceData as DTMRootElement;
            DTMSubElement subElement = instanceData as DTMSubElement;
            if (null != subElement && selector == DTMPropertySelector.Visible)
            {
                subElement.Visible = value;
                return;
            }

            if (null != rootElement && null != rootElement.DTMElement)
            {
                switch (selector)
                {
                    case DTMPropertySelector.WantBreaklineFeatures: rootElement.DTMElement.WantBreaklineFeatures = value; return;
                    case DTMPropertySelector.WantBoundaryFeatures: rootElement.DTMElement.WantBoundaryFeatures = value; return;
                    case DTMPropertySelector.WantContourFeatures: rootElement.DTMElement.WantContourFeatures = value; return;
                    case DTMPropertySelector.WantIslandFeatures: rootElement.DTMElement.WantIslandFeatures = value; return;
                    case DTMPropertySelector.WantHoleFeatures: rootElement.DTMElement.WantHoleFeatures = value; return;
                    case DTMPropertySelector.WantVoidFeatures: rootElement.DTMElement.WantVoidFeatures = value; return;
                }
            }

            SetValue (instanceData, propertyData, value);
        }

        double GetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            return GetValue<double> (instanceData, propertyData);
        }

        /// <summary>Contour and text intervals must be above zero: ArgumentOutOfRangeException.</summary>
        void SetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            if (value <= 0 && (selector == DTMPropertySelector.MajorContourInterval || selector == DTMPropertySelector.MinorContourInterval || selector == DTMPropertySelector.ContourTextInterval))
                throw new ArgumentOutOfRangeException (selector.ToString (), value, "An interval must be above zero.");
            SetValue (instanceData, propertyData, value);
        }

        /// <summary>The edge method is the root element's.</summary>
        int GetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if (null != rootElement && (DTMPropertySelector) propertyData == DTMPropertySelector.EdgeMethod)
                return rootElement.EdgeMethod;
            return GetValue<int> (instanceData, propertyData);
        }

        void SetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if (null != rootElement && (DTMPropertySelector) propertyData == DTMPropertySelector.EdgeMethod)
                rootElement.EdgeMethod = value;
            SetValue (instanceData, propertyData, value);
        }

        /// <summary>The name is the element's.</summary>
        string GetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if (null != rootElement && (DTMPropertySelector) propertyData == DTMPropertySelector.Name)
                return null == rootElement.DTMElement ? null : rootElement.DTMElement.Name;
            return GetValue<string> (instanceData, propertyData) ?? String.Empty;
        }

        void SetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if (null != rootElement && (DTMPropertySelector) propertyData == DTMPropertySelector.Name)
                rootElement.DTMElement.Name = value;
            else
                SetValue (instanceData, propertyData, value);
        }

        string GetTextElementStyleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            return GetStringDelegate (instanceData, propertyData, arrayIndex, propVal);
        }

        void SetTextElementStyleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
        {
            SetStringDelegate (instanceData, propertyData, arrayIndex, propVal, value);
        }

        /// <summary>The counts of the element's DTM.</summary>
        unsafe long GetInt64Delegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            DTMFeatureStatisticsInfo* info = null == rootElement ? null : rootElement.FeatureInfo;
            if (info == null)
                return 0;
            switch ((DTMPropertySelector) propertyData)
            {
                case DTMPropertySelector.NumTriangles: return info->numTriangles;
                case DTMPropertySelector.NumPoints: return info->numPoints;
                case DTMPropertySelector.NumFeatures: return info->numFeatures;
                case DTMPropertySelector.NumBreaklines: return info->numBreaklines;
                case DTMPropertySelector.NumContours: return info->numContours;
                case DTMPropertySelector.NumVoids: return info->numVoids;
                case DTMPropertySelector.NumIslands: return info->numIslands;
                case DTMPropertySelector.NumHoles: return info->numHoles;
                case DTMPropertySelector.NumPointFeatures: return info->numPointFeatures;
            }

            return 0;
        }

        DPoint3d GetRangeDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if (null == rootElement || null == rootElement.DTMElement)
                return new DPoint3d ();
            DRange3d range = rootElement.DTMElement.Range;
            return (DTMPropertySelector) propertyData == DTMPropertySelector.RangeLow ? range.low : range.high;
        }

        #endregion

        #region Null Delegates

        /// <summary>A source-feature switch of a kind the DTM does not hold is left out.</summary>
        unsafe LWIsNullReturnValue BooleanPropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            DTMFeatureStatisticsInfo* info = null == rootElement ? null : rootElement.FeatureInfo;
            if (info == null)
                return LWIsNullReturnValue.False;
            switch ((DTMPropertySelector) propertyData)
            {
                case DTMPropertySelector.WantBreaklineFeatures: return None (info->numBreaklines);
                case DTMPropertySelector.WantContourFeatures: return None (info->numContours);
                case DTMPropertySelector.WantIslandFeatures: return None (info->numIslands);
                case DTMPropertySelector.WantHoleFeatures: return None (info->numHoles);
                case DTMPropertySelector.WantVoidFeatures: return None (info->numVoids);
                case DTMPropertySelector.WantFeatureSpots: return None (info->numPointFeatures);
                case DTMPropertySelector.WantBoundaryFeatures: return rootElement.HasBoundary ? LWIsNullReturnValue.False : LWIsNullReturnValue.Undefined;
            }

            return LWIsNullReturnValue.False;
        }

        static LWIsNullReturnValue None (long count)
        {
            return count > 0 ? LWIsNullReturnValue.False : LWIsNullReturnValue.Undefined;
        }

        /// <summary>Feature counts show only when the DTM holds such features; triangles and points always show.</summary>
        LWIsNullReturnValue Int64PropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMPropertySelector selector = (DTMPropertySelector) propertyData;
            if (selector == DTMPropertySelector.NumTriangles || selector == DTMPropertySelector.NumPoints)
                return LWIsNullReturnValue.False;
            return None (GetInt64Delegate (instanceData, propertyData, arrayIndex, propVal));
        }

        /// <summary>The edge length applies only to the maximum-triangle-length method (2).</summary>
        LWIsNullReturnValue DoublePropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            DTMRootElement rootElement = instanceData as DTMRootElement;
            if ((DTMPropertySelector) propertyData == DTMPropertySelector.EdgeMethodLength && null != rootElement && 2 != rootElement.EdgeMethod)
                return LWIsNullReturnValue.Undefined;
            return LWIsNullReturnValue.False;
        }

        LWIsNullReturnValue StringPropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            return LWIsNullReturnValue.False;
        }

        #endregion
    }
}
