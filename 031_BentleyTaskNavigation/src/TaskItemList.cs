/*
 * Wraps a list of TaskItem and surrounds Add, Remove and Clear with event pairs. A cancellable
 * "-ing" event fires before each change and can veto it, and a notification event fires after. The
 * Items property hands out the underlying list, and changes made through it raise no events.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace Bentley.TaskNavigation
{
	/// <summary>
	/// This class is used - instead of a raw List object - for future externalization - and latching onto events, if ever needed.
	/// </summary>
	internal sealed class TaskItemList : IEnumerable
	{
		#region Fields

		/// <summary>
		/// The single store behind the indexer, Count, Contains, ToArray, Items and enumeration.
		/// </summary>
		private List<TaskItem> m_list = new List<TaskItem> ();

		#endregion //Fields
		#region Events

		private event CancelEventHandler m_itemAdding = null;
		public event CancelEventHandler ItemAdding
		{
			add { m_itemAdding += value; }
			remove { m_itemAdding -= value; }
		}

		private event CollectionChangeEventHandler m_itemAdded = null;
		public event CollectionChangeEventHandler ItemAdded
		{
			add { m_itemAdded += value; }
			remove { m_itemAdded -= value; }
		}

		private event CancelEventHandler m_itemRemoving = null;
		public event CancelEventHandler ItemRemoving
		{
			add { m_itemRemoving += value; }
			remove { m_itemRemoving -= value; }
		}

		private event CollectionChangeEventHandler m_itemRemoved = null;
		public event CollectionChangeEventHandler ItemRemoved
		{
			add { m_itemRemoved += value; }
			remove { m_itemRemoved -= value; }
		}

		private event CancelEventHandler m_itemsClearing = null;
		public event CancelEventHandler ItemsClearing
		{
			add { m_itemsClearing += value; }
			remove { m_itemsClearing -= value; }
		}

		private event System.EventHandler m_itemsCleared = null;
		public event System.EventHandler ItemsCleared
		{
			add { m_itemsCleared += value; }
			remove { m_itemsCleared -= value; }
		}

		private void OnItemAdding (System.ComponentModel.CancelEventArgs args)
		{
			if (null != m_itemAdding)
			{
				m_itemAdding (this, args);
			}
		}

		private void OnItemAdded (System.ComponentModel.CollectionChangeEventArgs args)
		{
			if (null != m_itemAdded)
			{
				m_itemAdded (this, args);
			}
		}

		private void OnItemRemoving (System.ComponentModel.CancelEventArgs args)
		{
			if (null != m_itemRemoving)
			{
				m_itemRemoving (this, args);
			}
		}

		private void OnItemRemoved (System.ComponentModel.CollectionChangeEventArgs args)
		{
			if (null != m_itemRemoved)
			{
				m_itemRemoved (this, args);
			}
		}

		private void OnItemsClearing (System.ComponentModel.CancelEventArgs args)
		{
			if (null != m_itemsClearing)
			{
				m_itemsClearing (this, args);
			}
		}

		private void OnItemsCleared (System.EventArgs args)
		{
			if (null != m_itemsCleared)
			{
				m_itemsCleared (this, args);
			}
		}

		#endregion //Events
		#region Methods

		public void Add (TaskItem item)
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs ();
			// A handler that sets Cancel stops the add, and ItemAdded is then not raised either.
			OnItemAdding (cancelEventArgs);
			if (cancelEventArgs.Cancel)
			{
				return;
			}
			m_list.Add (item);
			CollectionChangeEventArgs collectionChangeEventArgs = new CollectionChangeEventArgs (CollectionChangeAction.Add, item);
			OnItemAdded (collectionChangeEventArgs);
		}

		public void Clear ()
		{
			// Clears without disposing items; use the overload with true to dispose them as well.
			Clear (false);
		}

		public void Clear (bool alsoDisposeItems)
		{
			System.ComponentModel.CancelEventArgs canceleventArgs = new CancelEventArgs ();
			OnItemsClearing (canceleventArgs);
			// A veto skips disposal, the clear and ItemsCleared alike.
			if (canceleventArgs.Cancel)
			{
				return;
			}
			if (alsoDisposeItems)
			{
				// Disposes over an array copy so that the list is not being enumerated while the
				// items are disposed.
				foreach (TaskItem taskItem in m_list.ToArray ())
				{
					taskItem.Dispose ();
				}
			}
			m_list.Clear ();
			OnItemsCleared (System.EventArgs.Empty);
		}

		public bool Contains (TaskItem item)
		{
			return m_list.Contains (item);
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public void Remove (TaskItem item)
		{
			System.ComponentModel.CancelEventArgs cancelEventArgs = new CancelEventArgs ();
			// Same veto pattern as Add: a cancelled ItemRemoving leaves the list unchanged and
			// raises no ItemRemoved.
			OnItemRemoving (cancelEventArgs);
			if (cancelEventArgs.Cancel)
			{
				return;
			}
			m_list.Remove (item);
			CollectionChangeEventArgs collectionChangeEventArgs = new CollectionChangeEventArgs (CollectionChangeAction.Remove, item);
			OnItemRemoved (collectionChangeEventArgs);
		}

		public TaskItem[] ToArray ()
		{
			return m_list.ToArray ();
		}

		#endregion //Methods

		#region Indexers

		public TaskItem this [int index]
		{
			get { return m_list[index]; }
		}

		#endregion //Indexers

		#region Properties

		/// <summary>
		/// Direct access to the backing list, for callers that need List members.
		/// </summary>
		public System.Collections.Generic.List<TaskItem> Items
		{
			get { return m_list; }
		}

		#endregion Properties

		#region Constructors

		public TaskItemList ()
		{
		}

		#endregion Constructors

		#region IEnumerable Members

		/// <summary>
		/// Enumeration is non-generic, so foreach over a TaskItemList yields object-typed items
		/// unless the loop variable is typed.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return m_list.GetEnumerator ();
		}

		#endregion //IEnumerable Members
	}
}
