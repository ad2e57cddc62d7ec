/*
 * Holds a group's header state and raises Before events, which handlers can cancel, and After
 * events around checking, collapsing and expanding. Each change follows the same order: skip it
 * when nothing changes, ask the Before handlers, store the new state, tell the owning ListView,
 * then raise the After event. The Items list is filled and emptied by the items' own Group setter,
 * not by this class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// A group of items in a ListView: a header with a text, a check box for all its items and a
    /// button that collapses or expands it. Changes are passed to the ListView that holds it.
    /// </summary>
    public class ListViewGroup
    {
        private string _text = "Group";
        private HorizontalAlignment _textAlign = HorizontalAlignment.Left;
        private object _tag;
        private bool _collapsed = false;
        private List<ListViewItem> _items = new List<ListViewItem>();
        /// <summary>
        /// Every constructor builds this with no ListView, even the one that is given an owner.
        /// </summary>
        internal CheckedListViewItemCollection _checkedItems;
        internal CheckState _checkState = CheckState.Unchecked;
        /// <summary>
        /// Set when the group is added to a ListViewGroupCollection, or by the owner constructor,
        /// which does not add the group to any collection.
        /// </summary>
        internal ListView _owner;

        public event EventHandler<GroupEventArgs> BeforeCheck;
        public event EventHandler<GroupEventArgs> AfterCheck;
        public event EventHandler<GroupEventArgs> BeforeCollapse;
        public event EventHandler<GroupEventArgs> AfterCollapse;
        public event EventHandler<GroupEventArgs> BeforeExpand;
        public event EventHandler<GroupEventArgs> AfterExpand;

        public ListViewGroup()
        {
            _checkedItems = new CheckedListViewItemCollection(null);
        }

        public ListViewGroup(string text)
            : this()
        {
            _text = text;
        }

        public ListViewGroup(ListView owner)
            : this()
        {
            _owner = owner;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Equal text raises nothing, so the owner is told only of real changes.
                if (_text != value)
                {
                    _text = value;
                    if (_owner != null) _owner._groupTextChanged(this);
                }
            }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                if (_textAlign != value)
                {
                    _textAlign = value;
                    if (_owner != null) _owner._groupTextAlignChanged(this);
                }
            }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>The items whose Group is this group.</summary>
        public List<ListViewItem> Items
        {
            get { return _items; }
        }

        public CheckedListViewItemCollection CheckedItems
        {
            get { return _checkedItems; }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
        }

        /// <summary>
        /// Checking the group checks or unchecks all its items; BeforeCheck handlers may cancel.
        /// </summary>
        public bool Checked
        {
            // Indeterminate counts as unchecked. From Indeterminate, setting true goes ahead,
            // while setting false returns at once and leaves the state Indeterminate.
            get { return _checkState == CheckState.Checked; }
            set
            {
                if (Checked == value) return;
                GroupEventArgs e = new GroupEventArgs(this);
                if (BeforeCheck != null) BeforeCheck(this, e);
                if (e.Cancel) return;
                // The new state is stored before the owner is told, so the owner reads it when it
                // reacts.
                _checkState = value ? CheckState.Checked : CheckState.Unchecked;
                if (_owner != null) _owner._groupCheckedChanged(this);
                // The After event gets fresh args, so a Cancel set during the Before event does
                // not show there.
                if (AfterCheck != null) AfterCheck(this, new GroupEventArgs(this));
            }
        }

        public bool IsCollapsed
        {
            get { return _collapsed; }
        }

        public void collapse()
        {
            setCollapsed(true, BeforeCollapse, AfterCollapse);
        }

        public void expand()
        {
            setCollapsed(false, BeforeExpand, AfterExpand);
        }

        /// <summary>
        /// Shared by collapse and expand, which differ only in the target state and the event pair.
        /// A cancel from the Before handler leaves both the group and the owner untouched.
        /// </summary>
        private void setCollapsed(bool collapsed, EventHandler<GroupEventArgs> before, EventHandler<GroupEventArgs> after)
        {
            if (_collapsed == collapsed) return;
            GroupEventArgs e = new GroupEventArgs(this);
            if (before != null) before(this, e);
            if (e.Cancel) return;
            _collapsed = collapsed;
            if (_owner != null) _owner._groupCollapseChanged(this);
            if (after != null) after(this, new GroupEventArgs(this));
        }
    }
}
