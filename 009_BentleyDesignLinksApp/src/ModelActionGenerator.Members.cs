using System;
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;

//	=====================================================================================

namespace Bentley.DesignLinksApp
	{
	//	The action lists the generators fill for attachment, level, view and file nodes. Each
	//	action sends the host keyin that does the same job on the node's current selection.

	public partial class ModelActionGenerator
		{
		private void GetAttachmentActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			actionArrayOut.Add (new KeyinMenuAction (NavAttachment.ATTACHMENT_FIT_TO_VIEW_ACTION, "ACTION_FitToView", "Reference", "REFERENCE FIT", Bentley.DesignExplorer.Action.ACTION_GROUP_1, 1, this));
			actionArrayOut.Add (new KeyinMenuAction (NavAttachment.ATTACHMENT_TURN_ON_DISPLAY_ACTION, "ACTION_TurnOn", "Reference", "REFERENCE DISPLAY ON", Bentley.DesignExplorer.Action.ACTION_GROUP_2, 1, this));
			actionArrayOut.Add (new KeyinMenuAction (NavAttachment.ATTACHMENT_TURN_OFF_DISPLAY_ACTION, "ACTION_TurnOff", "Reference", "REFERENCE DISPLAY OFF", Bentley.DesignExplorer.Action.ACTION_GROUP_2, 2, this));
			actionArrayOut.Add (new KeyinMenuAction (NavAttachment.ATTACHMENT_DETACH_ACTION, "ACTION_Detach", "Reference", "REFERENCE DETACH", Bentley.DesignExplorer.Action.ACTION_GROUP_7, 1, this));
			}

		private void GetLevelActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			actionArrayOut.Add (new KeyinMenuAction (NavLevel.LEVEL_ACTIVATE_ACTION, "ACTION_SetActive", "Level", "ACTIVE LEVEL " + nodeIn.Name, Bentley.DesignExplorer.Action.ACTION_GROUP_1, 1, this));
			actionArrayOut.Add (new KeyinMenuAction (NavLevel.LEVEL_TURN_ON_DISPLAY_ACTION, "ACTION_TurnOn", "Level", "LEVEL ON " + nodeIn.Name, Bentley.DesignExplorer.Action.ACTION_GROUP_2, 1, this));
			actionArrayOut.Add (new KeyinMenuAction (NavLevel.LEVEL_TURN_OFF_DISPLAY_ACTION, "ACTION_TurnOff", "Level", "LEVEL OFF " + nodeIn.Name, Bentley.DesignExplorer.Action.ACTION_GROUP_2, 2, this));
			}
		}

	public partial class ViewActionGenerator
		{
		private void GetViewActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			Bentley.DesignExplorer.Action	apply = new KeyinMenuAction (NavView.VIEW_SET_ACTIVE_ACTION, "ACTION_SetActive", "View", "VIEW APPLY " + nodeIn.Name, Bentley.DesignExplorer.Action.ACTION_GROUP_1, 1, this);
			apply.IsDoubleClickAction = true;
			actionArrayOut.Add (apply);
			actionArrayOut.Add (new KeyinMenuAction (NavView.VIEW_DELETE_SAVED_VIEW_ACTION, "ACTION_Delete", "View", "VIEW DELETE " + nodeIn.Name, Bentley.DesignExplorer.Action.ACTION_GROUP_7, 1, this));
			}
		}

	public partial class FileActionGenerator
		{
		/// <summary>
		/// A level listed under a header that shows all levels gets the provider's properties
		/// action; other nodes get none.
		/// </summary>
		public virtual int GetActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			if (!IsFileLevelNode (nodeIn))
				return 0;

			actionArrayOut.Add (new KeyinMenuAction (FILE_PROVIDER_PROPERTIES_ACTION, "ACTION_Properties", "Properties", "PROJECT PROPERTIES", Bentley.DesignExplorer.Action.ACTION_GROUP_8, 1, this));
			return 0;
			}
		}
	}	// namespace
