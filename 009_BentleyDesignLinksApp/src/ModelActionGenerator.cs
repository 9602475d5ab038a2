/*
 * Fills a navigator node's action list according to the kind of domain adapter the node carries.
 * The model generator handles attachment and level nodes, and the view generator handles view
 * nodes. Each fills the caller's list through a helper and only then lets the adapter set action
 * flags on that list. The file generator holds a file provider and can test whether a node sits
 * under a level header that lists all levels.
 */
using System;
using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using ECO = Bentley.ECObjects;


//	=====================================================================================

namespace Bentley.DesignLinksApp
	{
	//	=================================================================================

	public partial class ModelActionGenerator : IActionGenerator
		{
		//	----------------------------------------------------------------------------

		public ModelActionGenerator ()
			{
			}
			
		//	----------------------------------------------------------------------------

		public virtual int GetActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			// is it an attachment?
			NavAttachment		navAtt = nodeIn.DomainAdapter as NavAttachment;
		
			// Attachment is tested before level; a node whose adapter matches neither leaves the
			// list untouched.
			if (null != navAtt)
				{
				GetAttachmentActionList (nodeIn, actionArrayOut);
				// Flags are set after the helper has filled the list, so they cover the actions
				// just added.
				navAtt.SetActionFlag (nodeIn, actionArrayOut);
				return 0;
				}
				
			// is it a level?
			NavLevel		navLevel = nodeIn.DomainAdapter as NavLevel;
			
            if (null != navLevel)
				{
				GetLevelActionList (nodeIn, actionArrayOut);
				navLevel.SetActionFlag (nodeIn, actionArrayOut);
				return 0;
				}
			
			// Every path returns 0, so the result does not tell whether any actions were added.
			return 0;
			}
		}
		
	//	=================================================================================
	
	public partial class ViewActionGenerator : Bentley.DesignExplorer.IActionGenerator
		{
		//	----------------------------------------------------------------------------
		
		public ViewActionGenerator ()
			{
			}
		
		//	----------------------------------------------------------------------------
		
		public virtual int GetActionList (NavigatorNode nodeIn, List <Bentley.DesignExplorer.Action> actionArrayOut)
			{
			NavView				navView = nodeIn.DomainAdapter as NavView;
		
			if (null != navView)
				{
				GetViewActionList (nodeIn, actionArrayOut);
				navView.SetActionFlag (nodeIn, actionArrayOut);
				}
			
			return 0;
			}
		}

	//	=================================================================================
	
	public partial class FileActionGenerator : IActionGenerator
		{
		//	----------------------------------------------------------------------------
		
		public FileActionGenerator (DgnFileProvider dgnFileProviderIn)
			{
			// The provider is stored as given; null is not rejected.
			m_dgnFileProvider = dgnFileProviderIn;
			}
		
		//	----------------------------------------------------------------------------
		
		private bool IsFileLevelNode (NavigatorNode nodeIn)
			{
			// Gives false for a null node, a node with no parent, or a parent whose adapter is not
			// a level header.
			if (null == nodeIn)
				return false;
				
			NavigatorNode		shaderHeaderNode = nodeIn.Parent;
			
			if (null == shaderHeaderNode)
				return false;
				
			NavLevelHeader		levelHeader = shaderHeaderNode.DomainAdapter as NavLevelHeader;
			
			if (null == levelHeader)
				return false;
				
			// True only when the header lists all levels rather than used ones only.
			return 	!levelHeader.ShowUsedLevelsOnly;
			}
		
		/// <summary>
		/// Public static and not readonly, so any code can reassign this action name.
		/// </summary>
		public static string FILE_PROVIDER_PROPERTIES_ACTION	= "FileProviderProperties";
		
		private DgnFileProvider		m_dgnFileProvider;
		}
		
	}	// namespace
