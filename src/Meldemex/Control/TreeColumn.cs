/*
 * Holds the settings of one column of a MultiColumnTree and tells that tree when they change. The
 * sorting, filtering, sort order, size type, width and text setters call Owner.refreshColumn, but
 * only when the new value differs from the stored one. ColumnAlign and CustomFormat call
 * Owner.Invalidate instead. Format, TextAlign, Name, Tag and the tooltip properties only store
 * their value and notify nothing. The parameterless constructor gives the column a new
 * MultiColumnTree of its own, so its change calls go to that tree until the internal Owner field
 * is reassigned.
 */
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing.Design;

namespace Meldemex.Control
{
	#region Nested Class

	public class TreeColumn
	{
		private SortOrder _sort;
		private ColumnFormat _format;
		private ColumnSizeType _sizeType;
		private int _width;
		private string _text;
		private HorizontalAlignment _textAlign;
		private HorizontalAlignment _columnAlign;
		private string _customFormat;
		private string _name;
		private object _tag;
		private string _tooltip;
		private string _tooltiptitle;
		private Image _tooltipimage;
		private bool _enableSorting;
		private bool _enableFiltering;
		/// <summary>
		/// The tree that the notifying setters call. They use it without a null check, so it must
		/// be set before any of them runs.
		/// </summary>
		internal MultiColumnTree Owner;

		#region Constructor

		/// <summary>
		/// These defaults match the DefaultValue attributes below, such as width 75, "Column" and
		/// "#", so the designer treats an untouched column as unchanged.
		/// </summary>
		public TreeColumn()
		{
			_sort = SortOrder.None;
			_format = ColumnFormat.None;
			_sizeType = ColumnSizeType.Fixed;
			_width = 75;
			_text = "Column";
			_textAlign = HorizontalAlignment.Left;
			_columnAlign = HorizontalAlignment.Left;
			_customFormat = "#";
			_name = "TreeColumn";
			_tag = null;
			_tooltip = "";
			_tooltiptitle = "";
			_tooltipimage = null;

			_enableSorting = false;
			_enableFiltering = false;
			Owner = new MultiColumnTree();
		}

		/// <summary>
		/// Uses the same defaults as the parameterless constructor, but binds the column to the
		/// given tree instead of creating one.
		/// </summary>
		public TreeColumn(MultiColumnTree _owner)
		{
			_sort = SortOrder.None;
			_format = ColumnFormat.None;
			_sizeType = ColumnSizeType.Fixed;
			_width = 75;
			_text = "Column";
			_textAlign = HorizontalAlignment.Left;
			_columnAlign = HorizontalAlignment.Left;
			_customFormat = "#";
			_name = "TreeColumn";
			_tag = null;
			_tooltip = "";
			_tooltiptitle = "";
			_tooltipimage = null;

			_enableSorting = false;
			_enableFiltering = false;
			Owner = _owner;
		}

		#endregion

		#region Column Properties

		[Category("Behavior"), DefaultValue(false)]
		public bool EnableSorting
		{
			get{return _enableSorting;}
			set
			{
				// Assigning the current value again skips refreshColumn, so repeated writes of the
				// same setting cost nothing.
				if (_enableSorting != value)
				{
					_enableSorting = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Behavior"), DefaultValue(false)]
		public bool EnableFiltering
		{
			get{return _enableFiltering;}
			set
			{
				if (_enableFiltering != value)
				{
					_enableFiltering = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Behavior"), DefaultValue(typeof(SortOrder), "None")]
		public SortOrder SortOrder
		{
			get{return _sort;}
			set
			{
				if (_sort != value)
				{
					_sort = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Behavior"), DefaultValue(typeof(ColumnFormat), "None")]
		public ColumnFormat Format
		{
			get{return _format;}
			// Unlike its neighbours, this setter calls neither refreshColumn nor Invalidate.
			set{_format = value;}
		}

		[Category("Appearance"), DefaultValue(typeof(ColumnSizeType), "Fixed")]
		public ColumnSizeType SizeType
		{
			get{return _sizeType;}
			set
			{
				if (_sizeType != value)
				{
					_sizeType = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Appearance"), DefaultValue((int)75)]
		public int Width
		{
			get{return _width;}
			set
			{
				if (_width != value)
				{
					_width = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Appearance"), DefaultValue("Column")]
		public string Text
		{
			get{return _text;}
			set
			{
				// Null and "" compare as equal here. Setting "" while the text is null stores
				// nothing and makes no refresh call, so the field stays null.
				if ((_text ?? "") != (value ?? ""))
				{
					_text = value;
					Owner.refreshColumn();
				}
			}
		}

		[Category("Behavior"), DefaultValue(typeof(HorizontalAlignment), "Left")]
		public HorizontalAlignment TextAlign
		{
			get{return _textAlign;}
			set
			{
				// A changed value is stored, but the owner is not told.
				if (_textAlign != value)
				{
					_textAlign = value;
				}
			}
		}

		[Category("Appearance"), DefaultValue(typeof(HorizontalAlignment), "Left")]
		public HorizontalAlignment ColumnAlign
		{
			get{return _columnAlign;}
			set
			{
				if (_columnAlign != value)
				{
					_columnAlign = value;
					// Asks the tree only for a repaint through Invalidate, not for refreshColumn.
					Owner.Invalidate();
				}
			}
		}

		[Category("Behavior"), DefaultValue("#")]
		public string CustomFormat
		{
			get{return _customFormat;}
			set
			{
				// Treats null and "" as equal in the same way as Text, so switching between them
				// leaves the stored value untouched.
				if ((_customFormat ?? "") != (value ?? ""))
				{
					_customFormat = value;
					Owner.Invalidate();
				}
			}
		}

		[Category("Data"), DefaultValue("TreeColumn")]
		public string Name
		{
			set
			{
				_name = value;
			}

			get
			{
				return _name;
			}
		}

		[Browsable(false)]
		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				// GetObjectValue copies a boxed value type, so the stored Tag does not share a
				// mutable box with the caller. Reference types are stored as the same reference.
				_tag = RuntimeHelpers.GetObjectValue(value);
			}
		}

		/// <summary>
		/// The property grid edits this text with DesignerTextEditor rather than the default string
		/// editor.
		/// </summary>
		[Category("Data"), DefaultValue(""), Editor(typeof(DesignerTextEditor), typeof(UITypeEditor))]
		public string ToolTip
		{
			get
			{
				return _tooltip;
			}
			set
			{
				_tooltip = value;
			}
		}

		[Category("Data"), DefaultValue("")]
		public string ToolTipTitle
		{
			get
			{
				return _tooltiptitle;
			}
			set
			{
				_tooltiptitle = value;
			}
		}

		[Category("Data"), DefaultValue(typeof(Image), "")]
		public Image ToolTipImage
		{
			get
			{
				return _tooltipimage;
			}
			set
			{
				_tooltipimage = value;
			}
		}

		#endregion
	}

	#endregion
}
