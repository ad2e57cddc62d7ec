/*
 * Holds the ListView's column headers in order and is bound at construction to the ListView that
 * owns them. It offers a read-only indexer and IndexOf for finding a header's position, and
 * declares before and after event pairs for clearing, inserting, removing and setting.
 */
using System;
using System.Collections.Generic;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        public partial class ColumnHeaderCollection : System.Collections.CollectionBase
        {
            internal ListView _owner;

            public ColumnHeaderCollection(ListView owner)
            {
                _owner = owner;
            }

            public event EventHandler<CollectionEventArgs> Clearing;
            public event EventHandler<CollectionEventArgs> AfterClear;
            public event EventHandler<CollectionEventArgs> Inserting;
            public event EventHandler<CollectionEventArgs> AfterInsert;
            public event EventHandler<CollectionEventArgs> Removing;
            public event EventHandler<CollectionEventArgs> AfterRemove;
            public event EventHandler<CollectionEventArgs> Setting;
            public event EventHandler<CollectionEventArgs> AfterSet;

            /// <summary>
            /// The column at an index, or null for an index outside the collection.
            /// </summary>
            public ColumnHeader this[int index]
            {
                get
                {
                    // Out-of-range indexes, negative ones included, give null instead of throwing,
                    // so callers must check the result.
                    if (index < 0 || index >= List.Count) return null;
                    return (ColumnHeader)List[index];
                }
            }

            public int IndexOf(ColumnHeader header)
            {
                return List.IndexOf(header);
            }
        }
    }
}
