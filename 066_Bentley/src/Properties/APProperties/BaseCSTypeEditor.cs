/*
 * Edits BaseCS property values in a property grid through a drop-down panel. EditValue opens a
 * BaseCSDropDownPanel, and the call blocks until the panel is closed. Choosing an item or pressing
 * Enter stores the panel's selection and closes the drop-down. Escape closes it and leaves the
 * value as it was. The editing service and the working value live in fields between EditValue and
 * these handlers, and a new value is returned only when it differs from the old one.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Lightweight;
using System.Drawing.Design;
using System.Drawing;

namespace Bentley.Properties.APProperties
{
    class BaseCSTypeEditor : ECPropertyUITypeEditor
    {
        /// <summary>
        /// Set by EditValue and cleared by the handlers after they close the drop-down.
        /// </summary>
        IWindowsFormsEditorService m_edSvc;
        /// <summary>
        /// Starts as the incoming value and is replaced by the panel's selection when one is made.
        /// </summary>
        BaseCS m_value;

        /// <summary>
        /// Handles both ItemSelected and EnterPressed. Closing the drop-down lets DropDownControl
        /// in EditValue return.
        /// </summary>
        void OnEditorItemSelected (object sender, EventArgs args)
        {
            BaseCSDropDownPanel panel = sender as BaseCSDropDownPanel;
            if (null != panel)
                m_value = panel.SelectedValue;

            m_edSvc.CloseDropDown();
            m_edSvc = null;
        }
        /// <summary>
        /// m_value is left untouched, so EditValue hands back the original value.
        /// </summary>
        void OnEditorEscapePressed (object sender, EventArgs args)
        {
            m_edSvc.CloseDropDown();
            m_edSvc = null; ;
        }

        //----------------------------------------------------------
        // Inherited from UITypeEditor
        //----------------------------------------------------------
        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
        {
            // The drop-down style is used only when there is a context with an instance; otherwise
            // the base class decides.
            if ((null != context) && (null != context.Instance))
                return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }
        public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, Object value, IECPropertyValue propValue, ECEnumerablePropertyDescriptor propDescr)
        {
            // The value is returned unchanged when context, instance, provider or propValue is
            // missing, when no editor service is available, or when the value is not a BaseCS.
            if ((null != context) && (null != context.Instance) &&
                (null != provider) && (null != propValue))
            {
                // Access the Property Grid's UI editing service.
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService (typeof (IWindowsFormsEditorService));
                m_edSvc = edSvc;
                if (null == edSvc)
                    return value;

                m_value = value as BaseCS;
                if (null == m_value)
                    return value;

                BaseCSDropDownPanel panel = new BaseCSDropDownPanel ();
                panel.SelectedValue = m_value;
                // listen to ItemSelected event to capture the Base CS item selected by users...
                panel.ItemSelected += new EventHandler (OnEditorItemSelected);
                panel.EnterPressed += new EventHandler (OnEditorItemSelected);
                panel.EscapePressed += new EventHandler (OnEditorEscapePressed);

                // Blocks until one of the handlers closes the drop-down. Handlers are detached and
                // the panel is disposed afterwards, so each edit gets a fresh panel.
                edSvc.DropDownControl (panel);
                panel.ItemSelected -= new EventHandler (OnEditorItemSelected);
                panel.EnterPressed -= new EventHandler (OnEditorItemSelected);
                panel.EscapePressed -= new EventHandler (OnEditorEscapePressed);
                panel.Dispose ();

                // If the chosen item Equals the original, the original object is returned and the
                // grid sees no change.
                return ((null != m_value) && !m_value.Equals (value)) ? m_value : value;
            }
            return value;
        }
        [return: MarshalAs (UnmanagedType.U1)]
        public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propValue, ECEnumerablePropertyDescriptor propDescr)
        {
            return true;
        }
        public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propValue, ECEnumerablePropertyDescriptor propDescr)
        {
            // Painting is attempted only for a non-null property value whose native value is a
            // BaseCS.
            if ((null != args) && (null != propValue) && !propValue.IsNull && (null != propValue.Instance) &&
                (null != propValue.NativeValue))
            {
                Graphics g = args.Graphics;
                BaseCS baseCS = propValue.NativeValue as BaseCS;
                if (null != baseCS)
                {
                    Image bitmap = null;
                    if (null != bitmap)
                    {
                        // Make the bitmap vertically in the middle...
                        Rectangle rect = args.Bounds;
                        // The drawn area starts at the cell's top-left corner, spans the cell's
                        // width and takes the image's own height.
                        Size size = new Size (rect.Width, bitmap.Height);
                        Point loc = args.Bounds.Location;
                        Rectangle rect2 = new Rectangle (loc, size);
                        Rectangle rect1 = rect2;

                        g.DrawImage (bitmap, rect1);
                    }
                }
            }

        }
    }
}
