/*
 * Defines a toggle button that shows one navigation task: its text, icon and tooltip come from the
 * bound TaskDataWrapperNode, and it can carry a keystroke badge (the position-mapping emblem). The
 * badge is drawn beside the text or over the icon's lower-left corner, depending on the draw
 * style. The parent TaskGroup's layout mode and the DrawIconArea flag together decide whether an
 * icon column is reserved, which shifts the icon, text and badge geometry and the cached preferred
 * size. Child items form a tree that is filled on demand through the PopulatingTaskItemChildren
 * event. The enabled flag, hot flag and icon size are pushed down that tree recursively.
 */
using System.Windows.Forms;
using System.Drawing;
using Bentley.MicroStation.Templates.Support;
using Bentley.UI;
using Bentley.UI.Drawing;
using Bentley.TaskNavigation.TaskCombo;

namespace Bentley.TaskNavigation
{
	internal sealed class TaskItem : Bentley.UI.Controls.WinForms.IconToggle
	{
		#region Constants

		/// <summary>
		/// Height in pixels of the badge in OverlayIcon style; it also places the badge's top edge
		/// this far above the client bottom.
		/// </summary>
		private const int OVERLAY_POSITION_MAP_EMBLEM_HEIGHT = 13;
		/// <summary>
		/// Smallest badge width in OverlayIcon style, so a narrow key label still gets a usable
		/// badge.
		/// </summary>
		private const int OVERLAY_POSITION_MAP_EMBLEM_MIN_WIDTH = 7;

		#endregion //Constants
		#region Fields

		//TaskNavigation state:
		private bool m_isPositionMappingEmblemEnabled   = false;
		/// <summary>
		/// Zero, the default, means no key is assigned, and ShouldShowPositionMappingEmblem stays
		/// false.
		/// </summary>
		private int  m_positionMappingKeyCode           = 0;
		private bool m_isPositionMappingHot             = false;
		private PositionMappingEmblemDrawStyle m_positionMappingEmblemDrawStyle =
			PositionMappingEmblemDrawStyle.None;
		private bool m_drawIconArea                     = false;

		/// <summary>
		/// Source of the button text, icon, tooltip and path; the members that read it assume it
		/// has been set.
		/// </summary>
		private TaskDataWrapperNode    m_taskData        = null;
		private TaskDataWrapperNode    m_parentTaskData  = null;
		private TaskGroup              m_parentTaskGroup = null;
		private System.Collections.Generic.List<TaskItem>  m_childTaskItems = new System.Collections.Generic.List<TaskItem> ();

		#endregion //Fields

		#region Properties

		/// <summary>
		/// Pixel inset used all through the layout math below: icon offset, text shrink, badge
		/// origin and preferred size.
		/// </summary>
		protected override int ContentPadding { get { return 2; } }
		public override string ButtonText     { get { return TaskData.DisplayText; } }
		public override Bitmap ButtonIcon     { get { return TaskData.GetIcon (IconSize); } }

		/// <summary>
		/// This flag allows a client controller to enable or disable rendering of a
		/// position mapping aide visual provided they also supply a valid KeyCode
		/// (see PositionMappingKeyCode) value.
		/// </summary>
		public bool IsPositionMappingEmblemEnabled
		{
			// Recurses through the whole child tree, then notifies listeners and repaints, so
			// toggling a top-level item updates every descendant.
			set
			{
				m_isPositionMappingEmblemEnabled = value;
				foreach (TaskItem childTaskItem in ChildTaskItems)
				{
					childTaskItem.IsPositionMappingEmblemEnabled = value;
				}
				OnPositionMappingStateChanged (System.EventArgs.Empty);
				Invalidate ();
			}
			get
			{
				return m_isPositionMappingEmblemEnabled;
			}
		}

		/// <summary>
		/// This method allows a client controller to communicate a position mapping
		/// keystroke that will trigger this TaskItem. 
		/// </summary>
		public int PositionMappingKeyCode
		{
			set
			{
				// Unlike the enabled and hot flags, the key code is per item and is not copied to
				// children.
				m_positionMappingKeyCode = value;
				OnPositionMappingStateChanged (System.EventArgs.Empty);
				Invalidate ();
			}
			get
			{
				return m_positionMappingKeyCode;
			}
		}

		public bool ShouldShowPositionMappingEmblem
		{
			get
			{
				// All three must hold: emblems enabled, a positive key code, and a draw style
				// other than None.
				return IsPositionMappingEmblemEnabled && PositionMappingKeyCode > 0 &&
					PositionMappingEmblemDrawStyle.None != PositionMappingEmblemDrawStyle;
			}
		}

		public bool IsPositionMappingHot
		{
			set
			{
				// Hot selects the active colors and the "PositionMappingAid" symbol in painting;
				// like the enabled flag, it is pushed down to every descendant.
				m_isPositionMappingHot = value;
				foreach (TaskItem childTaskItem in ChildTaskItems)
				{
					childTaskItem.IsPositionMappingHot = value;
				}
				OnPositionMappingStateChanged (System.EventArgs.Empty);
				Invalidate ();
			}
			get
			{
				return m_isPositionMappingHot;
			}
		}

		public System.Collections.Generic.List<TaskItem> ChildTaskItems
		{
			get { return m_childTaskItems; }
		}

		public PositionMappingEmblemDrawStyle PositionMappingEmblemDrawStyle
		{
			// Only stores the value; it neither raises PositionMappingStateChanged nor
			// invalidates, so the new style appears on the next repaint.
			set  { m_positionMappingEmblemDrawStyle = value; }
			get  { return m_positionMappingEmblemDrawStyle; }
		}

		/// <summary>
		/// True means we should leave the item icon area visible
		/// - but does not mean we will draw the icon! For example, in Panels view
		///   we should leave the item area visible, always.
		/// </summary>
		public bool DrawIconArea
		{
			set
			{
				// Skipping an unchanged value avoids throwing away the cached preferred size and
				// forcing a needless layout.
				if (value == m_drawIconArea)
				{
					return;
				}
				
				m_drawIconArea         = value;
				// An empty cached size tells ComputePreferredSizeBasedOnString to measure again on
				// its next call.
				CachedPreferredSize    = Size.Empty;
				Invalidate ();
			}
			get
			{
				return m_drawIconArea;
			}
		}

		public override Size IconSize
		{
			set
			{
				// Children take the same size, so a whole subtree resizes its icons together.
				base.IconSize = value;
				foreach (TaskItem childTaskItem in ChildTaskItems)
				{
					childTaskItem.IconSize = value;
				}
			}
			get
			{
				return base.IconSize;
			}
		}

		public TaskDataWrapperNode TaskData
		{
			set
			{
				m_taskData          = value;
				// New task data can change the text and icon, so the cached size is cleared before
				// redrawing.
				CachedPreferredSize = Size.Empty;
				Redraw ();
			}
			get
			{
				return m_taskData;
			}
		}
		
		public TaskDataWrapperNode ParentTaskData { set { m_parentTaskData = value; } get { return m_parentTaskData; } }
		public override string CustomToolTipText
		{
			// Assignments are ignored; the tooltip always comes from TaskData.
			set {}
			get
			{
				return TaskData.CustomToolTipText;
			}
		}
		public TaskGroup ParentTaskGroup { set { m_parentTaskGroup = value; } get { return m_parentTaskGroup; } }

		protected override Rectangle	IconRectangle
		{
			get
			{
				// Only List layout without a reserved icon area collapses the icon box, to a
				// zero-size rectangle at (2,2); every other case reserves IconSize at the padding
				// offset.
				if (!DrawIconArea)
				{
					if (TaskLayoutMode.List == ParentTaskGroup.TaskLayoutMode)
					{
						return new Rectangle (ContentPadding, ContentPadding, 0, 0);
					}
					else
					{
						return new Rectangle (ContentPadding, ContentPadding, IconSize.Width, IconSize.Height);
					}
				}
				else
				{
					return new Rectangle (ContentPadding, ContentPadding, IconSize.Width, IconSize.Height);
				}
			}
		}

		protected override Rectangle	TextRectangle
		{
			get
			{
				// With the badge shown, the text moves right by badge width plus padding and loses
				// that plus both paddings. Example with a 15-pixel badge: base X=20, Width=100
				// becomes X=37, Width=81. Without the badge it becomes X=22, Width=96.
				Rectangle   rectangle = base.TextRectangle;

				//  Make room for the Position Mapping Emblem (if drawn beside the text):
				int   emblemWidthDelta = ShouldShowPositionMappingEmblem ? TaskNavigationConstants.PositionMappingEmblemWidth : 0;
				rectangle.X += emblemWidthDelta + ContentPadding;
				rectangle.Width -= emblemWidthDelta + 2 * ContentPadding;
				return rectangle;
			}
		}
		
		internal Point PositionMappingEmblemOrigin
		{
			get
			{
				// BesideText places the badge just right of the icon column, or at the left edge
				// when there is no column. OverlayIcon pins it to the lower-left corner. Any other
				// style, None included, throws, so callers check the style first.
				switch (this.PositionMappingEmblemDrawStyle)
				{
					case PositionMappingEmblemDrawStyle.BesideText:
					{
						//  This depends on whether we've got an Icon box
						//  If so - we just sit to the right of it. If not - we sit at the left:
						if (!DrawIconArea)
						{
							if (TaskLayoutMode.List == ParentTaskGroup.TaskLayoutMode)
							{
								return new Point (ContentPadding, 0);
							}
							else
							{
								// Example: a 16-pixel icon with padding 2 puts the badge at
								// (20,0).
								return new Point (IconSize.Width + 2 * ContentPadding, 0);
							}
						}
						else
						{
							return new Point (IconSize.Width + 2 * ContentPadding, 0);
						}
					}

					case PositionMappingEmblemDrawStyle.OverlayIcon:
					{
						// Example: a 24-pixel-high client area gives y = 24 - 13 = 11.
						return new Point (0, ClientRectangle.Bottom - OVERLAY_POSITION_MAP_EMBLEM_HEIGHT);
					}
				}
				throw new System.InvalidOperationException ("Could not copmute PositionMappingEmblemRectangle based on PositionMappingEmblemDrawStyle.");
			}
		}


		#endregion //Properties
		#region Constructors

		public TaskItem (Size iconSize)
		: base (iconSize)
		{
			m_isPositionMappingEmblemEnabled     = false;
			m_positionMappingKeyCode             = 0;
			m_isPositionMappingHot               = false;
			m_positionMappingEmblemDrawStyle     = PositionMappingEmblemDrawStyle.None;
			m_drawIconArea                       = false;
			m_taskData                           = null;
			m_parentTaskData                     = null;
			m_parentTaskGroup                    = null;
			m_childTaskItems                     = new System.Collections.Generic.List<TaskItem> ();
			// Resets every field to its initial value after the base constructor, then sets the
			// base toggle's behaviour, border style and zero margin.
			AutoCheck                            = false;
			BorderDrawOption                     = UI.Controls.WinForms.BorderDrawOption.FilleDrawnIfNecessary;
			base.Margin                          = new Padding (0);
		}

		#endregion //Constructors
		#region Events

		/// <summary>
		/// Kept private behind explicit add and remove accessors; it is raised only by
		/// EnsureChildrenLoaded.
		/// </summary>
		private event PopulatingTaskItemChildren   m_populatingTaskItemChildren = null;
		public event PopulatingTaskItemChildren PopulatingTaskItemChildren
		{
			add { m_populatingTaskItemChildren += value; }
			remove { m_populatingTaskItemChildren -= value; }
		}

		private event System.EventHandler m_positionMappingStateChanged = null;
		internal event System.EventHandler PositionMappingStateChanged
		{
			add { m_positionMappingStateChanged += value; }
			remove { m_positionMappingStateChanged -= value; }
		}

		#endregion //Events
		#region Methods

		protected override void Dispose (bool alsoDisposeManagedResources)
		{
			// Children are disposed first, so disposing a root item disposes its whole subtree.
			foreach (TaskItem childTaskItem in ChildTaskItems)
			{
				childTaskItem.Dispose ();
			}
			base.Dispose (alsoDisposeManagedResources);
		}

		public override string ToString ()
		{
			// Null text or a null path shows as "{null}", giving for example "TaskItem: Draw
			// ({null})" style output with the path in Path='...'.
			string text = (null == ButtonText)? "{null}" : ButtonText;
			string path = (null == TaskData.Path)? "{null}" : TaskData.Path;
			return string.Format ("{0:g}: {1:g} (Path='{2:g}')", GetType ().Name, text, path);
		}

		protected override System.Drawing.Size ComputePreferredSizeBasedOnString (string txt)
		{
			// The result is cached; the DrawIconArea and TaskData setters clear the cache to force
			// a new measurement.
			if (System.Drawing.Size.Empty == CachedPreferredSize)
			{
				// With text hidden, the measured height falls back to the icon height and the text
				// width counts as zero.
				System.Drawing.Size textSize = ShowButtonText? TextRenderer.MeasureText (txt, Control.DefaultFont)
					: new Size (0, IconSize.Height);
				int iconWidth        = (null != ButtonIcon)? IconSize.Width : 0;
				int textWidth        = ShowButtonText? textSize.Width : 0;
				// Padding is added between icon and text only when both have width.
				int     separatorWidth = (iconWidth > 0) && (textWidth > 0)? ContentPadding : 0;
				//  Take account for two selection segments when item has > zero icon width:
				if ((separatorWidth > 0) && (Bentley.UI.Controls.WinForms.CheckedPresentationMode.Segmented == CheckedPresentationMode))
				{
					// Example: icon 16, text 50, padding 2 gives separator 2 and width
					// 4+2+16+50=72. In Segmented mode the separator becomes 6 and the width 76.
					separatorWidth += 2 * ContentPadding;
				}
				int refittedWidth    = 2 * ContentPadding + separatorWidth + iconWidth + textWidth;
				// The icon height is used when an icon exists and either an icon area is drawn or
				// the layout is not List; otherwise the text height is used. Both get 2*padding
				// added, e.g. 16+4=20.
				int refittedHeight   = (((DrawIconArea) || (TaskLayoutMode.List != ParentTaskGroup.TaskLayoutMode)) && (null != ButtonIcon)? IconSize.Height : textSize.Height)
					+ 2 * ContentPadding;
				CachedPreferredSize = new Size (refittedWidth, refittedHeight);
			}
			return CachedPreferredSize;
		}

		protected override StringFormat CreateButtonTextStringFormat ()
		{
			StringFormat stringFormat = base.CreateButtonTextStringFormat ();

			// Long task names are cut with an ellipsis instead of wrapping or clipping mid-glyph.
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			return stringFormat;
		}

		protected
		override	void OnPaintBackground (PaintEventArgs args)
		{
			base.OnPaintBackground (args);
			
			// Custom fills happen only in the resting state; when the item is pressed, hovered,
			// toggled or has its popup open, the base background is left as drawn.
			bool    useParentBackground   = (!IsMouseDown) && (!IsMouseOver) && (!Toggled) && (!m_isPopupMenuOpen);
			if (!useParentBackground)
			{
				return;
			}

			if (DrawIconArea || (TaskLayoutMode.List != ParentTaskGroup.TaskLayoutMode))
			{
				if (PositionMappingEmblemDrawStyle.BesideText == this.PositionMappingEmblemDrawStyle)
				{
					// The margin runs from x=0 to the badge's left edge, so the icon column and
					// the badge share one continuous strip.
					Rectangle iconArea = new Rectangle (0, 0, this.PositionMappingEmblemOrigin.X, ClientRectangle.Height);
					//  We've got to fill the icon margin background ourselves.
					using (Brush brush = Bentley.TaskNavigation.TaskCombo.BentleyProfessionalColorTableBrushFactory.CreateMenuImageMarginFillBrush (iconArea))
					{
						args.Graphics.FillRectangle (brush, iconArea);
					}
				}
			}

			//  Draw the left stripe of the Position Mapping Emblem (if drawn beside the text):
			if (ShouldShowPositionMappingEmblem && PositionMappingEmblemDrawStyle.BesideText == this.PositionMappingEmblemDrawStyle)
			{
				Rectangle positionMappingEmblemRectangle =
				    new Rectangle (PositionMappingEmblemOrigin,
				                   new Size (TaskNavigationConstants.PositionMappingEmblemWidth, ClientRectangle.Height));
				// The hot state chooses the active fill and stroke colors; otherwise the inactive
				// ones are used.
				using (Brush fillBrush = IsPositionMappingHot
				                                    ? Bentley.TaskNavigation.TaskCombo.BentleyProfessionalColorTableBrushFactory.CreateActivePositionMappingEmblemFillBrush (Bentley.TaskNavigation.TaskCombo.BentleyProfessionalColorTable.SharedInstance, positionMappingEmblemRectangle, false)
				                                    : Bentley.TaskNavigation.TaskCombo.BentleyProfessionalColorTableBrushFactory.CreateInactivePositionMappingEmblemFillBrush (Bentley.TaskNavigation.TaskCombo.BentleyProfessionalColorTable.SharedInstance, positionMappingEmblemRectangle, false))
				{
					args.Graphics.FillRectangle (fillBrush, positionMappingEmblemRectangle);
					using (Pen strokePen = new Pen (IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingEmblemGradientBegin
					                                                     : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingEmblemGradientBegin))
					{
						// A one-pixel vertical line at the badge's left edge, in the gradient's
						// starting color, separates the stripe from the icon margin.
						args.Graphics.DrawLine (strokePen, positionMappingEmblemRectangle.X, positionMappingEmblemRectangle.Y, positionMappingEmblemRectangle.X, positionMappingEmblemRectangle.Bottom);
					}
				}
			}
		}
		
		protected override void OnPaint (PaintEventArgs args)
		{
			base.OnPaint (args);
			
			if (!ShouldShowPositionMappingEmblem)
			{
				return;
			}
			
			// The key code is turned into display text once and used by both draw styles.
			string          keyCodeString = IconUtils.GetStringForKeystroke (m_positionMappingKeyCode);
			switch (PositionMappingEmblemDrawStyle)
			{
				case PositionMappingEmblemDrawStyle.BesideText:
				{
					using (Font font = new Font (SystemFonts.DefaultFont.FontFamily, TaskNavigationConstants.PositionMappingTextSize))
					using (Brush brush = new SolidBrush (IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingTextColor : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingTextColor))
					using (StringFormat stringFormat = new StringFormat ())
					{
						stringFormat.Alignment     = StringAlignment.Center;
						stringFormat.LineAlignment = StringAlignment.Center;
						Point origin = PositionMappingEmblemOrigin;
						// The label is centred in a column of badge width and full client height,
						// nudged one pixel left.
						Rectangle textRect = new Rectangle (origin.X - 1, origin.Y, TaskNavigationConstants.PositionMappingEmblemWidth, ClientRectangle.Height);
						args.Graphics.DrawString (keyCodeString, font, brush, textRect, stringFormat);
					}
					break;
				}
				
				case PositionMappingEmblemDrawStyle.OverlayIcon:
				{
					Size        dummySize       = new Size (0, 0);
					// The symbol name depends on the hot flag: "PositionMappingAid" when hot,
					// "PositionMappingAidDisabled" otherwise.
					string posIconName = (IsPositionMappingHot)
						? "PositionMappingAid" : "PositionMappingAidDisabled";
					using (Bentley.MicroStation.WinForms.Icon positionMapIcon =
					    new Bentley.MicroStation.WinForms.Icon (posIconName,
					                   Bentley.MicroStation.IconType.Symbol,
					                   Bentley.MicroStation.IconStyle.Color,
					                   Bentley.MicroStation.ColorIndex.MenuText, ref dummySize))
					using (Font font = new Font (SystemFonts.DefaultFont.FontFamily, TaskNavigationConstants.PositionMappingTextSize))
					{
						Size textSize = TextRenderer.MeasureText (keyCodeString, font);

						// Example: a key label 12 pixels wide gives a badge 11 wide, while a
						// 5-pixel label is widened to the 7-pixel minimum.
						int width = (textSize.Width > OVERLAY_POSITION_MAP_EMBLEM_MIN_WIDTH)
							? textSize.Width - 1 : OVERLAY_POSITION_MAP_EMBLEM_MIN_WIDTH;
						Rectangle iconRect = new Rectangle (PositionMappingEmblemOrigin, new Size (width, OVERLAY_POSITION_MAP_EMBLEM_HEIGHT));

						// A bitmap is preferred over an icon. If the symbol yields neither, the
						// break below leaves without drawing the key text either.
						if (null != positionMapIcon.GetBitmap ())
						{
							args.Graphics.DrawImage (positionMapIcon.GetBitmap (), iconRect);
						}
						else if (null != positionMapIcon.GetIcon ())
						{
							args.Graphics.DrawIcon (positionMapIcon.GetIcon (), iconRect);
						}
						else
						{
							break;
						}

						using (Brush brush = new SolidBrush (IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingTextColor : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingTextColor))
						{
							args.Graphics.DrawString (keyCodeString, font, brush, iconRect);
						}
					}
					break;
				}
			}
		}

		public void ClearChildren ()
		{
			// Only empties the list; the removed children are not disposed.
			ChildTaskItems.Clear ();
		}

		public void EnsureChildrenLoaded ()
		{
			// Any existing children mean loading already happened. A handler that adds nothing
			// leaves the list empty, so the event is raised again on the next call.
			if (0 != ChildTaskItems.Count)
			{
				//  Done.
				return;
			}

			// Handlers get the backing list itself and add children to it directly.
			PopulatingTaskItemChildrenEventArgs args = new PopulatingTaskItemChildrenEventArgs (m_childTaskItems);
			OnPopulatingTaskItemChildren (args);
		}

		private void OnPopulatingTaskItemChildren (PopulatingTaskItemChildrenEventArgs args)
		{
			if (null != m_populatingTaskItemChildren)
			{
				m_populatingTaskItemChildren (this, args);
			}
		}

		private void OnPositionMappingStateChanged (System.EventArgs args)
		{
			if (null != m_positionMappingStateChanged)
			{
				m_positionMappingStateChanged (this, args);
			}
		}

		/// <summary>
		/// A depth-first search over all descendants; the item itself is not counted as contained.
		/// </summary>
		public bool ContainsTaskItem (TaskItem taskItem)
		{
			foreach (TaskItem childTaskItem in ChildTaskItems)
			{
				if (taskItem == childTaskItem)
				{
					return true;
				}
				  if (childTaskItem.ContainsTaskItem (taskItem))
				  {
						return true;
				  }
			}
			return false;
		}

		#endregion //Methods
	}
}
