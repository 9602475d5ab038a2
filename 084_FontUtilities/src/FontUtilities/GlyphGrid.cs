namespace FontUtilities
	{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Media;

	/// <summary>
	/// Class provides high-performance virtualized glyphs panel.
	/// </summary>
	internal class GlyphGrid : VirtualizingPanel, IScrollInfo
		{
		/// <summary>
		/// Variable indicates whether vertical scrolling can be performed.
		/// </summary>
		private bool m_canVerticallyScroll = false;

		/// <summary>
		/// Variable indicates whether horizontal scrolling can be performed.
		/// </summary>
		private bool m_canHorizontallyScroll = false;

		/// <summary>
		/// Visible canvas extent size.
		/// </summary>
		private Size m_extent = default(Size);

		/// <summary>
		/// Canvas viewport size.
		/// </summary>
		private Size m_viewPort = default (Size);

		/// <summary>
		/// Scroll offset.
		/// </summary>
		private Point m_offset = new Point (0,0);

		/// <summary>
		/// Scroll owner.
		/// </summary>
		private System.Windows.Controls.ScrollViewer m_owner;

		/// <summary>
		/// Child item size.
		/// </summary>
		private Size m_childSize = new Size (26, 26);

		/// <summary>
		/// Transform for the panel.
		/// </summary>
		private System.Windows.Media.TranslateTransform m_transform = null;

		/// <summary>
		/// Method calculates image count per row.
		/// </summary>
		/// <param name="availableSize">Available size.</param>
		/// <returns>Number of child items per row.</returns>
		private int CalculateChildrenPerRow (Size availableSize)
			{
			// if we are not constrained in width
			if (availableSize.Width == double.PositiveInfinity)
				{
				// With unbounded width every generated child shares one row.
				return (this.Children.Count);
				}

			// Never fewer than one column, so a width under one cell (26) still yields a column.
			// Example: 540 / 26 = 20.8, so 20 per row.
			return (Math.Max (1, (int)Math.Floor (availableSize.Width / m_childSize.Width)));
			}


		/// <summary>
		/// Method updates control scroll information (extend and viewport).
		/// </summary>
		/// <param name="availableSize">Available size.</param>
		private void UpdateScrollInfo(Size availableSize)
			{
			System.Windows.Controls.ItemsControl itemsHost = System.Windows.Controls.ItemsControl.GetItemsOwner (this);

			// The count comes from the owning ItemsControl's items, not the realized children, so
			// the extent covers items that have no container yet.
			int itemsControlChildrenCount = (itemsHost.HasItems ? itemsHost.Items.Count : 0);

			Size newExtent = CalculateExtent(availableSize, itemsControlChildrenCount);
			// Extent and viewport are checked separately so the scroll owner is told only when a
			// value actually changed.
			if (newExtent != m_extent)
				{
				m_extent = newExtent;
				if (ScrollOwner != null)
					{
					ScrollOwner.InvalidateScrollInfo();
					}
				}

			if (availableSize != m_viewPort)
				{
				m_viewPort = availableSize;
				if (ScrollOwner != null)
					{
					ScrollOwner.InvalidateScrollInfo();
					}
				}
			}

		/// <summary>
		/// Method approximates the extent size based on the item count
		/// and the fixed child item size.
		/// </summary>
		private Size CalculateExtent(Size availableSize, int itemCount)
			{
			if (0 == itemCount)
				{
				// With no items the extent is one cell, never zero.
				return (new Size(m_childSize.Width, m_childSize.Height));
				}

			var CountPerRow = CalculateChildrenPerRow (availableSize);

			// Rows round up so a partial last row still counts. Example: 100 items at 20 per row
			// gives 5 rows, an extent of 520 x 130.
			Size Extent = new Size(m_childSize.Width * CountPerRow, m_childSize.Height * Math.Ceiling((double)itemCount / CountPerRow));

			return (Extent);
			}

		/// <summary>
		/// Method calculates range of visible items.
		/// </summary>
		/// <param name="firstVisibleItemIndex">Index of the first visible item.</param>
		/// <param name="lastVisibleItemIndex">Index of the last visible item.</param>
		/// <remarks>
		/// We use the element index and the size of each child to infer which elements are visible.
		/// This method is only valid for children that are of the same dimensions
		/// </remarks>
		private unsafe void GetVisibleRange(int* firstVisibleItemIndex, int* lastVisibleItemIndex)
			{
			// The extent width is a whole number of cells, so this gives the same column count the
			// extent was built with.
			var CountPerRow = CalculateChildrenPerRow(m_extent);

			*firstVisibleItemIndex = ((int)Math.Floor(VerticalOffset / m_childSize.Height)) * CountPerRow;
			// The first row rounds down and the last rounds up, so partly visible rows are
			// included. Example: offset 30, viewport 100, cell 26, 20 per row: first = 1 * 20 =
			// 20, last = ceil(130 / 26) * 20 - 1 = 99.
			double lastIndexDouble = VerticalOffset + ViewportHeight;
			*lastVisibleItemIndex = (int)Math.Ceiling(lastIndexDouble / m_childSize.Height) * CountPerRow - 1;

			System.Windows.Controls.ItemsControl itemsHost = System.Windows.Controls.ItemsControl.GetItemsOwner (this);

			int itemsControlChildrenCount = (itemsHost.HasItems ? itemsHost.Items.Count : 0);
			// The range is clamped to the last item; with no items the last index becomes -1.
			if (*lastVisibleItemIndex >= itemsControlChildrenCount)
				{
				*lastVisibleItemIndex = itemsControlChildrenCount - 1;
				}
			}

		/// <summary>
		/// Method arranges child item.
		/// </summary>
		/// <param name="itemIndex">Item index.</param>
		/// <param name="child">Child item.</param>
		/// <param name="finalSize">Final child item size.</param>
		private void ArrangeChild(int itemIndex, System.Windows.UIElement child, Size finalSize)
			{
			// find out how many items can fit per row at default size
			int CountPerRow = CalculateChildrenPerRow (finalSize);

			// Row-major placement in extent coordinates; scrolling moves the panel through the
			// transform, not these rectangles. Example: index 45 at 20 per row lands at column 5,
			// row 2, so (130, 52).
			Rect rect = new Rect (m_childSize.Width * (itemIndex % CountPerRow), m_childSize.Height * (itemIndex / CountPerRow), m_childSize.Width, m_childSize.Height);
			child.Arrange (rect);
			}

		#region VirtualizingPanel Overrides

		/// <summary>
		/// Method arranges child items in the panel.
		/// </summary>
		/// <param name="finalSize">Panel rendering region.</param>
		/// <returns>Size of the panel.</returns>
		protected override Size ArrangeOverride(Size finalSize)
			{
			IItemContainerGenerator generator = this.ItemContainerGenerator;

			UpdateScrollInfo (finalSize);

			for (int Child = 0; Child < Children.Count; Child++)
				{
				UIElement child = Children [Child];

				GeneratorPosition childPos = new GeneratorPosition (Child, 0);
				// Each realized child maps back to its item index through its generator position,
				// so it is placed at its item's slot, not at its position among the children.
				var itemIndex = generator.IndexFromGeneratorPosition (childPos);

				ArrangeChild (itemIndex, child, finalSize);
				}

			return finalSize;
			}

		protected override void OnItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs args)
			{
			base.OnItemsChanged(sender, args);

			// go back to the top of the items
			SetVerticalOffset (0);
			}

		#endregion

		#region Constructors

		public GlyphGrid (): base ()
			{
			// reset the transform
			m_transform = new System.Windows.Media.TranslateTransform ();
			// SetVerticalOffset moves this transform to the negative offset to shift the whole
			// panel.
			this.RenderTransform = m_transform;
			}

		#endregion

		#region IScrollInfo Interface Implementation

		/// <summary>
		/// Specifies whether vertical scrolling is enabled.
		/// </summary>
		public virtual bool CanVerticallyScroll
			{
			get { return m_canVerticallyScroll; }
			set { m_canVerticallyScroll = value; }
			}

		/// <summary>
		/// Gets whether horizontal scrolling is enabled.
		/// </summary>
		public virtual bool CanHorizontallyScroll
			{
			get { return m_canHorizontallyScroll; }
			set { m_canHorizontallyScroll = value; }
			}

		/// <summary>
		/// Gets canvas extant width.
		/// </summary>
		public virtual double ExtentWidth
			{
			get { return m_extent.Width; }
			set { m_extent.Width = value; }
			}

		/// <summary>
		/// Gets canvas extant height.
		/// </summary>
		public virtual double ExtentHeight
			{
			get { return m_extent.Height; }
			set { m_extent.Height = value; }
			}

		/// <summary>
		/// Gets viewport width.
		/// </summary>
		public virtual double ViewportWidth
			{
			get { return m_viewPort.Width; }
			set { m_viewPort.Width = value; }
			}

		/// <summary>
		/// Gets viewport height.
		/// </summary>
		public virtual double ViewportHeight
			{
			get { return m_viewPort.Height; }
			set { m_viewPort.Height = value; }
			}

		/// <summary>
		/// Gets horizontal scroll offset.
		/// </summary>
		public virtual double HorizontalOffset
			{
			get { return m_offset.X; }
			}

		/// <summary>
		/// Gets vertical scroll offset.
		/// </summary>
		public virtual double VerticalOffset
			{
			get { return m_offset.Y; }
			}

		/// <summary>
		/// Gets or sets a System.Windows.Controls.ScrollViewer element that controls
		/// scrolling behavior. This property must be set in order to guarantee scrolling
		/// of elements in constrained layouts(for example, inside of a System.Windows.Controls.ScrollViewer).
		/// </summary>
		public virtual ScrollViewer ScrollOwner
			{
			get { return m_owner; }
			set { m_owner = value; }
			}

		/// <summary>
		/// Method sets vertical scroll offset.
		/// </summary>
		/// <param name="value">Vertical scroll offset.</param>
		public virtual void SetVerticalOffset(double value)
			{
			// A negative value, or a viewport at least as tall as the extent, gives 0. Otherwise
			// the bottom of the viewport may not pass the bottom of the extent. Example: extent
			// 130, viewport 100, request 50 gives 30.
			if (value < 0 || ViewportHeight >= ExtentHeight)
				{
				value = 0;
				}
			else
				{
				if (value + ViewportHeight >= ExtentHeight)
					{
					value = ExtentHeight - ViewportHeight;
					}
				}

			m_offset.Y = value;

			if (ScrollOwner != null)
				{
				ScrollOwner.InvalidateScrollInfo();
				}

			// A negative translation moves the content up by the offset.
			m_transform.Y = -value;

			// invalidate measure which corresponds to ArrangeOverride
			// note: that this call is *absolutely necessary*
			InvalidateMeasure();
			}

		/// <summary>
		/// Method sets horizontal scroll offset.
		/// </summary>
		/// <param name="value">Horizontal scroll offset.</param>
		public virtual void SetHorizontalOffset(double value)
			{
			// Only vertical scrolling is supported. Every horizontal request throws.
			throw new System.InvalidOperationException ();
			}

		public virtual void PageUp()
			{
			SetVerticalOffset(VerticalOffset - ViewportHeight);
			}

		public virtual void PageDown()
			{
			SetVerticalOffset(VerticalOffset + ViewportHeight);
			}

		public virtual void LineUp()
			{
			// subtract a standard height to arrive at desired offset
			SetVerticalOffset(VerticalOffset - m_childSize.Height);
			}

		public virtual void LineDown()
			{
			// add a standard height to arrive at desired offset
			SetVerticalOffset(m_childSize.Height + VerticalOffset);
			}

		public virtual void MouseWheelUp()
			{
			this.LineUp();
			}

		public virtual void MouseWheelDown()
			{
			this.LineDown();
			}

		public virtual void MouseWheelLeft()
			{
			// This goes through LineLeft, which throws.
			this.LineLeft();
			}

		public virtual void MouseWheelRight()
			{
			// This goes through LineRight, which throws.
			this.LineRight();
			}

		public virtual void PageRight()
			{
			throw new System.InvalidOperationException ();
			}

		public virtual void PageLeft()
			{
			throw new System.InvalidOperationException ();
			}

		public virtual void LineLeft()
			{
			throw new System.InvalidOperationException ();
			}

		public virtual void LineRight()
			{
			throw new System.InvalidOperationException ();
			}

		public virtual Rect MakeVisible(System.Windows.Media.Visual visual, Rect rectangle)
			{
			return (new Rect ());
			}
		#endregion
		}
	}
