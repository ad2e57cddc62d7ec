/*
 * Each test builds a ListView in a shown Form with newList and fills it with add. It then changes
 * columns, groups, filters, selection or labels, and checks row positions from getItemRect and
 * counters that event handlers increment. paint redraws at once so that layout and drawing run
 * before the checks. Input goes through raise, which invokes Control's protected On* methods by
 * reflection, and field reads private fields by name, so some tests depend on private member names
 * of the control. A failed check throws an Exception carrying its description, which ends the test
 * at its first failure.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Meldemex.Control.Tests
{
    /// <summary>
    /// The ListView's jobs, each on a ListView shown in a form, driven through its public members
    /// and the mouse and key events a user sends.
    /// </summary>
    public static class ListViewTests
    {
        /// <summary>
        /// The ItemAdded handler is attached before any item is added, so the counter holds exactly
        /// the adds made by this test.
        /// </summary>
        public static void AddItemsSubItemsAndColumns()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                int added = 0;
                lv.ItemAdded += delegate { added++; };
                ListViewItem b = add(lv, "b", 2d);
                ListViewItem c = add(lv, "c", 3d);
                paint(lv);

                check(added == 2 && lv.Items.Count == 2, "two ItemAdded events, two items");
                check(lv.getItemRect(c).Y > lv.getItemRect(b).Y, "rows stacked in order");
                // b's rectangle ends to the right of column 0's width, so the row's bounds cover
                // the Size column where the sub-item "2" is drawn.
                check(lv.getItemRect(b).Right > lv.Columns[0].Width, "the sub-item lies in the second column");
                // "3" appears only as c's sub-item, so the second argument decides whether
                // sub-item texts are searched: true finds c, false finds nothing.
                check(lv.findItemWithText("3", true) == c, "found by its sub-item text");
                check(lv.findItemWithText("3", false) == null, "sub-item text is not searched when not asked");

                // The format is set before d is added, and d's sub-item is the int 1500 rather
                // than a double, so the check covers an int value rendered as "1,500.00" with a
                // group separator and two decimals.
                lv.Columns[1].Format = ColumnFormat.Number;
                ListViewItem d = new ListViewItem("d");
                d.SubItems.Add(1500);
                lv.Items.Add(d);
                check(lv.findItemWithText("1,500.00", true) == d, "an int in a Number column shows formatted");
            }
        }

        /// <summary>
        /// The items are added as b, c, a, which matches neither the ascending order nor the
        /// descending one, so each order check can only pass through sorting.
        /// </summary>
        public static void SortByColumnBothWays()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                ListViewItem b = add(lv, "b", 2d);
                ListViewItem c = add(lv, "c", 3d);
                ListViewItem a = add(lv, "a", 1d);
                lv.Columns[1].EnableSorting = true;

                lv.Columns[1].SortOrder = SortOrder.Ascending;
                paint(lv);
                check(lv.getItemRect(a).Y < lv.getItemRect(b).Y && lv.getItemRect(b).Y < lv.getItemRect(c).Y, "ascending: a, b, c");

                lv.Columns[1].SortOrder = SortOrder.Descending;
                paint(lv);
                check(lv.getItemRect(c).Y < lv.getItemRect(b).Y && lv.getItemRect(b).Y < lv.getItemRect(a).Y, "descending: c, b, a");
            }
        }

        public static void GroupsLayOutCollapseAndCheck()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                lv.CheckBoxes = true;
                ListViewGroup fruit = lv.Groups.Add("Fruit");
                ListViewItem apple = new ListViewItem("apple");
                apple.Group = fruit;
                lv.Items.Add(apple);
                ListViewItem stone = add(lv, "stone", 1d);
                ListViewItem pear = add(lv, "pear", 2d);
                // pear is added to the default group first and moved into fruit afterwards, so the
                // check also covers a Group change on an item already in the list.
                pear.Group = fruit;
                paint(lv);

                // The expected order is apple, pear, stone: the named group is laid out above the
                // default group that holds stone.
                check(lv.getItemRect(pear).Y > lv.getItemRect(apple).Y && lv.getItemRect(stone).Y > lv.getItemRect(pear).Y, "the group comes before the default group");
                check(lv.DefaultGroupItems.Length == 1 && lv.DefaultGroupItems[0] == stone, "only stone is in the default group");

                int stoneY = lv.getItemRect(stone).Y;
                int collapsed = 0;
                fruit.AfterCollapse += delegate { collapsed++; };
                fruit.collapse();
                paint(lv);
                check(collapsed == 1 && lv.getItemRect(stone).Y < stoneY, "collapsing the group moves the next group up");
                // No paint comes between expand and the check, so stone's rectangle is expected to
                // be back at its old Y without a repaint.
                fruit.expand();
                check(lv.getItemRect(stone).Y == stoneY, "expanding moves it back");

                fruit.Checked = true;
                paint(lv);
                check(apple.Checked && pear.Checked && !stone.Checked, "checking the group checks its items");
                check(fruit.CheckState == CheckState.Checked, "the group shows checked");
                fruit.Checked = false;
                // After the group is unchecked, CheckedItems is expected to be empty, since stone
                // was never checked.
                check(!apple.Checked && lv.CheckedItems.Count == 0, "unchecking the group takes its items out of CheckedItems");

                lv.View = View.Icon;
                // The value list keeps only "stone" in column 0, which filters out every item of
                // fruit. stoneY is read after the first filter, and the second identical call
                // measures again, so the check fails if an empty group gains height on each
                // measure.
                lv.filterItem(0, new object[] { "stone" });
                stoneY = lv.getItemRect(stone).Y;
                lv.filterItem(0, new object[] { "stone" });
                paint(lv);
                check(lv.getItemRect(stone).Y == stoneY, "in Icon view a group whose items are all filtered out does not grow on each measure");
            }
        }

        public static void SelectAndCheckItemsRaiseEvents()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                lv.CheckBoxes = true;
                ListViewItem a = add(lv, "a", 1d);
                ListViewItem b = add(lv, "b", 2d);
                ListViewItem c = add(lv, "c", 3d);
                paint(lv);
                int selected = 0, before = 0, after = 0;
                lv.SelectedIndexChanged += delegate { selected++; };
                // Only c's check is cancelled; every ItemBeforeCheck still increments before,
                // including the cancelled one.
                lv.ItemBeforeCheck += delegate (object sender, ItemEventArgs e) { before++; e.Cancel = e.Item == c; };
                lv.ItemAfterCheck += delegate { after++; };

                Rectangle rect = lv.getItemRect(b);
                // The click lands 5 px into b's row at half its height, so it hits b's text cell.
                click(lv, new Point(rect.X + 5, rect.Y + rect.Height / 2));
                check(lv.SelectedItem == b && lv.SelectedItems.Count == 1 && lv.SelectedItems[0] == b, "a click selects b");
                check(selected == 1, "SelectedIndexChanged once");
                // Down moves the selection from b to c, which makes the second
                // SelectedIndexChanged.
                key(lv, Keys.Down);
                check(lv.SelectedItem == c && selected == 2, "Down selects c");

                // Up moves back to b, and Space then checks b. before and after are both 1, so
                // moving the selection raises neither check event.
                key(lv, Keys.Up);
                key(lv, Keys.Space);
                check(b.Checked && lv.CheckedItems.Contains(b), "Space checks the selected item");
                check(before == 1 && after == 1, "ItemBeforeCheck and ItemAfterCheck once");
                // Setting Checked in code also passes through ItemBeforeCheck. The handler cancels
                // it for c, so before becomes 2 while after stays 1 and c is not added to
                // CheckedItems.
                c.Checked = true;
                check(!c.Checked && !lv.CheckedItems.Contains(c) && before == 2 && after == 1, "a cancelled check leaves c unchecked");
                lv.SelectedIndex = -1;
                check(lv.SelectedItem == null && lv.SelectedIndex == -1, "SelectedIndex -1 clears the selection");
                paint(lv);
            }
        }

        public static void ColumnFilterHidesItems()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                ListViewItem a = add(lv, "a", 1d);
                ListViewItem b = add(lv, "b", 2d);
                ListViewItem c = add(lv, "c", 3d);
                // firstRow is the Y of the first row while nothing is filtered; each later check
                // expects the first shown item to take that Y.
                int firstRow = lv.getItemRect(a).Y;
                int filtered = 0;
                lv.ColumnFilterChanged += delegate { filtered++; };

                // The list holds the doubles 2d and 3d, matching the sub-item values that add
                // stores, so a (1d) is hidden.
                lv.filterItem(1, new object[] { 2d, 3d });
                paint(lv);
                check(filtered == 1, "ColumnFilterChanged raised");
                check(lv.getItemRect(b).Y == firstRow, "b takes the row of the hidden a");
                // Home skips the hidden a and selects b, the first item still shown.
                key(lv, Keys.Home);
                check(lv.SelectedItem == b, "Home selects the first shown item");

                // The checks that follow expect a (1) and b (2) inside this range and c (3)
                // outside it.
                lv.filterItem(1, 2.5f, 0.5f, FilterRangeMode.Inside);
                paint(lv);
                check(lv.getItemRect(a).Y == firstRow, "a is shown again inside the range");
                key(lv, Keys.End);
                check(lv.SelectedItem == b, "End selects b, since c is outside the range");

                // filtered == 3 shows that each of the three filterItem calls raised
                // ColumnFilterChanged once. With the upper-case word "B", the check expects b, and
                // not a, on the first row.
                lv.filterItem(0, "B", FilterRangeMode.ContainsAll);
                paint(lv);
                check(filtered == 3 && lv.getItemRect(b).Y == firstRow, "only b holds the word");
            }
        }

        public static void ColumnOptionRowsHoverAndWheel()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                // Together with Name and Size this makes 12 columns, enough for both lists of the
                // popup to need a scroll bar.
                for (int i = 0; i < 10; i++) lv.Columns.Add("Column " + i);
                // The popup that hides and freezes columns: with 12 columns both its lists scroll.
                Type type = typeof(ListView).Assembly.GetType("Meldemex.Control.ListView+ColumnHeaderControl+OptionControl");
                // The nested type is named with "+" separators for reflection. It is built from
                // the list's private _columnControl and its font.
                System.Windows.Forms.Control options = (System.Windows.Forms.Control)Activator.CreateInstance(type, field(lv, "_columnControl"), lv.Font);
                form.Controls.Add(options);
                System.Collections.IList shown = (System.Collections.IList)field(options, "itemsVisibility");
                System.Collections.IList frozen = (System.Collections.IList)field(options, "itemsFreeze");

                // Visibility rows are 20 px high from y 23, freeze rows from y 247.
                raise(options, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 53, 0));
                // With 20 px rows from y 23, y 53 falls in row 1 ((53-23)/20 = 1.5) and y 33 in
                // row 0 ((33-23)/20 = 0.5). The check expects row 1 to lose its hover when the
                // pointer moves to row 0.
                raise(options, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 33, 0));
                check((bool)field(shown[0], "hover") && !(bool)field(shown[1], "hover"), "moving up a row leaves only that row hovered");
                // y 257 lies in freeze row 0 ((257-247)/20 = 0.5), so the hover leaves the
                // visibility list entirely.
                raise(options, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 257, 0));
                check(!(bool)field(shown[0], "hover") && (bool)field(frozen[0], "hover"), "the freeze list's row takes the hover");

                ScrollBar scroll = (ScrollBar)field(options, "vscFreeze");
                // One notch down is a delta of -120, which is expected to move the bar by one to
                // Value 1; the +120 notch after it returns the bar to 0.
                raise(options, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 257, -120));
                check(scroll.Value == 1, "turning the wheel down scrolls the list down");
                raise(options, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 257, 120));
                check(scroll.Value == 0, "turning it up scrolls back");
                // clicks on the bar below its thumb page down until the last rows show
                for (int i = 0; i < 3; i++)
                {
                    // y = Height - 20 lies below the thumb while Value is 0. Each down and up pair
                    // is one click on the bar, and three of them are expected to reach Maximum.
                    raise(scroll, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, scroll.Height - 20, 0));
                    raise(scroll, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, scroll.Height - 20, 0));
                }
                check(scroll.Value == scroll.Maximum, "the scroll bar reaches the last rows");
            }
        }

        public static void LabelEditCommitAndCancel()
        {
            using (Form form = new Form())
            {
                ListView lv = newList(form);
                lv.LabelEdit = true;
                ListViewItem a = add(lv, "a", 1d);
                ListViewItem b = add(lv, "b", 2d);
                paint(lv);
                int before = 0, after = 0;
                lv.BeforeLabelEdit += delegate (object sender, ItemEventArgs e) { before++; e.Cancel = e.Item.Text == "locked"; };
                lv.AfterLabelEdit += delegate { after++; };
                TextBox editor = null;
                // The editor is found by its TextBoxLabelEditor type among the list's child
                // controls; the checks below assume one is there.
                foreach (System.Windows.Forms.Control control in lv.Controls)
                    if (control is TextBoxLabelEditor) editor = (TextBox)control;

                // invokeLabelEdit raises BeforeLabelEdit before showing the editor, so before is
                // already 1 when the editor's text is checked.
                lv.invokeLabelEdit(a);
                check(before == 1 && editor.Visible && editor.Text == "a", "the editor shows the text");
                editor.Text = "apple";
                key(editor, Keys.Enter);
                // DoEvents runs any messages that the key handling posted, before the text and the
                // counter are checked.
                Application.DoEvents();
                check(a.Text == "apple" && after == 1, "Enter commits the new text");

                lv.invokeLabelEdit(b);
                editor.Text = "zzz";
                key(editor, Keys.Escape);
                Application.DoEvents();
                // Escape leaves b's text unchanged and adds no AfterLabelEdit, so after is still 1
                // from the earlier Enter.
                check(b.Text == "b" && after == 1 && !editor.Visible, "Escape cancels the edit");

                // The handler cancels any edit of an item whose text is "locked", so the editor
                // must stay hidden.
                b.Text = "locked";
                lv.invokeLabelEdit(b);
                check(!editor.Visible, "a cancelled BeforeLabelEdit shows no editor");
            }
        }

        // A ListView filling a shown form, with a text column "Name" and a number column "Size".
        private static ListView newList(Form form)
        {
            form.ClientSize = new Size(400, 300);
            ListView lv = new ListView();
            lv.Dock = DockStyle.Fill;
            form.Controls.Add(lv);
            // The form is shown before the columns are added, so the columns are added to a list
            // that is already on a visible form.
            form.Show();
            lv.Columns.Add("Name");
            lv.Columns.Add("Size");
            return lv;
        }

        private static ListViewItem add(ListView lv, string text, double size)
        {
            ListViewItem item = new ListViewItem(text);
            // Size values are stored as doubles; the filters in ColumnFilterHidesItems are written
            // against these values.
            item.SubItems.Add(size);
            lv.Items.Add(item);
            return item;
        }

        // Paints at once, so a fault in drawing fails the test.
        private static void paint(ListView lv)
        {
            // Refresh invalidates the control and repaints it synchronously, and DoEvents then
            // handles whatever messages remain.
            lv.Refresh();
            Application.DoEvents();
        }

        // The pointer moves onto the point, rests there, then presses and releases the left button.
        private static void click(System.Windows.Forms.Control control, Point p)
        {
            raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X - 1, p.Y, 0));
            raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        private static void key(System.Windows.Forms.Control control, Keys keyData)
        {
            // Only OnKeyDown is raised, with no KeyPress or KeyUp, so every key these tests use
            // must be handled on key down.
            raise(control, "OnKeyDown", new KeyEventArgs(keyData));
        }

        private static void raise(System.Windows.Forms.Control control, string method, EventArgs e)
        {
            // The method is looked up on Control and invoked on the instance. Reflection calls
            // virtual methods through the instance, so the control's own override runs. A misspelt
            // name yields null and fails with a NullReferenceException.
            typeof(System.Windows.Forms.Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static object field(object target, string name)
        {
            // GetField searches the runtime type; private fields declared on a base class are not
            // found, and the null result makes GetValue throw.
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void check(bool condition, string what)
        {
            // The message joins "not as expected: " with the check's description, which names the
            // failing step.
            if (!condition) throw new Exception("not as expected: " + what);
        }
    }
}
