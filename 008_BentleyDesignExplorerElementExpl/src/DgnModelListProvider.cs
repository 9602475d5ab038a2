using Bentley.UI.Controls.WinForms;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.General;
using Bentley.Ustn;
using AddIn = Bentley.MicroStation.AddIn;
using ILocalizer = Bentley.MicroStation.General.ILocalizer;
using ModelHandle = Bentley.Internal.MicroStation.ModelHandle;
using ReferenceAttachment = Bentley.Internal.MicroStation.ReferenceAttachment;
using DgnModelRef = Bentley.Ustn.DgnModelRef;

namespace Bentley.DesignExplorer.ElementExplorer
{
	/// <summary>
	/// Provider suitable for sharing by applications that want to display a list of DgnModels
	/// for the file <br></br>
	///   The tree this provider feeds looks like this: <br></br>
	///     Root <br></br>
	///     --+Header node <br></br>
	///     ----+Multiple Model children <br></br>
	/// </summary>
	public partial class DgnModelListProvider : DgnProvider, IModelColorHints
	{
		#region Fields

		/// <summary>
		/// Raw native pointer to the file of the reviewed model; refreshed on every reload so it
		/// always follows the current active model.
		/// </summary>
		private unsafe DgnFile* m_dgnFile;

		/// <summary>
		/// Private member to track whether the tree has been enabled for event tracking yet
		/// so we don't subscribe multiple times
		/// </summary>
		private bool m_eventTrackingEnabled;

		/// <summary>
		/// Handle to header node at the top of the tree's provider's list
		/// </summary>
		private NavigatorNode m_modelHeaderNode;

		private bool m_autoSelectActiveModel;
		private bool m_colorUnloadedModels;
		#endregion



		/// <summary>
		/// Public Constructor
		/// </summary>
		/// <param name="addIn">AddIn in whose name to subscribe for events</param>
		/// <param name="nameIn">Name of provider</param>
		public unsafe DgnModelListProvider(AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn)
			:
			base(addIn, nameIn, stringLocalizerIn)
		{
			bool restoreObjectStateValuesOnError = false;
			try
			{
				// Must run before base construction completes its use of the file, and again on
				// every reload.
				SetDgnFile();
				m_eventTrackingEnabled = false;

				AutoSelectActiveModel = false;

				CreateModelIDRegistry();

				// These lines control various dynamics of how the tree behaves when it reloads
				// or changes its selection set
				NavigatorTree navigatorTree = NavigatorTree;
				// Expansion and selection are not rebuilt on reload, because Reload applies its
				// own selection through AutoSelectActiveModel.
				navigatorTree.RebuildExpansionOnReload = false;
				navigatorTree.RebuildSelectionOnReload = false;

				ColorUnloadedModels = false;

				restoreObjectStateValuesOnError = true;
			}
			finally
			{
				// Disposes the base when any constructor step threw, so no partially built
				// provider remains registered.
				if (!restoreObjectStateValuesOnError)
					base.Dispose(true);
			}
		}

		private void DisableOnDispose()
		{
			DisableEventTracking();
		}

		#region Management Methods
		public override void Enable()
		{
			// Event tracking is attached before the base enables, so changes that arrive during
			// enabling are already observed; repeated calls do nothing once enabled.
			if (!this.IsEnabled)
			{
				EnableEventTracking();
				base.Enable();
			}
		}

		public override void Disable()
		{
			base.Disable();
		}

		public override unsafe void Reload()
		{
			// The file pointer is refreshed before the base reload so the rebuilt tree uses the
			// currently reviewed model.
			SetDgnFile();

			base.Reload();

			if (AutoSelectActiveModel)
			{
				DgnModelRef* modelRef = this.GetReviewModel();
				// A null reviewed model leaves the selection empty.
				if (IntPtr.Zero != (IntPtr)modelRef)
				{
					int modelId = mdlModelRef_getModelID(modelRef);
					// The node for the model ID may be absent from the tree; the selection call
					// then receives null.
					NavigatorNode navigatorNode = GetNavigatorNodeForModelID(modelId);
					NavigatorTree.AddNavigatorNodeToSelection(navigatorNode);
				}
			}
		}
		#endregion


		#region Activation of referenced files.
		private unsafe DgnModelRef* GetReviewModel()
		{
			return ElementExplorer.GetReviewedModel(mdlModelRef_getActive());
		}

		private unsafe void SetDgnFile()
		{
			DgnModelRef* modelRef = this.GetReviewModel();
			m_dgnFile = mdlModelRef_getDgnFile(modelRef);
		}
		#endregion


		#region Event Management
		private void ModelChangedCallback(AddIn addIn, AddIn.ModelChangedEventArgs eventArgsIn)
		{
			// Only a change of the active model triggers a reload; other model changes are
			// ignored.
			if (AddIn.ModelChangedEventArgs.ChangeType.Active == eventArgsIn.Change)
			{
				ScheduleReload();
			}
		}

		private void Unload()
		{
			NavigatorTree navigatorTree = NavigatorTree;
			navigatorTree.Unload();
		}

		private unsafe void ReferenceAttachedCallback(AddIn addIn, AddIn.ReferenceAttachedEventArgs eventArgsIn)
		{
			// Only real attachments count; attachments with any other cause never reload the tree.
			if (AddIn.ReferenceAttachedEventArgs.AttachCause.Real == eventArgsIn.Cause)
			{
				ReferenceAttachment reference = eventArgsIn.ReferenceAttachment;

				DgnModelRef* selectedModelRef = this.GetReviewModel();
				// Compared by native pointer value, so only the attachment that produced the
				// reviewed model matches.
				if ((IntPtr)selectedModelRef == reference.DgnModelRefPtr)
				{
					ScheduleReload();
				}
			}
		}

		private unsafe void ReferenceDetachedCallback(AddIn addIn, AddIn.ReferenceDetachedEventArgs eventArgsIn)
		{
			if (AddIn.ReferenceDetachedEventArgs.DetachCause.Real == eventArgsIn.Cause)
			{
				ReferenceAttachment reference = eventArgsIn.ReferenceAttachment;

				DgnModelRef* selectedModelRef = this.GetReviewModel();

				if ((IntPtr)selectedModelRef == reference.DgnModelRefPtr)
				{
					//	If this attachment generated our model, we cannot use it to delete our model
					//	because it is going away.
					Unload();
				}
			}
		}

		private unsafe void ReferenceModifiedCallback(AddIn addIn, AddIn.ReferenceModifiedEventArgs eventArgsIn)
		{
			ReferenceAttachment reference = eventArgsIn.ReferenceAttachment;

			DgnModelRef* selectedModelRef = this.GetReviewModel();

			if ((IntPtr)selectedModelRef == reference.DgnModelRefPtr)
			{
				ScheduleReload();
			}
		}

		private void EnableEventTracking()
		{
			// The flag makes subscription idempotent, so Enable can be called repeatedly without
			// duplicate handlers.
			if (!m_eventTrackingEnabled)
			{
				AddIn.NewDesignFileEvent += new MicroStation.AddIn.NewDesignFileEventHandler(FileChangeCallback);
				AddIn.ModelChangedEvent += new MicroStation.AddIn.ModelChangedEventHandler(ModelChangedCallback);

				AddIn.ReferenceAttachedEvent += new AddIn.ReferenceAttachedEventHandler(ReferenceAttachedCallback);
				AddIn.ReferenceDetachedEvent += new AddIn.ReferenceDetachedEventHandler(ReferenceDetachedCallback);
				AddIn.ReferenceModifiedEvent += new AddIn.ReferenceModifiedEventHandler(ReferenceModifiedCallback);

				m_eventTrackingEnabled = true;
			}
		}

		private void DisableEventTracking()
		{
			// Unsubscribes only what EnableEventTracking added; with tracking off this is a no-op.
			if (m_eventTrackingEnabled)
			{
				AddIn.NewDesignFileEvent -= new MicroStation.AddIn.NewDesignFileEventHandler(FileChangeCallback);
				AddIn.ModelChangedEvent -= new MicroStation.AddIn.ModelChangedEventHandler(ModelChangedCallback);

				AddIn.ReferenceAttachedEvent -= new AddIn.ReferenceAttachedEventHandler(ReferenceAttachedCallback);
				AddIn.ReferenceDetachedEvent -= new AddIn.ReferenceDetachedEventHandler(ReferenceDetachedCallback);
				AddIn.ReferenceModifiedEvent -= new AddIn.ReferenceModifiedEventHandler(ReferenceModifiedCallback);

				m_eventTrackingEnabled = false;
			}
		}
		#endregion


		#region Navigator Node Management
		/// <summary>
		/// AddModel <br></br>
		///   Add a single Model node to the tree under the appropriate header
		/// </summary>
		private unsafe NavigatorNode AddModel(DgnModelRef* modelRefIn)
		{
			NavigatorNode addedNavigatorNode;
			NavigatorTree navigatorTree = NavigatorTree;
			if (null == navigatorTree)
			{
				return null;
			}

			NavigatorNode rootNavigatorNode = navigatorTree.RootNavigatorNode;
			if (null == rootNavigatorNode)
			{
				return null;
			}
			addedNavigatorNode = CreateNavigatorNodeForModelRef(this, modelRefIn);

			if (null != addedNavigatorNode)
			{
				// The model node is appended at the end of the root's children.
				navigatorTree.AddNavigatorNode(0, rootNavigatorNode, addedNavigatorNode, -1);
			}

			return addedNavigatorNode;
		}
		#endregion


		#region Misc Methods/Function Wrappers
		public unsafe bool IsDgnFileOverlay
		{
			get
			{
				DgnFile* dgnFile = mdlModelRef_getDgnFile(mdlModelRef_getActive());
				// The native call reports overlay as exactly 1; any other value reads as false.
				return 1 == dgnFileObj_isOverlay(dgnFile);
			}
		}

		/// <summary>
		/// Control that indicates whether a reload selects the node of the model that is
		/// currently being reviewed.
		/// </summary>
		public bool AutoSelectActiveModel
		{
			get
			{
				return this.m_autoSelectActiveModel;
			}
			set
			{
				this.m_autoSelectActiveModel = value;
			}
		}
		#endregion

		public override bool DoesAllowChildren(NavigatorNode nodeIn)
		{
			// Don't show expansion boxes for model nodes in this provider
			return (null == nodeIn.DomainAdapter as NavModel);
		}

		#region IModelColorHints Members

		/// <summary>
		/// Property that determines if any colors assigned by this provider to the individual
		/// model nodes will also be assigned to items that are currently unloaded.
		/// </summary>
		public virtual bool ColorUnloadedModels
		{
			get
			{
				return this.m_colorUnloadedModels;
			}
			set
			{
				this.m_colorUnloadedModels = value;
			}
		}

		#endregion


		#region IDisposable Members

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisableOnDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// On the finalizer path event handlers are not removed, since the managed
				// delegates may already be collected.
				base.Dispose(false);
			}
		}

		#endregion


		#region Native Functions

		[DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe DgnModelRef* mdlModelRef_getActive();

		[DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe int mdlModelRef_getModelID(DgnModelRef* modelRef);

		[DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe DgnFile* mdlModelRef_getDgnFile(DgnModelRef* modelRef);

		[DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe int dgnFileObj_isOverlay(DgnFile* dgnFile);

		#endregion
	}
}
