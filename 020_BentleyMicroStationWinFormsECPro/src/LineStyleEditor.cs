/*
 * Draws the line-style icon in a property grid cell and lets the user pick a line style from a
 * drop-down panel, for properties that store the line style as an integer. PaintValue maps that
 * integer to an icon and draws it. EditValue finds the model to list styles from and checks the
 * selection for text elements. It then shows a LineStyleDropDownPanel and returns the chosen
 * number. GetModelRefFromInstance is internal static because LineStyleTypeConverter also uses it
 * to resolve names outside an element context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using Bentley.Internal.MicroStation.Elements;

using Bentley.MicroStation.WinForms.Controls;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class LineStyleEditor : ECPropertyUITypeEditor
    {
        #region ECPropertyUITypeEditor overrides

        /// <summary>
        /// The value cell always gets an icon painted next to the text, so PaintValue is called for
        /// every cell of this property.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            // With no backing instance or a null value nothing is drawn, so the cell shows text
            // only and IntValue is never read for a missing value.
            if (null != propertyValue.Instance && !propertyValue.IsNull)
            {
                int lineStyle = propertyValue.IntValue;
                IconId iid = Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetIconIdByLineStyle(lineStyle);
                // The icon is loaded from compressed resources for the style's icon id, and the
                // two color indexes set how it is rendered.
                Bentley.MicroStation.Icon icon = new Bentley.MicroStation.Icon(Bentley.MicroStation.IconType.CompressedResource,
                    iid, null, Bentley.MicroStation.IconStyle.IMAGE_STYLE, Bentley.MicroStation.ColorIndex.Background, Bentley.MicroStation.ColorIndex.LastStandardColor);

                Bitmap bitmap = icon.GetBitmap();

                if (null != bitmap)
                {
                    Graphics g = args.Graphics;

                    // The bitmap keeps its own height but is stretched to the full cell width,
                    // starting at the cell's top-left corner.
                    g.DrawImage(bitmap, new Rectangle(args.Bounds.Location, new Size(args.Bounds.Width, bitmap.Height)));
                }
                // The icon is disposed on every path, including when GetBitmap returned null.
                icon.Dispose();
            }
        }

        /// <summary>
        /// Returns the model to use for the instance by trying fallbacks in order: the reference
        /// object itself if it is a ModelReference, then the model of an Element, then the model of
        /// a DgnFileObject, and otherwise the active model. Only a null instance gives null.
        /// </summary>
        internal static ModelReference GetModelRefFromInstance(IECInstance instance)
        {
            if (null == instance)
                return null;
            ModelReference modRef = instance.ReferenceObject as ModelReference;
            if (null != modRef)
                return modRef;
            Element bckElmtCategory;
            if (null != (bckElmtCategory = instance.ReferenceObject as Element))
                return bckElmtCategory.GetModelReference();
            if (null != (instance.ReferenceObject as DgnFileObject))
                return (instance.ReferenceObject as DgnFileObject).ModelReference;
            return ModelReference.Active;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance instance = propertyValue.Instance;

            // This runs before the null check because GetModelRefFromInstance already returns null
            // for a null instance, and the result is only used inside the guarded block.
            ModelReference modRef = GetModelRefFromInstance(instance);

            if (null != instance)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (null != edSvc)
                {
                    // For multi edit with text nodes, line style By Level is not allowed if any of the selected elements is text.
                    bool allowStyleByLevel = true;
                    LineStyleID currentLineStyleID;
                    // A value that is not a boxed Int32 (for example null) is passed to the panel
                    // as InvalidStyle, so no current style is preselected.
                    if (value is Int32)
                        currentLineStyleID = (LineStyleID)(int)value;
                    else
                        currentLineStyleID = LineStyleID.InvalidStyle;

                    // Every value behind the property descriptor is checked, not just this one, so
                    // in a multi-selection one text or text-node element is enough to hide By
                    // Level for the whole edit.
                    if (instance.ReferenceObject is Element)
                    {
                        IEnumerator valueEnumerator = propertyDescriptor.GetEnumerator();
                        while (valueEnumerator.MoveNext())
                        {
                            IECPropertyValue propertyValue2;
                            if (null != (propertyValue2 = (valueEnumerator.Current as IECPropertyValue)))
                            {
                                Element element;
                                if (null != (element = (propertyValue2.Instance.ReferenceObject as Element)))
                                {
                                    if (Element.ElementType.TEXT_NODE == element.Type || Element.ElementType.TEXT == element.Type)
                                    {
                                        allowStyleByLevel = false;
                                    }
                                }
                            }
                        }
                    }

                    using (LineStyleDropDownPanel editorPanel = new LineStyleDropDownPanel(modRef, allowStyleByLevel,
                                                    new Nullable<LineStyleID>(currentLineStyleID)))
                    {
                        // The panel is made shorter when By Level is left out of its list.
                        editorPanel.Height = allowStyleByLevel ? 200 : 140;
                        // The handlers write to the captured value parameter, which EditValue
                        // returns after the drop-down closes. Choosing InvalidStyle closes the
                        // panel but keeps the previous value.
                        editorPanel.ItemSelected += (object sender, EventArgs args) =>
                            {
                                LineStyleID selection = (LineStyleID)editorPanel.SelectedValue;
                                if (LineStyleID.InvalidStyle != selection)
                                    value = (int)selection;
                                edSvc.CloseDropDown();
                            };
                        editorPanel.EnterPressed += (object sender, EventArgs args) =>
                            {
                                LineStyleID selection = (LineStyleID)editorPanel.SelectedValue;
                                if (LineStyleID.InvalidStyle != selection)
                                    value = (int)selection;
                                edSvc.CloseDropDown();
                            };
                        // Escape only closes the panel, so value stays as passed in and the
                        // property is left unchanged.
                        editorPanel.EscapePressed += (object sender, EventArgs args) =>
                            {
                                edSvc.CloseDropDown();
                            };
                        // DropDownControl blocks until CloseDropDown is called or the drop-down is
                        // dismissed, so the handlers above have run before the using block
                        // disposes the panel.
                        edSvc.DropDownControl(editorPanel);
                    }
                }
            }

            // If there is no instance or no editor service, the value passed in is returned
            // unchanged.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        #endregion
    }

}
