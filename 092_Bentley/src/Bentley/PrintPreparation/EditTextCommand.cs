/*
 * Lets the user edit frame texts in a form while a preview redraws. Start stores this instance as
 * the static current command, builds the preview cell, and subscribes to four events before
 * showing the form: the multiline editor's static TextChanging event, the form's internal editor,
 * the preview's paint event and the property pane's selection event. Typed text is kept in a
 * static field and the preview is invalidated so it repaints. Choosing another property clears
 * that text and, when the property carries a frame text pointer, sets the preview range for it.
 * MultilineTextEditor supplies the drop-down editor for multiline values in the property grid.
 */
using System;
using Bentley.Collections;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Command that edits frame texts with a live preview
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal partial class EditTextCommand : IPrimitiveCommandEvents
        {
        /// <summary>
        /// The running command, set in Start, so static members can reach the instance through
        /// Command.
        /// </summary>
        private static EditTextCommand s_command;
        private static unsafe msElementDescr* s_previewCell;
        private static unsafe msElementDescr* s_textCell;
        private static int s_neutralColor;
        private static int s_hiliteColor;
        /// <summary>
        /// Latest text from a TextChanging event; reset to null whenever a different property is
        /// selected.
        /// </summary>
        private static string s_editedText;

        private ECInstance m_instance;
        private EditTextForm m_form;
        /// <summary>
        /// One delegate instance is subscribed to both text events, so keeping it in a field lets
        /// the same instance be removed later.
        /// </summary>
        private EventHandler<TextChangingEventArgs> m_textChangingHandler;

        public virtual void Dynamics (ref Point3d point, View view, MsdDrawingMode drawMode)
            {
            }

        public virtual void Keyin (string keyin)
            {
            }

        public virtual void Reset ()
            {
            // Reset ends this command by switching back to the default command.
            Module1.mdlState_startDefaultCommand ();
            }

        public virtual void Start ()
            {
            // Set before any handler is attached, so code reached through Command already finds
            // this instance.
            s_command = this;
            SetupPreviewCell ();

            // TextChanging is a static event on MultilineTextForm, so text from any multiline
            // drop-down editor reaches this handler, not only text typed in this form.
            MultilineTextForm.TextChanging += m_textChangingHandler;
            m_form.InternalEditorTextChanging += m_textChangingHandler;
            m_form.TextPreview.PreviewPaint += new EventHandler<PreviewPaintEventArgs> (OnPreviewPaint);
            m_form.PropertyPane.PropertySelectedChanged += new PropertySelectedChangedHandler (OnPropertySelectedChanged);

            // The form is shown only after every handler is attached, so no early edit or
            // selection goes unseen.
            m_form.Show ();
            }

        private static EditTextCommand Command {get {return s_command;}}

        private PreviewControl TextPreview {get {return m_form.TextPreview;}}

        private ECPropertyPane PropertyPane {get {return m_form.PropertyPane;}}

        private void OnTextChanging (object sender, TextChangingEventArgs args)
            {
            // Invalidate only schedules a repaint, so several quick keystrokes can be drawn in one
            // paint.
            s_editedText = args.Text;
            m_form.TextPreview.Invalidate ();
            }

        private unsafe void OnPropertySelectedChanged (object sender, PropertySelectedChangedEventArgs args)
            {
            // Cleared first so text typed for the previously selected property is not carried over
            // to the new one.
            s_editedText = null;

            // The property's extended data holds a native FrameText pointer boxed as IntPtr; a
            // zero pointer skips the range update but the preview is still invalidated below.
            IntPtr frameTextPointer = (IntPtr)((ECProperty)args.PropertyValue.Property).ExtendedData["FrameText"];
            if (IntPtr.Zero != frameTextPointer)
                {
                FrameText* frameText = (FrameText*) frameTextPointer.ToPointer ();
                SetPreviewRangeForText (frameText, args.PropertyValue);
                }

            m_form.TextPreview.Invalidate ();
            }
        }

    /*---------------------------------------------------------------------------------**//**
    * Data that the TextChanging event passes to event handlers
    +---------------+---------------+---------------+---------------+---------------+------*/
    public class TextChangingEventArgs : EventArgs
        {
        private string m_text;

        public TextChangingEventArgs (string text)
            {
            m_text = text;
            }
        public string Text {get {return m_text;}}
        }

    /*---------------------------------------------------------------------------------**//**
    * An ECProperty UI Type Editor for multiline text
    +---------------+---------------+---------------+---------------+---------------+------*/
    public class MultilineTextEditor : ECPropertyUITypeEditor
        {
        public override bool GetPaintValueSupported (System.ComponentModel.ITypeDescriptorContext context, 
                                                     IECPropertyValue propertyValue,
                                                     ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // No custom painting is offered, which is why PaintValue below does nothing.
            return false;
            }

        public override void PaintValue (System.Drawing.Design.PaintValueEventArgs args,
                                         IECPropertyValue propertyValue,
                                         ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            }

        public override object EditValue (System.ComponentModel.ITypeDescriptorContext context, 
                                          System.IServiceProvider provider, 
                                          object value,
                                          IECPropertyValue propertyValue,
                                          ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Without a property value or a drop-down editor service, the original value is
            // returned unchanged.
            if (null == propertyValue)
                return value;

            System.Windows.Forms.Design.IWindowsFormsEditorService editorService = ((System.Windows.Forms.Design.IWindowsFormsEditorService) provider.GetService (typeof (System.Windows.Forms.Design.IWindowsFormsEditorService)));
            if (null == editorService)
                return value;

            // The form starts from the property's current string value and receives the editor
            // service.
            MultilineTextForm multilineTextForm = new MultilineTextForm (propertyValue.StringValue, editorService);

            // DropDownControl returns only when the drop-down closes, so the form's text is final
            // when it is read below.
            editorService.DropDownControl (multilineTextForm);

            return multilineTextForm.MultilineText;
            }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle (System.ComponentModel.ITypeDescriptorContext context)
            {
            // DropDown style makes the property grid show an arrow button that opens EditValue.
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }
        }
    }
