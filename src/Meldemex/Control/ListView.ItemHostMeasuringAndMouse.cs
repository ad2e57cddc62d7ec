using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    partial class ListView
    {
		private partial class ListViewItemHost
		{
			[Description("Class to host a ListViewSubItem, used in Details view.")]
			private partial class ListViewSubItemHost
			{
				private ListViewItem.ListViewSubItem _subItem;	// The ListViewSubItem contained in this host.
				private ListViewItemHost _owner;	// The ListViewItemsHost.
				private Size _displaySize;	// Size of the text that is displayed.
				private Point _location;	// Mouse location.
				private SizeF _originalSize;	// The original rectangle where the text is located.
				private Rectangle _displayedRect = new Rectangle(); // The actually displayed rectangle, might different from originalRect;
				private bool _onHover = false;	// Indicates the host is hover by mouse.
				private bool _isDisplayed = true;	// Indicates the host will be dispalyed.

				/// <summary>
				/// Creates a new instance of ListViewSubItemHost class.
				/// </summary>
				/// <param name="owner">A ListViewItemHost object that owns this instance.</param>
				/// <param name="subitem">A ListViewSubItem object that is to be hold in this host.</param>
				public ListViewSubItemHost(ListViewItemHost owner, ListViewItem.ListViewSubItem subitem)
				{
					_owner = owner;
					_subItem = subitem;
				}

				#region Method
				/// <summary>
				/// Gets the display string of a ListViewSubItem value.
				/// </summary>
				/// <returns>Display string of the ListViewSubItem.</returns>
				[Description("Gets the display string of a ListViewSubItem value.")]
				public string getSubItemString()
				{
					// IndexOf returns -1 when the host wraps no entry of SubItems, so the +1 maps
					// that case to 0, the item's own text; subitems found at positions 0, 1, 2 map
					// to columns 1, 2, 3.
					int subIndex = _owner._item.SubItems.IndexOf(_subItem) + 1;
					if (subIndex == 0)
						return _owner._item.Text;
					else
						return _owner._owner.getValueString(_subItem.Value, subIndex);
				}

				/// <summary>
				/// Measure the original size of the ListViewSubItem value.
				/// </summary>
				[Description("Measure the original size of the ListViewSubItem value.")]
				public void measureOriginal()
				{
					string strDisplay = getSubItemString();
					int subIndex = _owner._item.SubItems.IndexOf(_subItem) + 1;
					// Column index is the subitem position plus one, because column 0 shows the
					// item text; a null header means the column does not exist and the subitem
					// gets a zero size.
					ColumnHeader columnHeader = _owner._owner._columns[subIndex];
					if (columnHeader != null)
					{
						Font font = null;
						if (_owner._item.UseItemStyleForSubItems)
							font = _owner._item.Font;
						else
							font = _subItem.Font;
						// Measured with the shared graphics object of the ListView, so results
						// follow that object's scaling.
						_originalSize = _owner._owner._gObj.MeasureString(strDisplay, font);
						// If the mesured size is zero, we need to ensure using small but not zero size.
						if (_originalSize.Width == 0)
							_originalSize.Width = 5;
						// Zero width and height fall back to a small width and the font height so
						// layout never gets an empty rectangle.
						if (_originalSize.Height == 0)
							_originalSize.Height = font.Height;

						// On XP, 6 pixels are reserved around the text, 1 pixel is reserved for split line..
						_originalSize.Width += 6;
						// Adds 6 pixels of padding and 1 for the split line, so a 40 px text
						// measures 47 px wide and a 13 px font 19 px high.
						_originalSize.Width += 1;
						_originalSize.Height += 6;

						// On XP, 20 more pixels are reserved for the first column to show image.
						if (subIndex == 0 && _owner._item.SmallImage != null)
							_originalSize.Width += 20;
						// Check columns get a fixed height of 20 regardless of the measured text.
						if(columnHeader.Format == ColumnFormat.Check)
							_originalSize.Height = 20;

					}
					else
					{
						_originalSize = new SizeF(0, 0);
					}
				}

				/// <summary>
				/// Measure the displayed size of the ListViewSubItem value.
				/// </summary>
				[Description("Measure the displayed size of the ListViewSubItem value.")]
				public void measureDisplay()
				{
					string strDisplay = getSubItemString();
					int subIndex = _owner._item.SubItems.IndexOf(_subItem)+1;
					ColumnHeader columnHeader = _owner._owner._columns[subIndex];
					if (columnHeader != null)
					{
						Rectangle rectColumn = _owner._owner._columnControl.ColumnRectangle(columnHeader);
						if (subIndex == 0)
						{
							// The first column compares against the rounded-up width, so a 47.3 px
							// text counts as 48 and is clipped only when the column is 48 px or
							// narrower.
							if (rectColumn.Width <= Math.Ceiling(_originalSize.Width))
							{
								// Text wider than the column takes the column width; the
								// difference from the original size is what later decides whether
								// a tooltip is shown.
								_displaySize = new Size(rectColumn.Width, (int)_originalSize.Height);
							}
							else
							{
								// Only left-aligned plain text shrinks to its own width; other
								// alignments, bars and check boxes span the whole column so they
								// can be placed inside it.
								if (columnHeader.ColumnAlign == HorizontalAlignment.Left
									&& columnHeader.Format != ColumnFormat.Bar
									&& columnHeader.Format != ColumnFormat.Check)
									_displaySize = new Size((int)Math.Ceiling(_originalSize.Width)+1, (int)_originalSize.Height);
								else
									_displaySize = new Size(rectColumn.Width, (int)_originalSize.Height);
							}
						}
						else
						{
							if (rectColumn.Width <= _originalSize.Width)
							{
								_displaySize = new Size(rectColumn.Width, (int)_originalSize.Height);
							}
							else
							{
								if (columnHeader.ColumnAlign == HorizontalAlignment.Left
									&& columnHeader.Format != ColumnFormat.Bar)
									_displaySize = new Size((int)_originalSize.Width, (int)_originalSize.Height);
								else
									_displaySize = new Size(rectColumn.Width, (int)_originalSize.Height);
							}
							
						}
						// One extra pixel of height on every subitem; measureSize takes the
						// tallest subitem as the row height, so this adds to every row.
						_displaySize.Height += 1;
						// Without multiline, text holding a line break would measure as several
						// lines; the height is forced back to a single line plus the 6 pixels of
						// padding.
						if (!_owner._owner._allowMultiline)
						{
							if (strDisplay.IndexOf("\n") > -1)
							{
								Font font = _subItem.Font;
								if (_owner._item.UseItemStyleForSubItems)
									font = _owner._item.Font;
								_displaySize.Height = font.Height + 6;
							}
						}
						// Only X, width and height are set here; Y comes from the item host's Y or
						// Location setter, so it must be assigned after measuring.
						_displayedRect.X = rectColumn.X;
						_displayedRect.Width = _displaySize.Width;
						_displayedRect.Height = _displaySize.Height;
						// A hidden column keeps its measured size but the subitem is flagged as
						// not displayed.
						_isDisplayed = columnHeader.Visible;
					}
					else
					{
						_displaySize = new Size(0, 0);
						_isDisplayed = false;
					}
				}

				/// <summary>
				/// Move x location of displayed rectangle based on the related column.
				/// </summary>
				[Description("Move x location of displayed rectangle based on the related column.")]
				public void moveX()
				{
					// Called when columns scroll or resize so only X changes, without measuring
					// the text again.
					int subIndex = _owner._item.SubItems.IndexOf(_subItem) + 1;
					ColumnHeader columnHeader = _owner._owner._columns[subIndex];
					if (columnHeader != null)
					{
						Rectangle rectColumn = _owner._owner._columnControl.ColumnRectangle(columnHeader);
						_displayedRect.X = rectColumn.X;
					}
				}
				#endregion
				#region Property
				/// <summary>
				/// Determine whether mouse pointer is hover on this ListViewSubItem.
				/// </summary>
				[Description("Determine whether mouse pointer is hover on this ListViewSubItem.")]
				public bool OnHover
				{
					get{return _onHover;}
					set{_onHover = value;}
				}

				/// <summary>
				/// Move the y location of displayed rectangle.
				/// </summary>
				public int Y
				{
					get { return _displayedRect.Y; }
					set { _displayedRect.Y = value; }
				}

				/// <summary>
				/// Gets the original size of ListViewSubItem.
				/// </summary>
				[Description("Gets the original size of ListViewSubItem.")]
				public SizeF OriginalSize
				{
					get { return _originalSize; }
				}

				/// <summary>
				/// Gets the displayed size of ListViewSubItem.
				/// </summary>
				[Description("Gets the displayed size of ListViewSubItem.")]
				public Size DisplayedSize
				{
					get { return _displaySize; }
				}

				/// <summary>
				/// Gets the displayed rectangle of ListViewSubItem.
				/// </summary>
				[Description("Gets the displayed rectangle of ListViewSubItem.")]
				public Rectangle Bounds
				{
					get { return _displayedRect; }
				}
				#endregion
				
			}
			#region Method
			
			/// <summary>
			/// Draw the drag item.
			/// </summary>
			/// <param name="g">Graphics object was used for drawing.</param>
			public void drawDrag(Graphics g)
			{
				// Draws the drag picture at the graphics origin: one rounded card for a single
				// selected item, a stack of cards with a count for several.
				Rectangle rect;
				GraphicsPath helpPath;
				GraphicsPath mainPath;
				LinearGradientBrush lb;
					
				// Draw background.
				if (_owner._selectedItems.Count == 1)
				{
					// The GraphicsPath used for showing shadow.
					rect = new Rectangle(0, 0, 75, 75);
					// The shadow is the same card moved by 4 pixels, drawn first so the card
					// covers it.
					rect.X = 4;
					rect.Y = 4;
					helpPath = Drawing.roundedRectangle(rect, 3, 3, 3, 3);
					// The GraphicsPath used for showing arc border.
					rect.X = 0;
					rect.Y = 0;
					mainPath = Drawing.roundedRectangle(rect, 3, 3, 3, 3);
					lb = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
					lb.InterpolationColors = Drawing.dragBackgroundBlend();
					// Fill with alpha 63 gives a translucent black shadow.
					g.FillPath(new SolidBrush(Color.FromArgb(63, 0, 0, 0)), helpPath);
					g.FillPath(lb, mainPath);
					g.DrawPath(Meldemex.Renderer.Button.NormalBorderPen(), mainPath);
					helpPath.Dispose();
					mainPath.Dispose();
					lb.Dispose();
				}
				else
				{
					// The GraphicsPath used for showing shadow.
					rect = new Rectangle(0, 0, 71, 71);
					rect.X = 8;
					rect.Y = 8;
					helpPath = Drawing.roundedRectangle(rect, 3, 3, 3, 3);
					g.FillPath(new SolidBrush(Color.FromArgb(63, 0, 0, 0)), helpPath);
					// Draw multiple arc borders.
					for (int i = 6; i > 0; i -= 2)
					{
						rect.X = i;
						rect.Y = i;
						mainPath = Drawing.roundedRectangle(rect, 3, 3, 3, 3);
						lb = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
						lb.InterpolationColors = Drawing.dragBackgroundBlend();
						g.FillPath(lb, mainPath);
						g.DrawPath(Meldemex.Renderer.Button.NormalBorderPen(), mainPath);
						mainPath.Dispose();
						lb.Dispose();
					}

					helpPath.Dispose();
				}

				// Draw image.
				Image image = null;
				// Image follows the view; any view not listed, Preview included, uses the preview
				// image.
				switch (_owner._view)
				{
					case View.Details:
					case View.List:
						image = _item.SmallImage;
						break;
					case View.Icon:
					case View.Tile:
						image = _item.TileImage;
						break;
					case View.Thumbnail:
						image = _item.ThumbnailImage;
						break;
					default:
						image = _item.PreviewImage;
						break;
				}
				if (image != null)
				{
					// The biggest rectangle that fits inside the background.
					Rectangle colorRectangle = Drawing.getImageRectangle(image, rect, rect.Width - 4);
					g.DrawImage(image, colorRectangle);
				}

				// Draw the numbers of items were dragged.
				if (_owner._selectedItems.Count > 1)
				{
					Font font = new Font("Segoe UI", 15f, FontStyle.Bold);
					StringFormat sf = new StringFormat();
					sf.LineAlignment = StringAlignment.Near;
					sf.Alignment = StringAlignment.Near;
					rect.X += 4;
					rect.Y += 4;
					g.DrawString(_owner._selectedItems.Count.ToString(), font, Brushes.Black, rect, sf);
					sf.Dispose();
					font.Dispose();
				}
				
			}
				
				/// <summary>
				/// Measure the size of the ListViewItemHost in defferent views.
				/// </summary>
			[Description("Measure the size of the ListViewItemHost in defferent views.")]
			public void measureSize()
			{
				// Details measures every subitem; List measures only the item text; the other
				// views use fixed or configured sizes.
				switch (_owner._view)
				{

					case View.Details:
						// The total height is the max height of all subitem.
						// The total width is the sweep rectangle of all subitems' locations.
						int x = 0;
						int right = 0;
						int height = 0;
						bool isFirst = true;
						// The width spans from the leftmost to the rightmost subitem, so reordered
						// columns still give one continuous rectangle; with no subitem hosts, x,
						// width and height stay 0.
						foreach (ListViewSubItemHost subHost in _subItemHosts)
						{
							subHost.measureOriginal();
							subHost.measureDisplay();
							if (isFirst == true)
							{
								x = subHost.Bounds.X;
								right = subHost.Bounds.Right;
								height = subHost.Bounds.Height;
								isFirst = false;
							}
							else
							{
								if (subHost.Bounds.X < x)
									x = subHost.Bounds.X;
								if (subHost.Bounds.Right > right)
									right = subHost.Bounds.Right;
								if (subHost.Bounds.Height > height)
									height = subHost.Bounds.Height;
							}
						}
						_location.X = x;
						_size.Width = right - x;
						_size.Height = height;
						break;
					case View.Icon:
						// Icon and Thumbnail add 20 pixels of width to the image size and the
						// tallest item text to its height.
						_size = new Size(_owner._iconSize + 20, _owner._iconSize + _maxTextHeight);
						break;
					case View.List:
						_subItemHosts[0].measureOriginal();
						_subItemHosts[0].measureDisplay();
						// List uses the original size, not the displayed size, because there are
						// no columns to clip it.
						_size = Size.Truncate(_subItemHosts[0].OriginalSize);
						// 22 pixels for the check box, then the total is capped at 380, so a 450
						// px text shows as 380 px.
						if (_owner._checkBoxes)
							_size.Width += 22;
						// The maximum width of a ListItemHost in List view is 380.
						if (_size.Width > 380)
							_size.Width = 380;
						break;
					case View.Preview:
						_size = new Size(80, 80);
						break;
					case View.Thumbnail:
						_size = new Size(_owner._thumbnailSize + 20, _owner._thumbnailSize + _maxTextHeight);
						break;
					case View.Tile:
						_size = new Size(280, _tileHeight);
						break;
				}
			}

			/// <summary>
			/// Gets the bounding rectangle of a ListViewSubItem host specified by its index.
			/// </summary>
			/// <param name="index">The index of the ListViewSubItem host.</param>
			/// <returns>The bounding rectangle of a ListViewSubItem host.</returns>
			[Description("Gets the bounding rectangle of a ListViewSubItem host specified by its index.")]
			public Rectangle getSubItemRectangle(int index)
			{
				// Out-of-range indexes return an empty rectangle, an empty string or a zero size
				// instead of throwing.
				if (index >= 0 && index < _subItemHosts.Count)
					return _subItemHosts[index].Bounds;
				else
					return new Rectangle(0, 0, 0, 0);
			}
			
			/// <summary>
			/// Gets the display string of a ListViewSubItem object specified by its index.
			/// </summary>
			/// <param name="index">The index of a ListViewSubItem object.</param>
			/// <returns>The display string of a ListViewSubItem.</returns>
			[Description("Gets the display string of a ListViewSubItem object specified by its index.")]
			public string getSubItemString(int index)
			{
				if (index >= 0 && index < _subItemHosts.Count)
					return _subItemHosts[index].getSubItemString();
				else
					return "";
			}

			/// <summary>
			/// Gets the size of displayed string from a ListViewSubItem object specified by its index.
			/// </summary>
			/// <param name="index">The index of a ListViewSubItem host.</param>
			/// <returns>The display string size.</returns>
			[Description("Gets the size of displayed string from a ListViewSubItem object specified by its index.")]
			public SizeF getSubItemSize(int index)
			{
				if (index >= 0 && index < _subItemHosts.Count)
					return _subItemHosts[index].OriginalSize;
				else
					return new SizeF(0, 0);
			}
			
			/// <summary>
			/// Gets the size of the item's text, with maximum width and height allowed.
			/// </summary>
			/// <param name="maxWidth">The maximum width of the text.</param>
			/// <param name="maxHeight">The maximum height of the text.</param>
			/// <returns>Size of the text.</returns>
			[Description("Gets the size of the item's text, with maximum width and height allowed.")]
			public SizeF getTextSize(int maxWidth, int maxHeight)
			{
				SizeF szTextSize = new SizeF();
				StringFormat sf = new StringFormat();

				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				// LineLimit shows only whole lines, so text with one line allowed is not measured
				// as partly cut lines.
				if (!_owner._allowMultiline)
					sf.FormatFlags |= StringFormatFlags.LineLimit;
				szTextSize = _owner._gObj.MeasureString(_item.Text, _item.Font, maxWidth, sf);
				// 20 pixels for the small image; height is capped at maxHeight but the width is
				// not.
				if (_item.SmallImage != null)
					szTextSize.Width += 20;
				if (szTextSize.Height > maxHeight)
					szTextSize.Height = maxHeight;
				return szTextSize;
			}

			/// <summary>
			/// Gets the ListViewItem's text bounding rectangle.  The item does not have to be showing on the ListView.
			/// </summary>
			/// <returns>Text bounding rectangle.</returns>
			public Rectangle getTextRectangle()
			{
				Rectangle rect = new Rectangle(0, 0, 0, 0);
				// Uses the measured size of the first subitem, which must have been measured for
				// the size to be non-zero; otherwise the font height and a width of 10 are used.
				rect.Size = Size.Truncate(_subItemHosts[0].OriginalSize);
				if (rect.Height == 0)
				{
					rect.Height = _item.Font.Height;
					rect.Width = 10;
				}

				switch (_owner._view)
				{
					case View.Details:
					case View.List:
						rect.Y = _location.Y;
						rect.X = _subItemHosts[0].Bounds.X + (_item.SmallImage != null ? 20 : 0);
						break;
					case View.Thumbnail:
					case View.Icon:
					case View.Preview:
						// Image views put the text in the bottom 30 pixels, centred horizontally.
						rect.Y = _location.Y + _size.Height - 30;
						rect.X = _location.X + ((_size.Width - rect.Width) / 2);
						break;
					case View.Tile:
						rect.Y = _location.Y + ((_size.Height - rect.Height) / 2);
						// Tile views put the text after a square image as wide as the tile height.
						rect.X = _location.X + _tileHeight;
						break;
				}
				return rect;
			}

			/// <summary>
			/// Determine if the exist of tooltip is needed.  It is used to determine whether the item displayed text is clipped.
			/// </summary>
			/// <param name="rect">The containing rectangle of the item.</param>
			/// <returns>true if the displayed text is clipped, else false.</returns>
			public bool needToolTip(Rectangle rect)
			{
				StringFormat sf = new StringFormat();
				Rectangle rectString = new Rectangle(0, 0, 0, 0);
				SizeF displaySz = new SizeF(0, 0);

				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				if (!_owner._allowMultiline)
					sf.FormatFlags |= StringFormatFlags.LineLimit;
				switch (_owner._view)
				{
					case View.Thumbnail:
					case View.Icon:
						int imageHeight = (_owner._view == View.Icon ? _owner._iconSize : _owner._thumbnailSize);
						// The text area lies below the image plus 10 pixels, with 3 pixels of
						// margin on each side and at the bottom.
						rectString = new Rectangle(rect.X + 3, _location.Y + imageHeight + 10, rect.Width - 6, rect.Height - (imageHeight + 10 + 3));
						displaySz = _owner._gObj.MeasureString(_item.Text, _item.Font, rectString.Width, sf);
						break;
					case View.Preview:
						// Preview uses a fixed 48 pixel image with a 4 pixel gap.
						imageHeight = 48;
						rectString = new Rectangle(rect.X + 3, _location.Y + imageHeight + 4 + 3, rect.Width - 6, rect.Height - (imageHeight + 4 + 3));
						displaySz = _owner._gObj.MeasureString(_item.Text, _item.Font, rectString.Width, sf);
						break;
					case View.List:
						sf.Alignment = StringAlignment.Near;
						rectString = rect;
						if (_owner._checkBoxes)
						{
							rectString.X += 22;
							rectString.Width -= 22;
						}
						// List always reserves 20 pixels for the small image, whether or not the
						// item has one, plus 22 for a check box.
						rectString.X += 20;
						rectString.Width -= 20;
						displaySz = _owner._gObj.MeasureString(_item.Text, _item.Font, rectString.Width, sf);
						break;
					case View.Tile:
						sf.Alignment = StringAlignment.Near;
						rectString = rect;
						rectString.X += _tileHeight;
						rectString.Width -= _tileHeight;
						// Tile text is limited to two lines.
						rectString.Height = _item.Font.Height * 2;
						displaySz = _owner._gObj.MeasureString(_item.Text, _item.Font, rectString.Width, sf);
						break;
				}
				// Floor removes fractional parts of the measurement so rounding alone does not
				// trigger a tooltip; views not listed compare against an empty rectangle.
				return (Math.Floor(displaySz.Width) > rectString.Width || Math.Floor(displaySz.Height) > rectString.Height);
			}
			#endregion
			#region Properties

			/// <summary>
			/// X location of a ListViewItemHost.
			/// </summary>
			public int X
			{
				get { return _location.X; }
				set { 
					_location.X = value;
					// In Details the check box is fixed at x 4 and centred in the row; in other
					// views it sits 4 pixels inside the item's top-left corner.
					if (_owner._view == View.Details)
						_checkRect = new Rectangle(4, _location.Y + (_size.Height - 14) / 2, 14, 14);
					else
						_checkRect = new Rectangle(_location.X + 4, _location.Y + 4, 14, 14);
					// Only the X setter moves the subitems horizontally; Y and Location do not, so
					// a Location change alone leaves subitem X unchanged.
					relocateSubItems();
				}
			}

			/// <summary>
			/// Y location of a ListViewItemHost.
			/// </summary>
			public int Y
			{
				get { return _location.Y; }
				set { 
					_location.Y = value;
					foreach (ListViewSubItemHost subItemHost in _subItemHosts)
						subItemHost.Y = _location.Y;
					if (_owner._view == View.Details)
						_checkRect = new Rectangle(4, _location.Y + (_size.Height - 14) / 2, 14, 14);
					else
						_checkRect = new Rectangle(_location.X + 4, _location.Y + 4, 14, 14);
				}
			}

			/// <summary>
			/// Determine the locatoin of the host in ListView.This location can be determined by ListView itself, or by the GroupHost where this item is attached.
			/// </summary>
			[Description("Determine the locatoin of the host in ListView.This location can be determined by ListView itself, or by the GroupHost where this item is attached.")]
			public Point Location
			{
				get { return _location; }
				// Updates both coordinates and the subitem Y values, but not subitem X.
				set { 
					_location = value;
					foreach (ListViewSubItemHost subItemHost in _subItemHosts)
						subItemHost.Y = _location.Y;
					if (_owner._view == View.Details)
						_checkRect = new Rectangle(4, _location.Y + (_size.Height - 14) / 2, 14, 14);
					else
						_checkRect = new Rectangle(_location.X + 4, _location.Y + 4, 14, 14);
				}
			}

			/// <summary>
			/// Determine the visibility of the host.
			/// </summary>
			[Description("Determine the visibility of the host.")]
			public bool Visible
			{
				get { return _visible; }
				set { 
					_visible = value;
					// Hiding clears press, hover and selection state, and the ListView's selected
					// host if it was this one, so a hidden item never stays selected or hovered.
					if (_visible == false)
					{
						_onMouseDown = false;
						if (_owner._selectedHost == this)
							_owner._selectedHost = null;
						_selected = false;
						_onHover = false;
						_onHoverCheck = false;
					}
				}
			}

			/// <summary>
			/// Determine the selection of the host.
			/// </summary>
			public bool Selected
			{
				get { return _selected; }
				set { _selected = value; }
			}

			/// <summary>
			/// Determine a LsitViewGroupHost contained this ListViewItemHost.
			/// </summary>
			[Description("Determine a LsitViewGroupHost contained this ListViewItemHost.")]
			public ListViewGroupHost GroupHost
			{
				get { return _groupHost; }
				set { _groupHost = value; }
			}

			/// <summary>
			/// Determine whether the host is in frozen items.
			/// </summary>
			public bool Frozen
			{
				get { return _frozen; }
				set { _frozen = value; }
			}

			/// <summary>
			/// Gets a value indicating whether the ListViewItemHost should be drawn.
			/// </summary>
			public bool IsVisible
			{
				get {
					if (_visible == false) return false;
					// Uses Bounds, so a selected Icon or Thumbnail item whose enlarged area
					// reaches into view still counts as visible.
					if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom) return false;
					Rectangle rect = Bounds;
					if (rect.Right < _owner._clientArea.X || rect.Bottom < _owner._clientArea.Y) return false;
					return true;
				}
			}

			/// <summary>
			/// Right side of the item.  It's faster than Bounds.Right when called.
			/// </summary>
			public int Right
			{
				// Uses the measured size only, without the extra height Bounds adds for selected
				// items.
				get { return _location.X + _size.Width; }
			}

			/// <summary>
			/// Bottom side of the item.  It's faster than Bounds.Bottom when called.
			/// </summary>
			public int Bottom
			{
				get { return _location.Y + _size.Height; }
			}

			/// <summary>
			/// Gets the bounding rectangle of the ListViewItemHost.
			/// </summary>
			[Description("Gets the bounding rectangle of the ListViewItemHost.  It can be different when the item is selected.")]
			public Rectangle Bounds
			{
				get {
					Rectangle rect = new Rectangle();
					rect = new Rectangle(_location, _size);
					// When selected, extra height is needed to enlarge the image.
					if (_selected)
					{
						if (_owner._view == View.Icon || _owner._view == View.Thumbnail)
						{
							int imageHeight = (_owner._view == View.Icon ? _owner._iconSize : _owner._thumbnailSize);
							SizeF textSize = getTextSize(_size.Width - 6, _maxTextHeight);
							if (imageHeight + 10 + 3 + textSize.Height > _size.Height)
								rect.Height = (int)(imageHeight + 10 + 3 + textSize.Height);
						}
					}
					return rect;
				}
			}

			/// <summary>
			/// Gets ListViewItem object contained in the ListViewItemHost.
			/// </summary>
			[Description("Gets ListViewItem object contained in the ListViewItemHost.")]
			public ListViewItem Item
			{
				get { return _item; }
			}

			/// <summary>
			/// Gets a value indicating the host is pressed.
			/// </summary>
			[Description("Gets a value indicating the host is pressed.")]
			public bool OnMouseDown
			{
				get { return _onMouseDown;}
			}

			/// <summary>
			/// Gets a value indicating the mouse pointer is moved over the host.
			/// </summary>
			[Description("Gets a value indicating the mouse pointer is moved over the host.")]
			public bool OnHover
			{
				get { return _onHover; }
			}

			/// <summary>
			/// Gets the index (1-based) of the item in visible and unfrozen state within ListView.
			/// </summary>
			public int RowIndex
			{
				get
				{
					int index = 0;
					// Accumulates all items in groups in order to get global index.
					foreach (ListViewGroupHost groupHost in _owner._groupHosts)
					{
						// Adds up visible item counts of the groups before this one; _groupHost
						// must be set or the second loop throws.
						if (groupHost != _groupHost)
							index += groupHost.VisibleItemsCount;
						else
							break;
					}

					// Accumulates all items in same group in order to get local index.
					foreach (ListViewItemHost itemHost in _groupHost.ItemHosts)
					{
						if (!object.ReferenceEquals(itemHost, this))
						{
							// Hidden and frozen items before this one are not counted, so the
							// first visible unfrozen item of the first group gets 1.
							if (itemHost.Visible && !itemHost.Frozen)
								index++;
						}
						else
						{
							break;
						}
					}
					return index + 1;
				}
			}

			#endregion
			#region Methods
			/// <summary>
			/// Test whether the mouse pointer moves over the host.
			/// </summary>
			/// <param name="e">The mouse event data.</param>
			/// <returns>true if MouseMove is changed the items selection, else false.</returns>
			[Description("Test whether the mouse pointer moves over the host.")]
			public bool mouseMove(MouseEventArgs e)
			{
				if (_visible == false) return false;
				if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom) return false;

				// Returns true when hover state changes and the item must be drawn again; the
				// tooltip fields of the ListView are set only when hover starts.
				if (_owner._view == View.Details)
				{
					bool changed = false;
					if (_owner._fullRowSelect)
					{
						Rectangle rect = Bounds;
						// Points on or outside the client area's top and left edges, such as over
						// the column header, never count as hover.
						if (rect.Contains(e.Location) && e.X > _owner._clientArea.X && e.Y > _owner._clientArea.Y)
						{
							if (!_onHover)
							{
								_owner.invokeItemHover(this);
								_onHover = true;
								if (_owner._itemTooltip)
								{
									if (Meldemex.Renderer.ToolTip.containsToolTip(_item.ToolTipTitle, _item.ToolTip, _item.ToolTipImage))
									{
										_owner._needToolTip = true;
										_owner._currentToolTip = _item.ToolTip;
										_owner._currentToolTipTitle = _item.ToolTipTitle;
										_owner._currentToolTipImage = _item.ToolTipImage;
										_owner._currentToolTipRect = rect;
										_owner._tooltipCaller = this;
									}
								}
								else
								{
									// Without an item tooltip, only the first shown column, frozen
									// columns first, can trigger a clipped-text tooltip, and only
									// when it is column 0.
									List<ColumnHeader> headers = _owner._columnControl.FrozenColumns;
									if (headers.Count == 0)
										headers = _owner._columnControl.UnFrozenColumns;
									if (headers.Count > 0)
									{
										int visibleIndex = _owner._columns.IndexOf(headers[0]);
										if (visibleIndex == 0)
										{
											ListViewSubItemHost subHost = _subItemHosts[visibleIndex];
											if (Math.Floor(subHost.OriginalSize.Width) > subHost.DisplayedSize.Width
												|| Math.Floor(subHost.OriginalSize.Height) > subHost.DisplayedSize.Height)
											{
												_owner._needToolTip = true;
												_owner._currentToolTip = subHost.getSubItemString();
												_owner._currentToolTipRect = subHost.Bounds;
												_owner._tooltipCaller = this;
											}
										}
									}
								}
								changed = true;
							}
						}
						else
						{
							if (_onHover)
							{
								_onHover = false;
								if (_owner._tooltipCaller == this)
									_owner._tooltip.hide();
								changed = true;
							}
						}

						// Second priority to check box.
						if (_owner._checkBoxes && !_onHover)
						{
							if (_checkRect.Contains(e.Location))
							{
								if (!_onHoverCheck)
								{
									_onHoverCheck = true;
									changed = true;
								}
							}
							else
							{
								if (_onHoverCheck)
								{
									_onHoverCheck = false;
									changed = true;
								}
							}
						}
					}
					else
					{
						ListViewSubItemHost shost = null;
						List<ColumnHeader> headers = null;
						int index = 0;
						int visibleIndex = -1;
						// Unfrozen columns are tested first, then frozen ones, since frozen
						// columns are drawn over the scrolled ones.
						headers = _owner._columnControl.UnFrozenColumns;
						foreach(ColumnHeader header in headers)
						{
							ColumnHeader unfrozenheader = header;
							index = _owner._columns.IndexOf(unfrozenheader);
							if (index >= 0 && index < _subItemHosts.Count)
							{
								changed = changed || _subItemHosts[index].mouseMove(e);
								if (_subItemHosts[index].OnHover)
								{
									shost = _subItemHosts[index];
									visibleIndex = index;
								}
							}
						}
						headers = _owner._columnControl.FrozenColumns;
						if (headers.Count > 0)
						{
							Rectangle rect = _owner._columnControl.FrozenRectangle;
							rect.Y = 0;
							rect.Height = _owner.Height;
							// A pointer over the frozen area cancels hover found in an unfrozen
							// column under it.
							if (rect.Contains(e.Location))
							{
								if (shost != null)
									shost.OnHover = false;
								shost = null;
								visibleIndex = -1;
							}
						}
						foreach (ColumnHeader header in headers)
						{
							ColumnHeader frozenheader = header;
							index = _owner._columns.IndexOf(frozenheader);
							if (index >= 0 && index < _subItemHosts.Count)
							{
								changed = changed || _subItemHosts[index].mouseMove(e);
								if (_subItemHosts[index].OnHover)
								{
									if (shost != null)
										shost.OnHover = false;
									shost = _subItemHosts[index];
									visibleIndex = index;
								}
							}
						}
						
						// In non-full-row mode the item is hovered only when the pointer is over
						// the column 0 subitem.
						if (shost != null && visibleIndex == 0)
						{
							if (!_onHover)
							{
								_owner.invokeItemHover(this);
								if (_owner._itemTooltip)
								{
									if (Meldemex.Renderer.ToolTip.containsToolTip(_item.ToolTipTitle, _item.ToolTip, _item.ToolTipImage))
									{
										_owner._needToolTip = true;
										_owner._currentToolTip = _item.ToolTip;
										_owner._currentToolTipTitle = _item.ToolTipTitle;
										_owner._currentToolTipImage = _item.ToolTipImage;
										_owner._currentToolTipRect = shost.Bounds;
										_owner._tooltipCaller = this;
									}
								}
								else
								{
									if (Math.Floor(shost.OriginalSize.Width) > shost.DisplayedSize.Width
										|| Math.Floor(shost.OriginalSize.Height) > shost.DisplayedSize.Height)
									{
										_owner._needToolTip = true;
										_owner._currentToolTip = shost.getSubItemString();
										_owner._currentToolTipRect = shost.Bounds;
										_owner._tooltipCaller = this;
									}
								}
							}
							_onHover = true;
						}
						else
						{
							if (_owner._tooltipCaller == this)
								_owner._tooltip.hide();
							_onHover = false;
						}

						// Second priority to check box.
						if (_owner._checkBoxes && !_onHover)
						{
							if (_checkRect.Contains(e.Location))
							{
								if (!_onHoverCheck)
								{
									_onHoverCheck = true;
									changed = true;
								}
							}
							else
							{
								if (_onHoverCheck)
								{
									_onHoverCheck = false;
									changed = true;
								}
							}
						}
					}
					
					return changed;
				}
				else
				{
					// Other views is similar.
					bool changed = false;
					Rectangle rect = Bounds;
					if (rect.Contains(e.Location) && e.X > _owner._clientArea.X && e.Y > _owner._clientArea.Y)
					{
						bool isHover = true;
						// Check if any item on the higher level contains this point.
						// First, check if the selected item's bigger image is also contains this point.
						if (_owner._selectedHost != this)
						{
							if (_owner._selectedHost != null)
							{
								if (_owner._selectedHost.IsVisible)
								{
									if (_owner._selectedHost.Bounds.Contains(e.Location))
										isHover = false;
								}
							}
						}
						if (isHover)
						{
							if (!_onHover)
							{
								_owner.invokeItemHover(this);
								if (_owner._itemTooltip)
								{
									if (Meldemex.Renderer.ToolTip.containsToolTip(_item.ToolTipTitle, _item.ToolTip, _item.ToolTipImage))
									{
										_owner._needToolTip = true;
										_owner._currentToolTip = _item.ToolTip;
										_owner._currentToolTipTitle = _item.ToolTipTitle;
										_owner._currentToolTipImage = _item.ToolTipImage;
										_owner._currentToolTipRect = rect;
										_owner._tooltipCaller = this;
									}
								}
								else
								{
									if (needToolTip(rect))
									{
										_owner._needToolTip = true;
										_owner._currentToolTip = _item.Text;
										_owner._currentToolTipRect = rect;
										_owner._tooltipCaller = this;
									}
								}
								_onHover = true;
								changed = true;
							}
							if (_owner._checkBoxes)
							{
								if (_checkRect.Contains(e.Location))
								{
									if (!_onHoverCheck)
									{
										_onHoverCheck = true;
										changed = true;
									}
								}
								else
								{
									if (_onHoverCheck)
									{
										_onHoverCheck = false;
										changed = true;
									}
								}
							}
						}
						else
						{
							if (_onHover)
							{
								if (_owner._tooltipCaller == this)
									_owner._tooltip.hide();
								_onHoverCheck = false;
								_onHover = false;
								changed = true;
							}
						}
					}
					else
					{
						if (_onHover)
						{
							if (_owner._tooltipCaller == this)
								_owner._tooltip.hide();
							_onHoverCheck = false;
							_onHover = false;
							changed = true;
						}
					}
					return changed;
				}
			}

			/// <summary>
			/// Test whether the mouse is pressed over the host.
			/// </summary>
			/// <param name="button">The mouse button that is pressed.</param>
			/// <returns>true if mouse pressing is changed the items selection status, else false.</returns>
			[Description("Test whether the mouse is pressed over the host.")]
			public bool mouseDown(MouseButtons button)
			{
				// A press on the row selects it, or, on the already selected host with the left
				// button, starts label editing; a press on the check box toggles Checked instead.
				if (_onHover)
				{
					if (!_onHoverCheck)
					{
						if (_owner._selectedHost != this)
						{
							_owner.setSelectedHost(this);
						}
						else
						{
							if (button == MouseButtons.Left)
							{
								if (_owner._labelEdit)
									_owner.showTextBoxEditor(this);
							}
						}
						if (!_onMouseDown)
						{
							_onMouseDown = true;
							return true;
						}
					}
				}
				else
				{
					// A press outside the item clears a stale pressed state.
					if (_onMouseDown)
					{
						_onMouseDown = false;
						return true;
					}
				}

				if (_onHoverCheck)
				{
					// Toggling clears the pressed state so the check box press does not also
					// select.
					_item.Checked = !_item.Checked;
					_onMouseDown = false;
					return true;
				}

				return false;
			}

			public bool mouseDown()
			{
				return mouseDown(MouseButtons.Left);
			}

			/// <summary>
			/// Test whether the mouse is released over the host.
			/// </summary>
			/// <param name="e">The mouse event data.</param>
			/// <returns>true if mouse relasing is changed the items selection status, else false.</returns>
			[Description("Test whether the mouse is released over the host.")]
			public bool mouseUp(MouseEventArgs e)
			{
				// Returns true only if the host was pressed, so only changed items are drawn
				// again.
				if (_onMouseDown)
				{
					_onMouseDown = false;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Test whether the mouse pointer is leaving the host, used in Details View.
			/// </summary>
			/// <returns>true if the hover status is changed, otherwise false.</returns>
			public bool mouseLeave()
			{
				bool changed = false;
				if (_owner._view == View.Details)
				{
					foreach (ListViewSubItemHost subHost in _subItemHosts)
						changed = (changed || subHost.mouseLeave());
				}
				if (_onHover || _onHoverCheck)
				{
					_onHover = false;
					_onHoverCheck = false;
					changed = true;
				}
				return changed;
			}

			/// <summary>
			/// Set the host selection if it contains the spcific item.
			/// </summary>
			/// <param name="item">The spcific item.</param>
			/// <param name="selected">Indicate the item should be selected or not selected.</param>
			/// <returns>true if the host contains the item, else false.</returns>
			public bool selectHost(ListViewItem item, bool selected)
			{
				// Matches by reference; selecting sets this host as the ListView's selected host,
				// but deselecting leaves that reference as it is.
				if (_item == item)
				{
					_selected = selected;
					if (_selected)
						_owner._selectedHost = this;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Set the host selection.
			/// </summary>
			/// <param name="selected">Indicate the item should be selected or not selected.</param>
			/// <returns>true if selection flag is changed, else false.</returns>
			public bool selectHost(bool selected)
			{
				// Changes only this flag; the ListView's selected host stays as it is.
				if (_selected != selected)
				{
					_selected = selected;
					return true;
				}
				return false;
			}
			#endregion
		}
    }
}
