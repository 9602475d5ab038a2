using System;
using Bentley.ECObjects.Instance;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * The command's form, its preview cell and the storing of the edited texts
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal partial class EditTextCommand
        {
        public EditTextCommand (AddIn addin, ECInstance instance)
            {
            m_instance = instance;
            m_form = new EditTextForm (addin, instance);
            m_textChangingHandler = new EventHandler<TextChangingEventArgs> (OnTextChanging);
            }

        /// <summary>
        /// The preview shows the cell of the text element being edited.
        /// </summary>
        private unsafe void SetupPreviewCell ()
            {
            s_editedText = null;
            s_textCell = Module1.activeTextElement;
            s_previewCell = s_textCell;
            s_neutralColor = 0;
            s_hiliteColor = 2;
            }

        /// <summary>
        /// The preview range is the frame text's own range, with a tenth of its size as margin.
        /// </summary>
        private unsafe void SetPreviewRangeForText (FrameText* frameText, IECPropertyValue propertyValue)
            {
            _dPoint3d low, high;
            if (0 != Module1.GetFrameTextRange (frameText, &low, &high))
                return;
            double marginX = (high.x - low.x) / 10, marginY = (high.y - low.y) / 10;
            TextPreview.PreviewOrigin = new DPoint3d (low.x - marginX, low.y - marginY, 0);
            TextPreview.PreviewRange = new DPoint3d (high.x - low.x + 2 * marginX, high.y - low.y + 2 * marginY, 0);
            }

        private unsafe void OnPreviewPaint (object sender, PreviewPaintEventArgs args)
            {
            if (null != s_previewCell)
                TextPreview.DisplayElementDescr ((IntPtr) s_previewCell, false);
            }

        public virtual unsafe void Cleanup ()
            {
            MultilineTextForm.TextChanging -= m_textChangingHandler;
            m_form.InternalEditorTextChanging -= m_textChangingHandler;
            m_form.Close ();
            s_previewCell = null;
            s_textCell = null;
            s_editedText = null;
            s_command = null;
            }

        /// <summary>
        /// A data point stores every text of the instance in the user texts and saves them.
        /// </summary>
        public virtual unsafe void DataPoint (ref Point3d point, View view)
            {
            FrameRuntimeInfo* runtimeInfo = Module1.GetFrameRuntimeInfo ();
            if (null != runtimeInfo)
                {
                foreach (IECPropertyValue propertyValue in m_instance)
                    Module1.SetUserText (runtimeInfo, propertyValue.Property.Name, propertyValue.StringValue);
                Module1.GetUserTextInfo (&runtimeInfo->SendToImageInfoList).Save ();
                }
            Module1.mdlState_startDefaultCommand ();
            }
        }
    }
