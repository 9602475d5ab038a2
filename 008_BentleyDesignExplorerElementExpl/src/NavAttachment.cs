/*
 * Provides the navigator-tree node for a reference attachment model. It supplies the node's label,
 * text colour, icon and check state, decides which attachment actions are enabled, and clears
 * selection highlighting on the attachment. It builds all of these from state held by the NavModel
 * base: IsFound, IsVisible, IsLoaded, ModelHandle and DgnModelRef. SetActionFlag only ever
 * disables actions, so it must be given actions that start out in their intended default state.
 */
using static Module1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Resources;

using Bentley.Geometry;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.Colorbook;
using Bentley.Ustn;
using Bentley.UstnExtensions.Interfaces.Windows.Forms;
using Bentley.Ustn.Elements;
using Bentley.MicroStation;
using Bentley.MicroStation.Interop;
using Bentley.Interop.MicroStationDgn;
using Bentley.PowerPlatform;

using Bentley.DesignExplorer;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// NavAttachment NodeModel Classes
    /// </summary>
    public partial class NavAttachment : NavModel, IGetNameHandler, IDisplayForeColorHandler, IDisplayImageHandler, IActionGenerator, IItemCheckedHandler, IDomainObjectHiliteHandler, IToolTipHandler
    {
        /// <summary>
        /// The model handle goes to the base class, which all the members below read through.
        /// </summary>
        public NavAttachment(Bentley.Internal.MicroStation.ModelHandle modelHandleIn) : base(modelHandleIn) { }

        /// <summary>
        /// SetActionFlag matches these names against Action.Name with exact, case-sensitive string
        /// equality.
        /// </summary>
        public static string ATTACHMENT_DETACH_ACTION = "AttachmentDetach";
        public static string ATTACHMENT_FIT_TO_VIEW_ACTION = "AttachmentFitToView";
        public static string ATTACHMENT_TURN_ON_DISPLAY_ACTION = "AttachmentTurnOn";
        public static string ATTACHMENT_TURN_OFF_DISPLAY_ACTION = "AttachmentTurnOff";
        public static string ATTACHMENT_SET_COLOR_ACTION = "AttachmentColor";
        public static string ATTACHMENT_SET_TRANSPARENCY_ACTION = "AttachmentTransparency";
        public static string ATTACHMENT_RESET_DISPLAY_ACTION = "Reset Display";

        /// <summary>
        /// Each value is cast to AspectID and passed to FeatureAspects.IsAllowed; each one gates
        /// one action in SetActionFlag.
        /// </summary>
        private const int ASPECT_REFERENCE_COLOR = -1138550899;
        private const int ASPECT_REFERENCE_TRANSPARENCY = -380622843;
        private const int ASPECT_REFERENCE_DISPLAY_PROPERTIES = 680960267;

        /// <summary>
        /// Single-bit masks (2, 4, 8, 16384) that Dehilite tests and clears. The last one is tested
        /// against afn_reference1, not against level2.flags.
        /// </summary>
        private const uint REFINFO_SELECTED = 2u;
        private const uint REFINFO_SELECTED_MODE = 4u;
        private const uint REFINFO_DIRTY = 8u;
        private const uint REFINFO_INSIDE_BOUNDARY = 16384u;

        #region IActionGenerator
        /// <summary>
        /// The method works in three passes. First, an attachment that is not found has every
        /// action disabled and nothing else is checked. Next, the colour, transparency and reset
        /// actions are disabled when their feature aspect is not allowed. Last, visibility disables
        /// whichever display toggle would do nothing. For example, a visible attachment whose
        /// colour aspect is not allowed ends with Set Color and Turn On disabled, and every other
        /// action left as it was.
        /// </summary>
        public void SetActionFlag(NavigatorNode nodeIn, List<Action> actionArrayOut)
        {
            if (!IsFound)
            {
                foreach (Action action in actionArrayOut)
                {
                    action.IsEnabled = false;
                }
                return;
            }

            foreach (Action action in actionArrayOut)
            {
                if (action.Name == ATTACHMENT_SET_COLOR_ACTION)
                {
                    if (FeatureAspects.IsAllowed((AspectID)ASPECT_REFERENCE_COLOR) == false)
                    {
                        action.IsEnabled = false;
                    }
                }
                if (action.Name == ATTACHMENT_SET_TRANSPARENCY_ACTION)
                {
                    if (FeatureAspects.IsAllowed((AspectID)ASPECT_REFERENCE_TRANSPARENCY) == false)
                    {
                        action.IsEnabled = false;
                    }
                }
                if (action.Name == ATTACHMENT_RESET_DISPLAY_ACTION)
                {
                    if (FeatureAspects.IsAllowed((AspectID)ASPECT_REFERENCE_DISPLAY_PROPERTIES) == false)
                    {
                        action.IsEnabled = false;
                    }
                }
            }

            // Only the matching toggle is disabled, so the other one keeps whatever state it was
            // given.
            if (IsVisible)
            {
                foreach (Action action in actionArrayOut)
                {
                    if (action.Name == ATTACHMENT_TURN_ON_DISPLAY_ACTION)
                    {
                        action.IsEnabled = false;
                    }
                }
            }
            else
            {
                foreach (Action action in actionArrayOut)
                {
                    if (action.Name == ATTACHMENT_TURN_OFF_DISPLAY_ACTION)
                    {
                        action.IsEnabled = false;
                    }
                }
            }
        }
        #endregion IActionGenerator

        #region IGetNameHandler
        /// <summary>
        /// An active model returns its name plus a localized suffix before any attachment fields
        /// are read. Otherwise the attachment name, model name and optional logical name are joined
        /// with commas. For example, "A", "Default" and "Ref1" give "A,Default,Ref1", and an empty
        /// logical name gives "A,Default".
        /// </summary>
        public virtual string GetName(NavigatorNode nodeIn)
        {
            string modelName;

            Bentley.Internal.MicroStation.ModelReference modelReference = ModelHandle.LightWeightModelReference;

            modelName = modelReference.Name;
            if (modelReference.IsActive) return modelName + ElementExplorer.Get().GetLocalizedString("STRING_ReferenceActivated");

            Bentley.Internal.MicroStation.ReferenceAttachment refAttachment = modelReference as Bentley.Internal.MicroStation.ReferenceAttachment;
            string logicalName = refAttachment.LogicalName;
            string attachmentName = refAttachment.DisplayAttachName;
            if (logicalName.Length > 0) return string.Format("{0},{1},{2}", attachmentName, modelName, logicalName);
            return string.Format("{0},{1}", attachmentName, modelName);
        }
        #endregion IGetNameHandler

        #region IDisplayForeColorHandler
        /// <summary>
        /// The checks are ordered so that a missing attachment shows red even when it is also
        /// hidden, and a hidden one shows grey text.
        /// </summary>
        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
        {
            if (!IsFound)
            {
                return Color.Red;
            }

            if (!this.IsVisible)
            {
                return SystemColors.GrayText;
            }

            return SystemColors.ControlText;
        }
        #endregion IDisplayForeColorHandler

        #region IDisplayImageHandler
        /// <summary>
        /// The icon name depends only on visibility and is resolved through the tree's named image
        /// list.
        /// </summary>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            string name;

            if (this.IsVisible)
            {
                name = "Reference";
            }
            else
            {
                name = "ReferenceOff";
            }
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), name);
        }
        #endregion IDisplayImageHandler

        #region IItemCheckedHandler
        /// <summary>
        /// The node's checkbox mirrors the attachment's display state.
        /// </summary>
        public virtual bool IsChecked(NavigatorNode nodeIn)
        {
            return IsVisible;
        }
        #endregion IItemCheckedHandler

        #region Checked
        /// <summary>
        /// Only a loaded attachment offers child nodes.
        /// </summary>
        public override bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return IsLoaded;
        }
        #endregion Checked

        #region IDomainObjectHiliteHandler
        /// <summary>
        /// Clears two independent flags in the reference information. The flags are re-read between
        /// the two steps, so the dirty step sees the value the selected step wrote back. For
        /// example, flags 10 (selected and dirty) become 8 after the first step and 0 after the
        /// second, and since bit 4 is clear the reference is updated.
        /// </summary>
        public unsafe virtual void Dehilite()
        {
            Bentley.Ustn.DgnModelRef* pDgnModelRef = DgnModelRef;
            // The method returns quietly when there is no model ref or no reference information.
            if (pDgnModelRef == null) return;

            ReferenceInformationInternal* pInfo = mdlRefFile_getReferenceInformation(pDgnModelRef);
            if (pInfo == null) return;

            UInt32 usFlags;

            /* turn off selected mode */
            usFlags = (UInt32)(pInfo->level2.flags);
            if ((usFlags & REFINFO_SELECTED) == REFINFO_SELECTED)
            {
                usFlags &= ~REFINFO_SELECTED;
                // The flags field is an int, so the unsigned mask result is cast back before it is
                // stored.
                pInfo->level2.flags = (int)usFlags;

                // The boundary is redrawn normally when the inside-boundary bit is set, and erased
                // otherwise.
                if ((pInfo->level1_5.afn_reference1 & REFINFO_INSIDE_BOUNDARY) == REFINFO_INSIDE_BOUNDARY)
                    mdlRefFile_displayRefBoundary(pInfo, MstnDrawMode.Normal);
                else
                    mdlRefFile_displayRefBoundary(pInfo, MstnDrawMode.Erase);
            }
            /* turn off dirty flag - but only redraw bad elements if NOT in selected mode */
            usFlags = (UInt32)(pInfo->level2.flags);
            if ((usFlags & REFINFO_DIRTY) == REFINFO_DIRTY)
            {
                usFlags &= ~REFINFO_DIRTY;
                pInfo->level2.flags = (int)usFlags;

                if ((usFlags & REFINFO_SELECTED_MODE) == 0)        // If NOT in Selected mode then redraw
                    mdlRefFile_updateReference(pDgnModelRef, MstnDrawMode.Normal);
            }
        }
        #endregion IDomainObjectHiliteHandler
    }
}
