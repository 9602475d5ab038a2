/*
 * Keeps a drawing's styles grouped by StyleType, with each group keyed by Guid, and fills it with
 * built-in defaults when it is constructed. Add is the path every style takes into a group. It
 * rejects a second style whose name matches one already in that group, ignoring case, and returns
 * the stored one instead. Within a group, styles can be flagged as current, and the lookups return
 * the first flagged style they meet. SerializeIn clears everything, rebuilds the styles from the
 * stream through Add, links parent styles by Guid, and adds the seal sheet styles when the
 * stream's internal version is below 2. SerializeOut writes the layout it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CPGraphic.Document.Settings;


namespace CPGraphic.Style
{
    public class CPStyleCollection:SysaNix.CPObject
    {
        /// <summary>
        /// The outer map gets one entry for every StyleType value in the constructor, and Clear
        /// only empties the inner maps. So Styles[type] finds a group for any declared enum value.
        /// </summary>
        private Dictionary<StyleType, Dictionary< Guid, CPStyle>> Styles { get; set; }
        /// <summary>
        /// The drawing settings are kept in the base object's Parent, and this property casts them
        /// back. Every default style is built against them.
        /// </summary>
        public CPDrawingSettings DrawingSetting
        {
            get { return (CPDrawingSettings)Parent; }
            private set { this.Parent = value; }
        }

        public CPStyleCollection(CPDrawingSettings drawingSettings)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            // This must be set before the defaults are created, because every style constructor
            // below is passed DrawingSetting.
            this.DrawingSetting = drawingSettings;
            Styles = new Dictionary<StyleType, Dictionary<Guid, CPStyle>>();
            // Each enum value gets an empty group before any Add runs. Add indexes Styles by the
            // style's type and would throw KeyNotFoundException for a missing group.
            foreach (StyleType styleType in Enum.GetValues(typeof(StyleType)))
            {
                Dictionary<Guid, CPStyle> newStyleCollection = new Dictionary<Guid, CPStyle>();
                Styles.Add(styleType, newStyleCollection);
            }

            CreateDefaultStyles();
        }


        /// <summary>
        /// The old set is added first. If a later style has the same StyleType and the same name
        /// (ignoring case) as an earlier one, Add keeps the earlier style and drops the later. So
        /// the first call wins such ties.
        /// </summary>
        private void CreateDefaultStyles()
        {
            CreateOldTgStyles();
            CreatePowerPlatformStyles();
        }
        
        /// <summary>
        /// Each default gets a literal Guid, so a built-in style has the same key in every
        /// collection. The flags mark it as the default and current style of its group.
        /// </summary>
        private void CreatePowerPlatformStyles()
        {
            //adicionar point style
            CPStylePointStyle ps = new CPStylePointStyle("EVDEFEN", CPStyleStrings.DefaultPointStyleString, this.DrawingSetting);
            ps.Guid = new Guid("6FEC65F8-A92D-4AFD-ADC1-D448D93D9B4E");
            ps.IsDefaultStyle = true;
            ps.IsCurrentStyle = true;
            Add(ps);

            //adicionar ramp style
            CPStyleRampStyle rs = new CPStyleRampStyle("EVDEFEN", CPStyleStrings.DefaultRampStyleString, DrawingSetting);
            rs.Guid = new Guid("9edd4c47-c02e-41b6-8aef-81e81c995b1c");
            rs.IsDefaultStyle = true;
            rs.IsCurrentStyle = true;
            Add(rs);


            //adicionar sheetstyle
            CPStyleSheetStyle ss1 = new CPStyleSheetStyle("EVDEFEN-A0", CPStyleStrings.DefaultSheetA0StyleString, DrawingSetting, 1.144, 0.821);
            ss1.Guid = new Guid("c8867680-f263-4407-9024-93c22695260e");
            ss1.IsDefaultStyle = true;
            ss1.IsCurrentStyle = true;
            Add(ss1);
            
            CPStyleSheetStyle ss2 = new CPStyleSheetStyle("EVDEFEN-A1", CPStyleStrings.DefaultSheetA1StyleString, DrawingSetting, 0.796, 0.574);
            ss2.Guid = new Guid("be040333-eff2-45de-bcb2-d351b245cf5e");
            ss2.IsDefaultStyle = false;
            ss2.IsCurrentStyle = false;
            Add(ss2);
            
            CPStyleSheetStyle ss3 = new CPStyleSheetStyle("EVDEFEN-A2", CPStyleStrings.DefaultSheetA2StyleString, DrawingSetting, 0.549, 0.400);
            ss3.Guid = new Guid("02bd8060-a9a7-4df9-8fad-4580a893b5de");
            ss3.IsDefaultStyle = false;
            ss3.IsCurrentStyle = false;
            Add(ss3);
            
            CPStyleSheetStyle ss4 = new CPStyleSheetStyle("EVDEFEN-A3", CPStyleStrings.DefaultSheetA3StyleString, DrawingSetting, 0.375, 0.277);
            ss4.Guid = new Guid("100da3d0-bbe8-4ad0-9fe1-8c3122d8d0ac");
            ss4.IsDefaultStyle = false;
            ss4.IsCurrentStyle = false;
            Add(ss4);

            CPStyleSheetStyle ss5 = new CPStyleSheetStyle("EVDEFEN-A4", CPStyleStrings.DefaultSheetA4StyleString, DrawingSetting, 0.175, 0.277);
            ss5.Guid = new Guid("fe48a35b-3311-47ec-ba2e-fba3a5387beb");
            ss5.IsDefaultStyle = false;
            ss5.IsCurrentStyle = false;
            Add(ss5);

            // SerializeIn also calls this for streams whose internal version is below 2.
            AddABNTStylesWithSeal();

            //adicionar tablestyle
            CPStyleTableStyle ts = new CPStyleTableStyle("EVDEFEN", CPStyleStrings.DefaultTableStyleString, this.DrawingSetting);
            ts.Guid = new Guid("ed9df1bc-16a5-4f89-9714-b87b5ab06810");
            ts.IsDefaultStyle = true;
            ts.IsCurrentStyle = true;
            Add(ts);


            //adicionar graphicscalestyle
            CPStyleGraphicScaleStyle gs = new CPStyleGraphicScaleStyle("EVDEFEN", CPStyleStrings.DefaultGraphicScaleStyleString, this.DrawingSetting);
            gs.Guid = new Guid("b4d356b1-65a9-495e-b254-464f8b7591cc");
            gs.IsDefaultStyle = true;
            gs.IsCurrentStyle = true;
            Add(gs);
        }

        /// <summary>
        /// Adds five sheet styles, none of them default or current. Add returns the stored entry
        /// when a style with the same name is already in the group, so calling this again on a
        /// collection that already holds these names adds nothing.
        /// </summary>
        private void AddABNTStylesWithSeal()
        {
            CPStyleSheetStyle ss1 = new CPStyleSheetStyle("ABNT A0 Seal",
                CPStyleStrings.DefaultSheetA0SealStyleString, DrawingSetting, 0.969, 0.821);
            ss1.Guid = new Guid("7cec2e61-bab6-43e5-bcbe-6c3222ec0983");
            ss1.IsDefaultStyle = false;
            ss1.IsCurrentStyle = false;
            Add(ss1);

            CPStyleSheetStyle ss2 = new CPStyleSheetStyle("ABNT A1 Seal",
                CPStyleStrings.DefaultSheetA1SealStyleString, DrawingSetting, 0.621, 0.574);
            ss2.Guid = new Guid("4653b209-433a-4e6a-9ede-94bd8e85b202");
            ss2.IsDefaultStyle = false;
            ss2.IsCurrentStyle = false;
            Add(ss2);

            CPStyleSheetStyle ss3 = new CPStyleSheetStyle("ABNT A2 Seal",
                CPStyleStrings.DefaultSheetA2SealStyleString, DrawingSetting, 0.374, 0.400);
            ss3.Guid = new Guid("0911d5ad-9f4b-4bdb-a3c7-efe5e62872ef");
            ss3.IsDefaultStyle = false;
            ss3.IsCurrentStyle = false;
            Add(ss3);

            CPStyleSheetStyle ss4 = new CPStyleSheetStyle("ABNT A3 Seal",
                CPStyleStrings.DefaultSheetA3SealStyleString, DrawingSetting, 0.200, 0.277);
            ss4.Guid = new Guid("03aff750-87dc-4a47-8313-ec6a4a2fc5f3");
            ss4.IsDefaultStyle = false;
            ss4.IsCurrentStyle = false;
            Add(ss4);

            CPStyleSheetStyle ss5 = new CPStyleSheetStyle("ABNT A4 Seal",
                CPStyleStrings.DefaultSheetA4SealStyleString, DrawingSetting, 0.175, 0.207);
            ss5.Guid = new Guid("5f0e334a-2723-4477-b0b3-d67ea3f3785f");
            ss5.IsDefaultStyle = false;
            ss5.IsCurrentStyle = false;
            Add(ss5);
        }

        /// <summary>
        /// Every style here is named "EVDEFEN" and flagged default and current. Add compares names
        /// only within one StyleType group, so a repeated name is kept for each style whose type
        /// differs from the others.
        /// </summary>
        private void CreateOldTgStyles()
        {
            //adicionar line style
            CPStyleLine ls = new CPStyleLine("EVDEFEN", CPStyleStrings.DefaultLineStyleString, this.DrawingSetting);
            ls.Guid = new Guid("7b94d2a7-3042-102f-a6bf-69e232530b3c");
            ls.IsDefaultStyle = true;
            ls.IsCurrentStyle = true;
            Add(ls);


            //adicionar crosshatch style
            CPStyleCrosshatch cs = new CPStyleCrosshatch("EVDEFEN", CPStyleStrings.DefaultCrosshatchStyleString, this.DrawingSetting);
            cs.Guid = new Guid("ab83581f-b076-4498-b8ab-b7bb994eefc3");
            cs.IsDefaultStyle = true;
            cs.IsCurrentStyle = true;
            Add(cs);

            //adicionar label style
            CPStyleLabel labs = new CPStyleLabel("EVDEFEN", CPStyleStrings.DefaultLabelStyleString, this.DrawingSetting);
            labs.Guid = new Guid("be26f3c0-b3ad-4a89-97df-e163eaa4927c");
            labs.IsDefaultStyle = true;
            labs.IsCurrentStyle = true;
            Add(labs);


            //adicionar point style
            CPStylePoint ps = new CPStylePoint("EVDEFEN", CPStyleStrings.DefaultPointStyleString, this.DrawingSetting);
            ps.Guid = new Guid("b1e85614-36ef-4ed0-8829-5b80068c33e7");
            ps.IsDefaultStyle = true;
            ps.IsCurrentStyle = true;
            Add(ps);

            //add colorOnly e fillColor styles
            CPStyleColorOnly cos = new CPStyleColorOnly("EVDEFEN", CPStyleStrings.DefaultPixelStyleString, this.DrawingSetting);
            cos.Guid = new Guid("2a083dff-738b-4e34-aafc-ae33a20593a3");
            cos.IsDefaultStyle = true;
            cos.IsCurrentStyle = true;
            Add(cos);

            //adicionar sheetstyle
            CPStyleSheet ss = new CPStyleSheet("EVDEFEN", CPStyleStrings.DefaultSheetStyleString, DrawingSetting, 1.144, 0.821);
            ss.Guid = new Guid("8e296eda-03ca-461d-aa3b-bd06ebac6742");
            ss.IsDefaultStyle = true;
            ss.IsCurrentStyle = true;
            Add(ss);

            //adicionar tablestyle
            CPStyleTable ts = new CPStyleTable("EVDEFEN", CPStyleStrings.DefaultTableStyleString, this.DrawingSetting);
            ts.Guid = new Guid("d7a46b4b-1bda-4775-b1cc-474394eef8e2");
            ts.IsDefaultStyle = true;
            ts.IsCurrentStyle = true;
            Add(ts);

            //adicionar graphicscalestyle
            CPStyleGraphicScale gs = new CPStyleGraphicScale("EVDEFEN", CPStyleStrings.DefaultGraphicScaleStyleString, this.DrawingSetting);
            gs.Guid = new Guid("1b344c70-701a-477f-8784-318dd89b6046");
            gs.IsDefaultStyle = true;
            gs.IsCurrentStyle = true;
            Add(gs);

            //adicionar ramp style
            CPStyleRamp rs = new CPStyleRamp("EVDEFEN", CPStyleStrings.DefaultRampStyleString, DrawingSetting);
            rs.Guid = new Guid("4de65a0e-f094-4f9f-a0d6-c5ec5dbb0e5d");
            rs.IsDefaultStyle = true;
            rs.IsCurrentStyle = true;
            Add(rs);

            //adicionar image style
            CPStyleImage istyle = new CPStyleImage("EVDEFEN", CPStyleStrings.DefaultImageStyleString, DrawingSetting);
            istyle.Guid = new Guid("ec36cbd3-c103-4be5-8076-ed5372eaf48b");
            istyle.IsDefaultStyle = true;
            istyle.IsCurrentStyle = true;
            Add(istyle);

            //adicionar spline style
            CPStyleSpline sstyle = new CPStyleSpline("EVDEFEN", CPStyleStrings.DefaultSplineStyleString, DrawingSetting);
            sstyle.Guid = new Guid("d479f364-27e1-4465-9be2-f1c5f178e54d");
            sstyle.IsDefaultStyle = true;
            sstyle.IsCurrentStyle = true;
            Add(sstyle);
        }


        #region Methods

        /// <summary>
        /// Empties each group but keeps every StyleType key, so Styles[type] still works
        /// afterwards. Until Add or SerializeIn refills a group, it has no default or current
        /// style.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<StyleType, Dictionary<Guid, CPStyle>> styleCollection in Styles)
            {
                styleCollection.Value.Clear();
            }
        }

        /// <summary>
        /// Maps each StyleType to the first style flagged current in its group. Groups with no
        /// flagged style get no entry. The break keeps at most one style per type, so
        /// Dictionary.Add never sees a duplicate key even when several styles in one group are
        /// flagged.
        /// </summary>
        public Dictionary<StyleType,CPStyle> CurrentStyleCollection()
        {
            Dictionary<StyleType, CPStyle> newCollectionStyle = new Dictionary<StyleType, CPStyle>();
            foreach (KeyValuePair<StyleType, Dictionary<Guid, CPStyle>> styleCollection in Styles)
            {
                foreach (KeyValuePair<Guid,CPStyle> style in styleCollection.Value)
                {
                    if (style.Value.IsCurrentStyle)
                    {
                        newCollectionStyle.Add(styleCollection.Key, style.Value);
                        break;
                    }
                }
            }
            return newCollectionStyle;
        }

        /// <summary>
        /// Add a new style to the collection
        /// </summary>
        /// <param name="newStyle">Style added to collection</param>
        /// <returns>The style with the same name already in the collection, or the added style</returns>
        public CPStyle Add(CPStyle newStyle)
        {
            // The name check is a linear, case-insensitive scan of one group. Example: with
            // "EVDEFEN" stored, adding "evdefen" returns the stored style and the new one is not
            // kept, so callers must use the returned style. A new name whose Guid is already a key
            // in the group reaches Dictionary.Add, which throws ArgumentException.
            Dictionary<Guid, CPStyle> styleCollection = Styles[newStyle.StyleType];
            foreach (KeyValuePair<Guid,CPStyle> keyValues in styleCollection)
            {
                if (keyValues.Value.Name.ToUpper().CompareTo(newStyle.Name.ToUpper())==0)
                {
                    return keyValues.Value;
                }
            }
            styleCollection.Add(newStyle.Guid, newStyle);
            return newStyle;
        }

        /// <summary>
        /// Uses the same upper-cased comparison as Add, so names that Add treats as duplicates
        /// resolve to the one stored style. Returns null when the group has no match.
        /// </summary>
        public CPStyle GetStyle(StyleType type, string name)
        {
            Dictionary<Guid, CPStyle> styleCollection = Styles[type];
            foreach (CPStyle style in styleCollection.Values)
            {
                if (style.Name.ToUpper().CompareTo(name.ToUpper())==0)
                {
                    return style;
                }
            }
            return null;
        }

        public CPStyle GetStyle(StyleType type, Guid guid)
        {
            Dictionary<Guid, CPStyle> styleCollection = Styles[type];
            if (styleCollection.ContainsKey(guid))
            {
                return styleCollection[guid];
            }
            return null;
        }

        /// <summary>
        /// Searches the groups in enumeration order and returns the first style keyed by this Guid.
        /// Use it when the caller does not know the style's type.
        /// </summary>
        public CPStyle GetStyle(Guid guid) {
            foreach (KeyValuePair<StyleType, Dictionary<Guid, CPStyle>> styleCollection in Styles)
            {
                if (styleCollection.Value.ContainsKey(guid))
                {
                    return styleCollection.Value[guid];
                }
            }
            return null;

        }


        /// <summary>
        /// Removes the style by Guid from the group of its own StyleType, and returns false if it
        /// is absent. No other style gets flagged here, so removing the current style can leave
        /// GetCurrentStyle returning null for that group.
        /// </summary>
        public bool Remove(CPStyle style) {
            Dictionary<Guid, CPStyle> styleCollection = Styles[style.StyleType];
            return styleCollection.Remove(style.Guid);
        }

        /// <summary>
        /// The group is chosen by the style's own StyleType. The style's Guid must already be a key
        /// there, or KeyNotFoundException is thrown. Every style in the group is then unflagged
        /// before this one is flagged, which leaves it the group's only current style.
        /// </summary>
        public void SetCurrentStyle(StyleType styleType, CPStyle style)
        {
            Dictionary<Guid, CPStyle> styleCollection = Styles[style.StyleType];
            if (!styleCollection.ContainsKey(style.Guid))
            {
                throw new KeyNotFoundException();
            }
            foreach (CPStyle mStyle in styleCollection.Values)
            {
                mStyle.IsCurrentStyle = false;
            }
            style.IsCurrentStyle = true;
        }

        /// <summary>
        /// Returns the first flagged style met while enumerating the group. Returns null when none
        /// is flagged, for example after Clear.
        /// </summary>
        public CPStyle GetCurrentStyle(StyleType styleType)
        {
            Dictionary<Guid, CPStyle> styleCollection = Styles[styleType];
            foreach (CPStyle mStyle in styleCollection.Values)
            {
                if (mStyle.IsCurrentStyle)
                {
                    return mStyle;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the group's values into a new list, so adding to or removing from the list leaves
        /// the collection unchanged.
        /// </summary>
        public List<CPStyle> GetStyleCollection(StyleType styleType)
        {
            Dictionary<Guid, CPStyle> styleCollection = Styles[styleType];
            List<CPStyle> returnList = new List<CPStyle>();
            foreach (CPStyle mStyle in styleCollection.Values)
            {
                returnList.Add(mStyle);
            }
            return returnList;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Clearing first means the constructor's defaults are replaced by the stream's contents
        /// instead of colliding with them by name in Add.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            this.Clear();
            base.SerializeIn(binStream);

            byte internalVersion = 1;
            // Streams written with Version 100 or higher carry an internal version byte after the
            // base header. Older streams have none and are read as internal version 1.
            if (Version >= 100)
            {
                internalVersion = binStream.ReadByte();

            }
            if (internalVersion>=1)
            {
                // The layout mirrors SerializeOut: a group count, then for each group its style
                // count and its StyleType as Int32, then for each style its type name followed by
                // the style's own data. Example: two groups, the first holding 3 styles, read as
                // 2, then 3 and the type, then three name-plus-data records.
                int numDif1 = binStream.ReadInt32();
                for (int i = 0; i < numDif1; i++)
                {
                    int numDif2 = binStream.ReadInt32();
                    StyleType styleType = (StyleType)binStream.ReadInt32();
                    for (int j = 0; j < numDif2; j++)
                    {
                        string typeStr = binStream.ReadString();
                        Type styleClass = Type.GetType(typeStr);
                        // The name must resolve to a concrete CPStyle subclass. Anything else
                        // stops the load with InvalidDataException before any instance is created.
                        if (styleClass == null || styleClass.IsAbstract || !typeof(CPStyle).IsAssignableFrom(styleClass))
                        {
                            throw new InvalidDataException("Unknown style type: " + typeStr);
                        }
                        // The class needs a constructor that takes a CPDrawingSettings. The style
                        // then reads its own fields, and Add files it under the style's own
                        // StyleType, dropping it if a style with the same name was read earlier
                        // into that group.
                        CPStyle style = (CPStyle)Activator.CreateInstance(styleClass,DrawingSetting);
                        style.SerializeIn(binStream);
                        Add(style);
                    }
                }

                //ligando os styles aos parents traduzindo de Guid para CPStyle
                foreach (KeyValuePair<StyleType, Dictionary<Guid, CPStyle>> styleCollection in Styles)
                {
                    foreach (CPStyle style in styleCollection.Value.Values)
                    {
                        if (style.ParentGuid != System.Guid.Empty)
                        {
                            style.ParentStyle = GetStyle(style.StyleType, style.ParentGuid);
                        }
                        else
                        {
                            style.ParentStyle = null;
                        }
                    }
                }



            }

            // Streams below internal version 2 lack the seal sheet styles, so they are added after
            // the load. Names already read from the stream are left as they are.
            if (internalVersion<2)
            {
                AddABNTStylesWithSeal();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Setting Version to 100 makes the header written by the base class tell SerializeIn
            // to read the internal version byte that follows.
            Version = 100;
            base.SerializeOut(binStream);

            // Version 2 means reading this stream back does not add the seal sheet styles a second
            // time.
            byte internalVersion = 2;
            binStream.Write(internalVersion);

            binStream.Write(this.Styles.Count);
            foreach (KeyValuePair<StyleType, Dictionary<Guid, CPStyle>> styleCollection in Styles)
            {
                binStream.Write(styleCollection.Value.Count);
                binStream.Write((int)styleCollection.Key);
                foreach (KeyValuePair<Guid, CPStyle> style in styleCollection.Value)
                {
                    // The namespace-qualified type name written here is what SerializeIn passes to
                    // Type.GetType to recreate the instance.
                    binStream.Write(style.Value.GetType().ToString());
                    style.Value.SerializeOut(binStream);
                }
            }
        }
        #endregion Serialization


    }
}
