/*
 * Models the cells of a tree row. A TreeNodeItem holds one cell's value, colour and tag for a
 * node, and changing its Color or Value calls refreshNode on that node's _owner when one is set.
 * TreeNodeItemCollection keeps a node's extra cells. Position 0 is built on each read from the
 * node's own Text and TextColor, and stored items start at position 1. Add and Insert bind each
 * item to the collection's node. The CollectionBase completion hooks raise AfterInsert,
 * AfterRemove, AfterClear and AfterSet with empty EventArgs after each change.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Collections;

namespace Meldemex.Control
{
	#region Nested Class
	
	public class TreeNodeItem
	{
		private Color _color;
		private object _value;
		private object _tag;
		internal TreeNode Owner;

		#region Constructor

		public TreeNodeItem()
		{
			_color = Color.Black;
			_value = null;
			_tag = null;
			// A cell built without a node gets a new detached node, and changing Color or Value
			// redraws nothing until Owner._owner is set.
			Owner = new TreeNode();
		}

		/// <summary>
		/// Color and Value read owner._owner when they change, so a null owner here makes those
		/// setters fail.
		/// </summary>
		public TreeNodeItem(TreeNode owner)
		{
			_color = Color.Black;
			_value = null;
			_tag = null;
			Owner = owner;
		}

		#endregion

		#region Properties

		public Color Color
		{
			get{return _color;}
			set
			{
				if (_color != value)
				{
					_color = value;
					if (Owner._owner != null)
					{
						Owner._owner.refreshNode(Owner);
					}
				}
			}
		}

		public object Value
		{
			get{return _value;}
			set
			{
				// This is a reference comparison. Assigning 5 twice, each time in a new box,
				// counts as a change and calls refreshNode both times.
				if (_value != value)
				{
					// Boxed value types are copied here, so the cell does not share a box with the
					// caller.
					_value = RuntimeHelpers.GetObjectValue(value);
					if (Owner._owner != null)
					{
						Owner._owner.refreshNode(Owner);
					}
				}
			}
		}

		public object Tag
		{
			get{return _tag;}
			set{_tag = RuntimeHelpers.GetObjectValue(value);}
		}
		#endregion
	}

	public class TreeNodeItemCollection : CollectionBase
	{
		public delegate void AfterClearEventHandler(object sender, EventArgs e);
		public delegate void AfterInsertEventHandler(object sender, EventArgs e);
		public delegate void AfterRemoveEventHandler(object sender, EventArgs e);
		public delegate void AfterSetEventHandler(object sender, EventArgs e);

		private TreeNode _owner;
		
		public event AfterInsertEventHandler AfterInsert;
		public event AfterRemoveEventHandler AfterRemove;
		public event AfterClearEventHandler AfterClear;
		public event AfterSetEventHandler AfterSet;

		/// <summary>
		/// With two stored items, positions 0, 1 and 2 are valid: 0 is the synthesized text cell, 1
		/// is List[0] and 2 is List[1]. Position 3, or any negative position, returns null.
		/// </summary>
		public TreeNodeItem this[int index]
		{
			get
			{
				if (index < 0 || index > (List.Count))
				{
					return null;
				}
				else if (index == 0)
				{
					// A new, unstored cell is built on every read, so changes to it never reach
					// the node.
					TreeNodeItem item = new TreeNodeItem();
					{
						item.Value = _owner.Text;
						item.Color = _owner.TextColor;
					}
					return item;
				}
				else
				{
					return (TreeNodeItem)(List[index-1]);
				}
			}
		}

		/// <summary>
		/// Gives the position in the stored list, which is one less than the indexer position. For
		/// example, the first added item returns 0 here but sits at indexer position 1. An item
		/// that is not stored gives -1.
		/// </summary>
		public int get_IndexOf(TreeNodeItem item)
		{
			return List.IndexOf(item);
		}

		public TreeNodeItemCollection(TreeNode owner)
		{
			_owner = owner;
		}

		public TreeNodeItem Add(TreeNodeItem item)
		{
			// Owner is bound before List.Add, so the item's later Color and Value changes refresh
			// this node. List.Add then runs OnValidate and OnInsertComplete.
			item.Owner = _owner;
			int index = List.Add(item);
			return (TreeNodeItem)List[index];
		}

		public TreeNodeItem Add(object value)
		{
			TreeNodeItem item = new TreeNodeItem();
			{
				// Value is set while the item still has its detached node, before Add binds it
				// here.
				item.Value = RuntimeHelpers.GetObjectValue(value);
			}
			return Add(item);
		}

		/// <summary>
		/// Each item goes through Add, so it is re-bound to this node and AfterInsert fires once
		/// per item. The items stay in the source collection as well.
		/// </summary>
		public void AddRange(TreeNodeItemCollection items)
		{
			IEnumerator enumerator = null;
			try
			{
				enumerator = items.GetEnumerator();
				while (enumerator.MoveNext())
				{
					TreeNodeItem item = (TreeNodeItem)(enumerator.Current);
					Add(item);
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					((IDisposable)(enumerator)).Dispose();
				}
			}
		}

		/// <summary>
		/// The index refers to the stored list, which is offset by one from the indexer positions,
		/// and the item is bound to this node first.
		/// </summary>
		public void Insert(int index, TreeNodeItem item)
		{
			item.Owner = _owner;
			List.Insert(index, item);
		}

		public void Remove(TreeNodeItem item)
		{
			// The item's Owner is left pointing at this node after removal.
			List.Remove(item);
		}

		public bool Contains(TreeNodeItem item)
		{
			return List.Contains(item);
		}

		protected override void OnValidate(object value)
		{
			// Any TreeNodeItem, including a subclass, passes. Any other type is rejected before
			// the list changes.
			if (!typeof(TreeNodeItem).IsAssignableFrom(value.GetType()))
			{
				throw new ArgumentException("Value must TreeNodeItem", "value");
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot null it. Handlers receive neither the index nor the item.
			AfterInsertEventHandler handler = AfterInsert;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			AfterRemoveEventHandler handler = AfterRemove;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		protected override void OnClearComplete()
		{
			AfterClearEventHandler handler = AfterClear;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			AfterSetEventHandler handler = AfterSet;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
	}

	#endregion
}
