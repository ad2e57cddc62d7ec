/*
 * Adds, inserts, removes and clears ColumnHeader objects while keeping two things in step: each
 * header's change-event subscriptions and the header control's host list. `Add`, `Insert`,
 * `Remove` and `OnClear` attach or detach the same set of handlers. `OnInsertComplete` and
 * `OnClearComplete` add or clear hosts, and `Remove` removes the host itself. Each change handler
 * reacts to its kind of change. Layout changes relocate the header and, in Details view,
 * re-measure the list. A sort change keeps one sorted column. Text changes repaint the header, and
 * value or format changes repaint the list in Details or Tile view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        #region Collections
        public partial class ColumnHeaderCollection : System.Collections.CollectionBase
        {
            /// <summary>
            /// A header already in the collection is returned as it is and is not subscribed again.
            /// Otherwise `List.Add` runs `OnValidate`, `OnInsert` and `OnInsertComplete`, and
            /// `OnInsertComplete` creates the host.
            /// </summary>
            [Description("Add a ColumnHeader object to the collection.")]
            public ColumnHeader Add(ColumnHeader header)
            {
                if (!Contains(header))
                {
                    header._owner = _owner;

                    header.EnableFilteringChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableFrozenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableHiddenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableSortingChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.FrozenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.ImageChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.SizeTypeChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    
                    header.SortOrderChanged += new EventHandler<EventArgs>(columnSortOrderChanged);

                    header.TextAlignChanged += new EventHandler<EventArgs>(columnAppearanceChanged);
                    header.TextChanged += new EventHandler<EventArgs>(columnAppearanceChanged);

                    header.VisibleChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.WidthChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                    
                    header.MaximumValueChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.MinimumValueChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.FormatChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.ColumnAlignChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);

                    header.CustomFormatChanged += new EventHandler<EventArgs>(columnCustomFormatChanged);

                    // `List[i]` is the header just added, so the caller gets the same object back.
                    int i = this.List.Add(header);

                    return (ColumnHeader)List[i];
                }
                else return header;
            }

            [Description("Add a ColumnHeader object to the collection by providing its text.")]
            public ColumnHeader Add(string text)
            {
                // The new header gets the owner through its constructor. `Add` then assigns
                // `_owner` again and subscribes to its events.
                ColumnHeader header = new ColumnHeader(_owner);               
                header.Text = text;               
                return Add(header);
            }

            [Description("Add a ColumnHeader collection to the collection.")]
            public void AddRange(ColumnHeaderCollection columns)
            {
                foreach (ColumnHeader c in columns) Add(c);
            }

            /// <summary>
            /// Unlike `Add`, this makes no membership check. The host is created by
            /// `OnInsertComplete` through `addHost`, which appends, so the column is displayed last
            /// whatever `index` is.
            /// </summary>
            [Description("Insert a ColumnHeader object to the collection at specified index.")]
            public void Insert(int index, ColumnHeader header)
            {
                header._owner = _owner;

                header.EnableFilteringChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableFrozenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableHiddenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableSortingChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.FrozenChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.ImageChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.SizeTypeChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                
                header.SortOrderChanged += new EventHandler<EventArgs>(columnSortOrderChanged);

                header.TextAlignChanged += new EventHandler<EventArgs>(columnAppearanceChanged);
                header.TextChanged += new EventHandler<EventArgs>(columnAppearanceChanged);

                header.VisibleChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                header.WidthChanged += new EventHandler<EventArgs>(columnVisibilityChanged);
                
                header.MaximumValueChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.MinimumValueChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.FormatChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.ColumnAlignChanged += new EventHandler<EventArgs>(columnItemsRelatedValueChanged);

                header.CustomFormatChanged += new EventHandler<EventArgs>(columnCustomFormatChanged);

                this.List.Insert(index, header);
            }
            
            [Description("Remove a ColumnHeader object from the collection.")]
            public void Remove(ColumnHeader header)
            {
                // Headers not in the collection are ignored, so nothing is unsubscribed twice.
                if (!List.Contains(header)) return;
                
                // `-=` with a new delegate removes the earlier subscription, because delegates
                // compare equal by target and method.
                header.EnableFilteringChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableFrozenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableHiddenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.EnableSortingChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.FrozenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.ImageChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.SizeTypeChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                
                header.SortOrderChanged -= new EventHandler<EventArgs>(columnSortOrderChanged);

                header.TextAlignChanged -= new EventHandler<EventArgs>(columnAppearanceChanged);
                header.TextChanged -= new EventHandler<EventArgs>(columnAppearanceChanged);

                header.VisibleChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                header.WidthChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                
                header.MaximumValueChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.MinimumValueChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.FormatChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                header.ColumnAlignChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);

                header.CustomFormatChanged -= new EventHandler<EventArgs>(columnCustomFormatChanged);
                
                // The host goes before the list entry, so `Removing` and `AfterRemove` handlers
                // run with the header control already lacking this column.
                _owner._columnControl.removeHost(header);
                _owner._columnControl.Invalidate();

                List.Remove(header);
            }

            [Description("Determine whether a ColumnHeader object exist in the collection.")]
            public bool Contains(ColumnHeader header)
            {
                return List.Contains(header);
            }

            /// <summary>
            /// Compares names ignoring case.
            /// </summary>
            private bool containsName(string name)
            {
                foreach (ColumnHeader h in List)
                {
                    if (string.Compare(h.Name, name, true) == 0) return true;
                }

                return false;
            }

            [Description("Performs additional custom processes when validating a value.")]
            protected override void OnValidate(Object value)
            {
                // Any value that is not a ColumnHeader throws ArgumentException. A null value
                // fails at `value.GetType()` with NullReferenceException instead.
                if (!(typeof(ColumnHeader).IsAssignableFrom(value.GetType()))) throw new ArgumentException("Value must Meldemex.Control.ColumnHeader", "value");
            }

            #region Manage Events

            /// <summary>
            /// Runs before the list is emptied, while the headers can still be enumerated for
            /// unsubscribing. The `Clearing` event is raised afterwards.
            /// </summary>
            protected override void OnClear()
            {         
                foreach (ColumnHeader header in List)
                {
                    header.EnableFilteringChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableFrozenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableHiddenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.EnableSortingChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.FrozenChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.ImageChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.SizeTypeChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    
                    header.SortOrderChanged -= new EventHandler<EventArgs>(columnSortOrderChanged);

                    header.TextAlignChanged -= new EventHandler<EventArgs>(columnAppearanceChanged);
                    header.TextChanged -= new EventHandler<EventArgs>(columnAppearanceChanged);

                    header.VisibleChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    header.WidthChanged -= new EventHandler<EventArgs>(columnVisibilityChanged);
                    
                    header.MaximumValueChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.MinimumValueChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.FormatChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);
                    header.ColumnAlignChanged -= new EventHandler<EventArgs>(columnItemsRelatedValueChanged);

                    header.CustomFormatChanged -= new EventHandler<EventArgs>(columnCustomFormatChanged);
                }

                if (Clearing != null) Clearing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClear));
            }

            protected override void OnClearComplete()
            {
                // Empties the host list but does not relocate; the header control is only
                // repainted.
                _owner._columnControl.clearHosts();
                _owner._columnControl.Invalidate();

                if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
            }

            protected override void OnInsert(int index, Object value)
            {
                if (Inserting != null)
                {
                    Inserting(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsert, index, value));
                }
            }

            protected override void OnInsertComplete(int index, object value)
            {
                // Hosts are created here for both `Add` and `Insert`, after the header is in the
                // list.
                _owner._columnControl.addHost((ColumnHeader)value);
                _owner._columnControl.Invalidate();

                if (AfterInsert != null)
                {
                    AfterInsert(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsertComplete, index, value));
                }
            }

            protected override void OnRemove(int index, Object value)
            {
                if (Removing != null)
                {
                    Removing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemove, index, value));
                }
            }

            /// <summary>
            /// Only raises `AfterRemove`. Host removal and unsubscribing are done in `Remove`, not
            /// in this hook.
            /// </summary>
            protected override void OnRemoveComplete(int index, Object value)
            {
                if (AfterRemove != null)
                {
                    AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
                }       
            }

            protected override void OnSet(int index, Object oldValue, Object newValue)
            {
                if (Setting != null)
                {
                    Setting(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnSet, index, oldValue, newValue));
                }
            }

            protected override void OnSetComplete(int index, Object oldValue, Object newValue)
            {
                if (AfterSet != null)
                {
                    // `AfterSet` carries `EventType.OnSet`, the same type as `Setting`.
                    AfterSet(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnSet, index, oldValue, newValue));
                }
            }
            #endregion

            #region manage update events
            private void columnAppearanceChanged(object sender, EventArgs e)
            {
                _owner._columnControl.Invalidate();
            }

            /// <summary>
            /// Shared by every layout-related header event. The scroll offset is negated, so a
            /// scrollbar value of 40 makes `relocateHosts(-40)` shift the unfrozen columns 40
            /// pixels left. Only in Details view are items re-measured, relocated and repainted.
            /// </summary>
            private void columnVisibilityChanged(object sender, EventArgs e)
            {
                _owner._columnControl.relocateHosts(_owner._hScroll.Visible?-_owner._hScroll.Value:0);
                _owner._columnControl.Invalidate();

                if (_owner._view == View.Details)
                {
                    _owner.measureAll();
                    _owner.relocateAll();
                    _owner.Invalidate();
                }
            }

            private void columnSortOrderChanged(object sender, EventArgs e)
            {
                ColumnHeader header = (ColumnHeader)sender;
                // Headers with sorting disabled are ignored, and so is a change to None, which
                // leaves the current item order as it is.
                if (header.EnableSorting)
                {
                    #region code to make sure only one column will have sorting action
                    if (header.SortOrder != SortOrder.None)
                    {
                        foreach (ColumnHeader h in List)
                        {
                            // Setting another header to None may raise its `SortOrderChanged`.
                            // That nested call stops at the None check, so only `header` keeps a
                            // sort order.
                            if (h != header) h.SortOrder = SortOrder.None;
                        }

                        // `_columnRef` is the header's index in the owner's `_columns`, which is
                        // not its display index.
                        _owner._columnRef = _owner._columns.IndexOf(header);

                        _owner.sortAll();
                        _owner.relocateAll();
                        
                        // Preview view also redraws its preview hosts before repainting.
                        if (_owner._view == View.Preview) _owner.drawPreviewHosts();
                        _owner.Invalidate();
                    }
                    #endregion
                }
            }
           
            /// <summary>
            /// Min, max, format and alignment affect how items are drawn, so the list is repainted,
            /// but only in Details or Tile view.
            /// </summary>
            private void columnItemsRelatedValueChanged(object sender, EventArgs e)
            {
                if (_owner._view == View.Details || _owner._view == View.Tile) _owner.Invalidate();
            }
            
            private void columnCustomFormatChanged(object sender, EventArgs e)
            {
                ColumnHeader header = (ColumnHeader)sender;
                // A custom format change only matters when the format is Custom or CustomDateTime;
                // otherwise nothing is repainted.
                if (header.Format == ColumnFormat.Custom || header.Format == ColumnFormat.CustomDateTime)
                {
                    if (_owner._view == View.Details || _owner._view == View.Tile) _owner.Invalidate();
                }
            }
            #endregion
        }
        #endregion
    }
}
