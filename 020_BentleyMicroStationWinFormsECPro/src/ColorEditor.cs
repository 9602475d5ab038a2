/*
 * Supplies the property-grid editing for element color properties. GetPaintValueSupported decides
 * whether a value gets a custom preview. PaintValue then draws either a by-level, by-cell or
 * default-color icon, or a rectangle filled with the RGB color. EditValue opens a ColorControl in
 * a drop-down and stores the editor service in m_edSvc, so the control's Finished callback can
 * close that drop-down; Finished therefore relies on EditValue having run first.
 * GetModelRefFromInstance is also used by the color type converter when it parses typed text.
 */
#region Using
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Metadata;
using Bentley.Internal.MicroStation.Elements;
using Profiles = Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms.Controls;
using System.Collections.Generic;
#endregion

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// Provides a UITypeEditor for editing element color properties. 
    /// </summary>
    public class ColorEditor : ECPropertyUITypeEditor, IColorControlUser
        {
        #region Protected Data Members
        /// <summary>
        /// An editor service we use to open and close dropdowns
        /// </summary>
        protected IWindowsFormsEditorService m_edSvc = null;

        #endregion

        #region Public Members

        #region Internal
        /// <summary>
        /// Resolves a model in three steps: the instance's reference object if it is a
        /// ModelReference, else the model of the Element it refers to, else the active model. A
        /// null instance gives null rather than the active model.
        /// </summary>
        internal static Bentley.Internal.MicroStation.ModelReference GetModelRefFromInstance( Bentley.ECObjects.Instance.IECInstance instance )
            {
            if (null == instance)
                {
                return null;
                }

            Bentley.Internal.MicroStation.ModelReference modelRef = instance.ReferenceObject as Bentley.Internal.MicroStation.ModelReference;

            if (null != modelRef)
                {
                return modelRef;
                }

            Bentley.Internal.MicroStation.Elements.Element element = instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element;

            if (null != element)
                {
                modelRef = element.GetModelReference();
                }

            if (null == modelRef)
                {
                modelRef = Bentley.Internal.MicroStation.ModelReference.Active;
                }

            return modelRef;
            }
        #endregion Internal

        #region ColorEditor
        /// <summary>
        /// We provide our own implementation of paintValue that handles ElementColor types
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // A preview is offered only for a non-null value holding an ElementColor whose type is
            // not Unset. PaintValue casts the native value straight to ElementColor, and these are
            // the cases where that cast finds one.
            if (propertyValue.IsNull)
                return false;

            ElementColor ec = propertyValue.NativeValue as ElementColor;

            if (null == ec)
                return false;

            if (ColorType.Unset == ec.Type)
                return false;

            return true;
            }

        /// <summary>
        /// We provide our own paint implementation for ElementColor types
        /// </summary>
        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            { 

            if (null != propertyValue.Instance)
                {
                ElementColor ec = (ElementColor)propertyValue.NativeValue;

                // Handle paint of ByLevel color or ByCell color.
                IconId iconId = 0;

                // A by-level or by-cell source picks an icon instead of a swatch. Invalid is
                // tested last, so it overrides either; for example, source Level with type Invalid
                // paints the default-color icon. Any other case leaves iconId at 0 and falls
                // through to the RGB fill.
                if (ColorSource.Level == ec.Source)
                    {
                    iconId = IconId.ColorByLevel;
                    }
                else if (ColorSource.Cell == ec.Source)
                    {
                    iconId = IconId.ColorByCell;
                    }

                if (ColorType.Invalid == ec.Type)
                    {
                    iconId = IconId.Dgn__Default_Color__16_;
                    }

                // Handle paint of colors shown as an icon.
                if (iconId != 0)
                    {
                    Bentley.MicroStation.Icon icon = new Bentley.MicroStation.Icon(IconType.UI, iconId, null, IconStyle.Default, ColorIndex.Default, ColorIndex.White);

                    System.Drawing.Icon sysIcon = icon.GetIcon();
                    System.Drawing.Bitmap bm = null;

                    // The Icon form is preferred and the bitmap is the fallback; if neither exists
                    // nothing is drawn, but the method still returns without the RGB fill.
                    if (null != sysIcon)
                        bm = sysIcon.ToBitmap();
                    else
                        bm = icon.GetBitmap();

                    if (null != bm)
                        {
                        // Draw the icon onto the property grid
                        System.Drawing.Graphics graphics = args.Graphics;
                        // The image spans the full cell width but keeps the bitmap's own height.
                        graphics.DrawImage(bm, new System.Drawing.Rectangle(args.Bounds.Location, new System.Drawing.Size(args.Bounds.Width, bm.Height)));
                        }

                    // Returning right after disposing keeps the RGB fill below from painting over
                    // the icon.
                    icon.Dispose();

                    return;
                    }

                // Handle paint of RGB color.
                System.Drawing.Graphics graphics2 = args.Graphics;

                // Any color not shown as an icon fills the whole value cell with its RGB value.
                graphics2.FillRectangle(new System.Drawing.SolidBrush(ec.RGB), args.Bounds);
                }
            }

        /// <summary>
        /// Lets the color control add a tab page of its own; none is added here
        /// </summary>
        public virtual bool AddUniqueTabPage(TabControl tabControl)
            {
            return false;
            }
        
        /// <summary>
        /// Called when we want to edit the instance
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null != propertyValue.Instance)
                {
                // Kept in the field rather than a local because Finished closes the drop-down
                // through it.
                m_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (null != m_edSvc)
                    {
                    ElementColor ec = propertyValue.NativeValue as ElementColor;

                    if (null == ec)
                        {
                        // A value that holds no ElementColor is handed back unchanged and no
                        // control is opened.
                        return value;
                        }

                    ModelReference modelRef = GetModelRefFromInstance( propertyValue.Instance );

                    ColorControl cc = new ColorControl(modelRef, (ElementColor)ec.Clone(), this);

                    if (ColorSource.Level == ec.Source)
                        {
                        // For a by-level color only the first entry of the descriptor's
                        // enumeration is examined. If that entry refers to an element, a clone of
                        // its level's color becomes the control's ByLevelColor.
                        System.Collections.IEnumerator ie = propertyDescriptor.GetEnumerator();
                        Element element = null;

                        if (ie.MoveNext())
                            {
                            IECPropertyValue propVal = ie.Current as IECPropertyValue;

                            if (null != propVal)
                                {
                                Element temp = propVal.Instance.ReferenceObject as Element;

                                if (null != temp)
                                    {
                                    element = temp;
                                    }
                                }
                            }

                        if (null != element)
                            {
                            cc.ByLevelColor = (ElementColor)element.Level.ElementColor.Clone();
                            }
                        }

                    // DropDownControl does not return until the drop-down is closed, which
                    // Finished does when the control reports it is done.
                    m_edSvc.DropDownControl(cc);

                    // On cancel the incoming value is returned, leaving the property as it was;
                    // otherwise the control's selected color becomes the new value.
                    if (!cc.CancelClicked())
                        {
                        value = cc.SelectedColor;
                        }
                    }
                }
            return value;
            }

        /// <summary>
        /// Gets the editing style; DropDown for this editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
            return UITypeEditorEditStyle.DropDown;
            }

        #endregion ColorEditor

        #region IColorControlUser Members

        /// <summary>
        /// IColorControlUser interface implementation
        /// </summary>
        public bool Finished(bool bUpdate)
            {
            // The color control is done, so close the dropdown
            m_edSvc.CloseDropDown();
            // bUpdate is not consulted; whether the chosen color is kept is decided in EditValue
            // through CancelClicked.
            return true;
            }
        #endregion IColorControlUser Members

        #endregion Public Members
        }
    }
