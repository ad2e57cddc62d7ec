using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Meldemex.Control {
    /// <summary>
    /// ListView classini kullanir.
    /// </summary>
    public partial class ListView : System.Windows.Forms.Control {

        #region ListView Events

        void ListView_KeyDown(object sender, KeyEventArgs e) {
            #region Controls
            switch (e.KeyCode) {
                case Keys.Up:       // Yukari ok tusuna bastiginda
                    if (_itemHosts.Count == 0) return;
                    // In Preview view with the slide strip at the top or bottom, the items run
                    // horizontally, so Up and Down do nothing. Left and Right are handled below
                    // instead.
                    if (_view == View.Preview && (_slideLocation == SlideLocation.Top || _slideLocation == SlideLocation.Bottom)) return;
                    // With nothing selected, the first arrow press only selects the first visible
                    // item. It searches the named groups in order, then the default group,
                    // skipping hidden or collapsed groups, and does not move further.
                    if (_selectedHost == null) {
                        //Secilme sonrasi ListView icindeki kapatildiyor'a alinmamis ise bu duruma gore bulunanlari arar ve secer
                        if (_showGroups) {
                            foreach (ListViewGroupHost g in _groupHosts) {
                                if (g.IsVisible && !g.Group.IsCollapsed) {
                                    foreach (ListViewItemHost m in g.ItemHosts) {
                                        if (m.Visible) {
                                            setSelectedHost(m);
                                            break;
                                        }
                                    }
                                }
                                // The inner break only leaves the item loop; this check stops the
                                // group loop once an item is chosen.
                                if (_selectedHost != null) break;
                            }
                            if (_selectedHost == null) {
                                // If no named group gave an item and the default group is hidden
                                // or collapsed, the key is ignored.
                                if (!_defaultGroupHost.IsVisible) return;
                                if (_defaultGroup.IsCollapsed) return;
                                foreach (ListViewItemHost m in _defaultGroupHost.ItemHosts) {
                                    if (m.Visible) {
                                        setSelectedHost(m);
                                        break;
                                    }
                                }
                            }

                        } else {
                            foreach (ListViewItemHost m in _itemHosts) {
                                if (m.Visible) {
                                    setSelectedHost(m);
                                    break;
                                }
                            }
                        }
                        if (_selectedHost == null) return;
                    } else {
                        ListViewItemHost upperHost = null;
                        if (_showGroups) {
                            int hostIndex = _groupHosts.Count - 1;
                            // The default group is laid out after the named groups. So from the
                            // default group, Up first looks inside it and then continues with the
                            // last named group.
                            if (object.ReferenceEquals(_selectedHost.GroupHost, _defaultGroupHost)) {
                                if (!_defaultGroup.IsCollapsed && _defaultGroupHost.IsVisible) upperHost = getUpperHost(_selectedHost, _defaultGroupHost.ItemHosts);
                            }
                            if (upperHost == null) {
                                hostIndex = _groupHosts.IndexOf(_selectedHost.GroupHost);
                                if (hostIndex == -1) {
                                    // A host whose group is not in _groupHosts belongs to the
                                    // default group, so the search starts from the last named
                                    // group.
                                    hostIndex = _groupHosts.Count - 1;
                                } else {
                                    // Secilen host ile ayni gruptakilerden secilecek olana bakilir
                                    if (!_groupHosts[hostIndex].Group.IsCollapsed) upperHost = getUpperHost(_selectedHost, _groupHosts[hostIndex].ItemHosts);
                                    hostIndex--;
                                }
                                while (upperHost == null && hostIndex >= 0) {
                                    if (_groupHosts[hostIndex].IsVisible) {
                                        // The true argument is passed only when searching an
                                        // earlier group, not the selected host's own group.
                                        if (!_groupHosts[hostIndex].Group.IsCollapsed) upperHost = getUpperHost(_selectedHost, _groupHosts[hostIndex].ItemHosts, true);
                                    }
                                    hostIndex--;
                                }
                            }

                        } else {
                            upperHost = getUpperHost(_selectedHost, _itemHosts);
                        }
                        if (upperHost == null) return;
                        setSelectedHost(upperHost);
                    }
                    // Scroll by the exact overflow so the selected item becomes just visible. For
                    // example, with a host at Y=10 and the client area at Y=30, the scroll value
                    // drops by 20. If no scrolling happens, the control still repaints to show the
                    // new selection.
                    if (_selectedHost.Y < _clientArea.Y || _selectedHost.Bounds.Bottom > _clientArea.Bottom) {
                        int cy = 0;
                        if (_selectedHost.Y < _clientArea.Y) cy = _selectedHost.Y - _clientArea.Y;
                        else cy = _selectedHost.Bounds.Bottom - _clientArea.Bottom;
                        // The scroll value is changed directly without clamping, so the host
                        // bounds and the scrollbar range must agree.
                        _vScroll.Value += cy;
                    } else Invalidate();
                    break;
                case Keys.Down:    // Asagi ok tusuna bastiginda
                    if (_itemHosts.Count == 0) return;
                    if (_view == View.Preview && (_slideLocation == SlideLocation.Top || _slideLocation == SlideLocation.Bottom)) return;
                    if (_selectedHost == null) {
                        if (_showGroups) {
                            foreach (ListViewGroupHost g in _groupHosts) {
                                if (g.IsVisible) {
                                    if (!g.Group.IsCollapsed) {
                                        foreach (ListViewItemHost m in g.ItemHosts) {
                                            if (m.Visible) {
                                                setSelectedHost(m);
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (_selectedHost != null) break;
                            }
                            if (_selectedHost == null) {
                                if (!_defaultGroupHost.IsVisible) return;
                                if (_defaultGroup.IsCollapsed) return;
                                foreach (ListViewItemHost m in _defaultGroupHost.ItemHosts) {
                                    if (m.Visible) {
                                        setSelectedHost(m);
                                        break;
                                    }
                                }
                            }
                        } else {
                            foreach (ListViewItemHost m in _itemHosts) {
                                if (m.Visible) {
                                    setSelectedHost(m);
                                    break;
                                }
                            }
                        }
                        if (_selectedHost == null) return;
                    } else {
                        ListViewItemHost lowerHost = null;
                        if (_showGroups) {
                            // From the default group, Down only searches inside it, because no
                            // group follows it.
                            if (_selectedHost.GroupHost == _defaultGroupHost) {
                                if (!_defaultGroup.IsCollapsed && _defaultGroupHost.IsVisible) lowerHost = getLowerHost(_selectedHost, _defaultGroupHost.ItemHosts);
                            } else {
                                // Searching moves forward through the named groups after the
                                // selected host's group and ends in the default group.
                                int hostIndex = _groupHosts.IndexOf(_selectedHost.GroupHost);
                                if (!_groupHosts[hostIndex].Group.IsCollapsed) lowerHost = getLowerHost(_selectedHost, _groupHosts[hostIndex].ItemHosts);
                                hostIndex++;
                                while (lowerHost == null && hostIndex < _groupHosts.Count) {
                                    if (_groupHosts[hostIndex].IsVisible) {
                                        if (!_groupHosts[hostIndex].Group.IsCollapsed) lowerHost = getLowerHost(_selectedHost, _groupHosts[hostIndex].ItemHosts, true);
                                    }
                                    hostIndex++;
                                }
                                if (lowerHost == null) {
                                    // The default group is the last place a lower item can come
                                    // from.
                                    if (!_defaultGroup.IsCollapsed && _defaultGroupHost.IsVisible) lowerHost = getLowerHost(_selectedHost, _defaultGroupHost.ItemHosts, true);
                                }
                            }
                        } else {
                            lowerHost = getLowerHost(_selectedHost, _itemHosts);
                        }
                        if (lowerHost == null) return;
                        setSelectedHost(lowerHost);
                    }
                    if (_selectedHost.Y < _clientArea.Y || _selectedHost.Bounds.Bottom > _clientArea.Bottom) {
                        int cy = 0;
                        if (_selectedHost.Y < _clientArea.Y) cy = _selectedHost.Y - _clientArea.Y;
                        else cy = _selectedHost.Bounds.Bottom - _clientArea.Bottom;
                        _vScroll.Value += cy;
                    } else Invalidate();
                    break;
                case Keys.Left:     // Sol ok tusuna basilirsa
                    if (_view == View.Preview && (_slideLocation == SlideLocation.Left || _slideLocation == SlideLocation.Right)) return;
                    // In Details view, Left and Right scroll horizontally by one unit and never
                    // change the selection.
                    if (_view == View.Details) {
                        if (!_hScroll.Visible) return;
                        // The value is kept at zero or above.
                        if (_hScroll.Value > 0) _hScroll.Value -= 1;
                    } else {
                        if (_selectedHost == null) {
                            if (_showGroups) {
                                foreach (ListViewGroupHost g in _groupHosts) {
                                    if (g.IsVisible) {
                                        if (!g.Group.IsCollapsed) {
                                            foreach (ListViewItemHost m in g.ItemHosts) {
                                                if (m.Visible) {
                                                    setSelectedHost(m);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (_selectedHost != null) break;
                                }
                                if (_selectedHost == null) {
                                    if (!_defaultGroupHost.IsVisible) return;
                                    if (_defaultGroup.IsCollapsed) return;
                                    foreach (ListViewItemHost m in _defaultGroupHost.ItemHosts) {
                                        if (m.Visible) {
                                            setSelectedHost(m);
                                            break;
                                        }
                                    }
                                }

                            } else {
                                foreach (ListViewItemHost m in _itemHosts) {
                                    if (m.Visible) {
                                        setSelectedHost(m);
                                        break;
                                    }
                                }
                            }
                            if (_selectedHost == null) return;
                        } else {
                            ListViewItemHost leftSideHost = null;
                            // With the slide strip at the top or bottom, items form one horizontal
                            // row, so Left crosses into earlier groups. In other layouts it stays
                            // inside the selected host's own group.
                            if (_view == View.Preview && (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top)) {
                                if (_showGroups) {
                                    if (_selectedHost.GroupHost == _defaultGroupHost) {
                                        if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed) leftSideHost = getLeftSideHost(_selectedHost, _defaultGroupHost.ItemHosts);
                                    } else {
                                        int hostIndex = _groupHosts.IndexOf(_selectedHost.GroupHost);
                                        // The search includes the selected host's own group first,
                                        // then earlier groups.
                                        while (leftSideHost == null && hostIndex >= 0) {
                                            if (_groupHosts[hostIndex].IsVisible && !_groupHosts[hostIndex].Group.IsCollapsed) leftSideHost = getLeftSideHost(_selectedHost, _groupHosts[hostIndex].ItemHosts);
                                            hostIndex--;
                                        }
                                    }
                                } else {
                                    leftSideHost = getLeftSideHost(_selectedHost, _itemHosts);
                                }

                            } else {
                                if (_showGroups) {
                                    if (_selectedHost.GroupHost.IsVisible && !_selectedHost.GroupHost.Group.IsCollapsed) leftSideHost = getLeftSideHost(_selectedHost, _selectedHost.GroupHost.ItemHosts);
                                } else {
                                    leftSideHost = getLeftSideHost(_selectedHost, _itemHosts);
                                }
                            }
                            if (leftSideHost == null) return;
                            setSelectedHost(leftSideHost);
                        }
                        if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right) {
                            int cx = 0;
                            if (_selectedHost.X < _clientArea.X) cx = _selectedHost.X - _clientArea.X;
                            else cx = _selectedHost.Bounds.Right - _clientArea.Right;
                            // In Preview view the slider scrolls the strip; in other views the
                            // horizontal scrollbar does.
                            if (_view == View.Preview) _slider.Value += cx;
                            else _hScroll.Value += cx;
                        } else Invalidate();
                    }
                    break;
                case Keys.Right:    // Sag ok tusuna basilirsa
                    if (_view == View.Preview && (_slideLocation == SlideLocation.Left || _slideLocation == SlideLocation.Right)) return;
                    if (_view == View.Details) {
                        if (!_hScroll.Visible) return;
                        // The value is kept at Maximum or below.
                        if (_hScroll.Value < _hScroll.Maximum) _hScroll.Value += 1;
                    } else {
                        if (_selectedHost == null) {
                            if (_showGroups) {
                                foreach (ListViewGroupHost g in _groupHosts) {
                                    if (g.IsVisible) {
                                        if (!g.Group.IsCollapsed) {
                                            foreach (ListViewItemHost m in g.ItemHosts) {
                                                if (m.Visible) {
                                                    setSelectedHost(m);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (_selectedHost != null) break;
                                }
                                if (_selectedHost == null) {
                                    if (!_defaultGroupHost.IsVisible) return;
                                    if (_defaultGroup.IsCollapsed) return;
                                    foreach (ListViewItemHost m in _defaultGroupHost.ItemHosts) {
                                        if (m.Visible) {
                                            setSelectedHost(m);
                                            break;
                                        }
                                    }
                                }
                            } else {
                                foreach (ListViewItemHost m in _itemHosts) {
                                    if (m.Visible) {
                                        setSelectedHost(m);
                                        break;
                                    }
                                }
                            }
                            if (_selectedHost == null) return;
                        } else {
                            ListViewItemHost rightSide = null;
                            if (_view == View.Preview && (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top)) {
                                if (_showGroups) {
                                    if (_selectedHost.GroupHost == _defaultGroupHost) {
                                        if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed) rightSide = getRightSideHost(_selectedHost, _defaultGroupHost.ItemHosts);
                                    } else {
                                        int hostIndex = _groupHosts.IndexOf(_selectedHost.GroupHost);
                                        // The search starts at the selected host's own group and
                                        // moves to later ones, then the default group.
                                        while (rightSide == null && hostIndex < _groupHosts.Count) {
                                            if (_groupHosts[hostIndex].IsVisible && !_groupHosts[hostIndex].Group.IsCollapsed) rightSide = getRightSideHost(_selectedHost, _groupHosts[hostIndex].ItemHosts);
                                            hostIndex++;
                                        }
                                        if (rightSide == null) {
                                            if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed) rightSide = getRightSideHost(_selectedHost, _defaultGroupHost.ItemHosts);
                                        }
                                    }
                                } else {
                                    rightSide = getRightSideHost(_selectedHost, _itemHosts);
                                }
                            } else {
                                if (_showGroups) {
                                    if (_selectedHost.GroupHost.IsVisible && !_selectedHost.GroupHost.Group.IsCollapsed) rightSide = getRightSideHost(_selectedHost, _selectedHost.GroupHost.ItemHosts);
                                } else {
                                    rightSide = getRightSideHost(_selectedHost, _itemHosts);
                                }
                            }
                            if (rightSide == null) return;
                            setSelectedHost(rightSide);
                        }
                        if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right) {
                            int cx = 0;
                            if (_selectedHost.X < _clientArea.X) cx = _selectedHost.X - _clientArea.X;
                            else cx = _selectedHost.Bounds.Right - _clientArea.Right;
                            if (_view == View.Preview) _slider.Value += cx;
                            else _hScroll.Value += cx;
                        } else Invalidate();
                    }
                    break;
                // PageUp and PageDown are handled but do nothing.
                case Keys.PageUp:
                    break;
                case Keys.PageDown:
                    break;
                case Keys.Home: // Home tusuna basiliyorsa
                    if (_itemHosts.Count == 0) return;
                    ListViewItemHost firstHost = null;
                    if (_showGroups) {
                        // Home takes the first open, visible named group only. If it has no
                        // visible item, the search does not look at later named groups and falls
                        // back to the default group.
                        foreach (ListViewGroupHost g in _groupHosts) {
                            if (g.IsVisible && !g.Group.IsCollapsed) {
                                firstHost = getFirstVisibleHost(g.ItemHosts);
                                break;
                            }
                        }
                        if (firstHost == null) {
                            if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed) firstHost = getFirstVisibleHost(_defaultGroupHost.ItemHosts);
                        }
                    } else {
                        firstHost = getFirstVisibleHost(_itemHosts);
                    }
                    if (firstHost == null) return;
                    setSelectedHost(firstHost);
                    // After Home or End, only horizontal overflow is corrected; the vertical
                    // scroll position is left unchanged.
                    if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right) {
                        int cx = 0;
                        if (_selectedHost.X < _clientArea.X) cx = _selectedHost.X - _clientArea.X;
                        else cx = _selectedHost.Bounds.Right - _clientArea.Right;
                        if (_view == View.Preview) _slider.Value += cx;
                        else _hScroll.Value += cx;
                    } else Invalidate();
                    break;
                case Keys.End:  // End tusuna basiliyorsa
                    if (_itemHosts.Count == 0) return;
                    ListViewItemHost lastHost = null;
                    if (_showGroups) {
                        // End searches the default group first, because it comes last in the
                        // layout, then the named groups from the last one backward.
                        if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed) lastHost = getLastVisibleHost(_defaultGroupHost.ItemHosts);
                        if (lastHost == null) {
                            for (int hostIndex = _groupHosts.Count - 1; hostIndex >= 0 && lastHost == null; hostIndex-- ) {
                                if (_groupHosts[hostIndex].IsVisible && !_groupHosts[hostIndex].Group.IsCollapsed) lastHost = getLastVisibleHost(_groupHosts[hostIndex].ItemHosts);
                            }
                        }                        
                    } else {
                        lastHost = getLastVisibleHost(_itemHosts);
                    }
                    if (lastHost == null) return;
                    setSelectedHost(lastHost);
                    if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right) {
                        int cx = 0;
                        if (_selectedHost.X < _clientArea.X) cx = _selectedHost.X - _clientArea.X;
                        else cx = _selectedHost.Bounds.Right - _clientArea.Right;
                        if (_view == View.Preview) _slider.Value += cx;
                        else _hScroll.Value += cx;
                    } else Invalidate();
                    break;
                case Keys.Space:    // Space tusuna basiliyorsa
                    // Space toggles the check of the selected item only when checkboxes are
                    // enabled.
                    if (!_checkBoxes) return;
                    if (_selectedHost == null) return;
                    _selectedHost.Item.Checked = !_selectedHost.Item.Checked;
                    break;
                case Keys.F2:   // F2 tusuna basilirsa
                    // F2 opens the editor only when label editing is on and an item is selected.
                    if (!_labelEdit) return;
                    if (_selectedHost == null) return;
                    showTextBoxEditor(_selectedHost);                    
                    break;
            }
            #endregion
        }
        void ListView_KeyPress(object sender, KeyPressEventArgs e) {
            // Ne tussa basilinca ListView icindeki o ismi arayip secer
            string searchKey = e.KeyChar.ToString();
            // Typed-letter search starts after the current selection, so pressing the same letter
            // again moves on to the next match. The found item is then scrolled into view.
            ListViewItemHost host = getNextVisibleHost(_selectedHost, searchKey);
            if (host != null) {
                setSelectedHost(host);
                ensureVisible(host.Item);
            }
        }
        void ListView_LostFocus(object sender, EventArgs e) {
            Invalidate();
        }
        void ListView_MouseDown(object sender, MouseEventArgs e) {
            _tooltip.hide();
            Focus();
            bool needToRefresh = false;
            if (_slider.Visible) {                // Slider gorunur ise
                _slider.mouseDown();         // Slider icindeki mouseDown methodu cagilir
                // The short-circuit || means that once a reaction is found, the remaining
                // mouseDown calls in this method are skipped. Only the first group or item that
                // reports a change receives the press.
                needToRefresh = needToRefresh || _slider.Changed;
            }
            // Slider'in mouseInterceptDown ozelligi true olmadigi Slider uzerindeki tiklamalardan etkilenmez
            if (!_slider.InterceptMouseDown) {    
                if (_showGroups) {                // ListView altinda _showGroups aktif ise
                    foreach (ListViewGroupHost g in _groupHosts)        // Gruplar uzerinden
                        needToRefresh = needToRefresh || g.mouseDown(); // Gruplarin mouseDown methodu tetiklenir
                    needToRefresh = needToRefresh || _defaultGroupHost.mouseDown(); // Default group itemlerinin mouseDown methodu tetiklenir
                } else {
                    foreach (ListViewItemHost host in _itemHosts)   // Olusturulan itemler uzerinden
                        needToRefresh = needToRefresh || host.mouseDown();  // mouseDown methodu tetiklenir
                }
                // needToRefresh is used here to mean that a group, item or the slider reacted to
                // the press. If none did, the press landed on empty space and the selection is
                // cleared.
                if (!needToRefresh) setSelectedHost(null);  // Eger mouse down durumu gelmez ise secilen her sey otomatik temizlenir.
            }
            Invalidate();   // Tekrar cizdirilir.
            // Dragging is only armed outside Preview view and only for a left press on a selected
            // host. ListView_MouseMove starts the drag when the pointer moves away from
            // _startDragPoint.
            if (_view != View.Preview) {    // View preview durumu degilse 
                if (_selectedHost != null) {    // Secilen sey varsa
                    if (e.Button == MouseButtons.Left) {    // Uzerinde sol click durumu varsa 
                        _dragBegin = true;                  // Drag aktif olmus olur
                        _startDragPoint = e.Location;       // Drag baslangic noktasi olarak e.Location atanir
                    }
                }
            }
        }
        void ListView_MouseEnter(object sender, EventArgs e) {
            bool needToRefresh = false;
            if (_vScroll.Visible) {     // Eger VScroll gorunur durumda ise 
                Point windowsLoc = MousePosition;           // MousePosition bulunur
                windowsLoc = PointToClient(windowsLoc);     // Bulunan nokta ListView kordinatlarina cevrilir
                // With the vertical scrollbar shown, the client area is smaller than the control,
                // so the pointer position is tested against _clientArea. Without the scrollbar,
                // entering the control counts as entering the client area.
                if (_clientArea.Contains(windowsLoc)) {     // Eger ListView X,Y kordinat bolgesi icindeyse
                    if (!_mouseOnClientArea) {              // _mouseOnClientArea icinde true degil ise
                        _mouseOnClientArea = true;          // _mouseOnClientArea true yapilir
                        if (_checkBoxes) needToRefresh = true; // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
                    }
                }
            } else {
                if (!_mouseOnClientArea) {  // Eger _mouseOnClientArea durumu true degil ise ( False)
                    _mouseOnClientArea = true;  // _mouseOnClientArea True yapilir
                    if (_checkBoxes) needToRefresh = true;  // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
                }
            }
            if (needToRefresh) Invalidate();    // Eger herhangi bir scroll ve checkbox aksiyonu alinirsa ListView Invalidate edilir
        }
        void ListView_MouseLeave(object sender, EventArgs e) {
            // The tooltip is hidden first, before hover state is cleared on groups, items and the
            // slider.
            _tooltip.hide();    // Imle ListView verileri uzerinden ayrilinca ToolTip gizlenir
            bool needToRefresh = false;
            if (_mouseOnClientArea) {   // Eger mouseOnClientArea true ise
                _mouseOnClientArea = false; // mouseOnClientArea false yapilir
                if (_checkBoxes) needToRefresh = true;  // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
            }
            if (_showGroups) {      // Eger ListView.ShowGroups gorunur ise
                foreach (ListViewGroupHost group in _groupHosts)    // Gruplar uzerinden
                    needToRefresh |= group.mouseLeave();                    // mouse leave ile eventi calistirip eventte needToRefresh eklendiginde true yapilir
                needToRefresh |= _defaultGroupHost.mouseLeave();    // Default group(Yukaridaki islemler)
            } else {
                foreach (ListViewItemHost host in _itemHosts)   // ListView items cagirilip yukaridaki is
                    needToRefresh |= host.mouseLeave();                     // kodlarinin cagirildigi yer
            }
            if (_slider.Visible) {          // Eger ListView uzerinde Slider gorunurse
                _slider.mouseLeave();       // Slider mouseLeave methodu icindeki kodlar tetiklenir
                needToRefresh = needToRefresh || _slider.Changed; // Eger islem tamamlanir ise needToRefresh true yapilir
            }
            // The hover host is dropped on leave so no item stays drawn as hovered after the
            // pointer leaves the control.
            _hoverHost = null;          // _hoverHost null atanir.
            if (needToRefresh) Invalidate();    // Eger needToRefresh true yapilmissa ListView Invalidate olur.
        }
        void ListView_MouseMove(object sender, MouseEventArgs e) {
            bool needToRefresh = false; // needToRefresh bastan false olarak atanir
            // Over _frozenArea only groups or items get the move; the client-area flag, slider,
            // tooltip and drag start are not handled there.
            if (_frozenArea.Contains(e.Location)) { // Mouse donuk alan icinde ise
                if (_showGroups) {                  // Eger ListView._showGroups acik ise
                    foreach (ListViewGroupHost group in _groupHosts)                        // Gruplar uzerinden
                        needToRefresh |= group.mouseMove(e);                // Gruplarin mouseMove methodu needToRefresh'e atanarak tetiklenir
                    needToRefresh |= _defaultGroupHost.mouseMove(e);    //Default group (Yukaridaki islemlerin)
                } else {
                    foreach (ListViewItemHost host in _itemHosts)   // Olusturulan item uzerinde imle ile gidildiyse
                        needToRefresh |= host.mouseMove(e); // mouseMove methodu tetiklenir
                }
                if (needToRefresh) Invalidate();    // Gerekli invalidate islemleri yapilir
            } else {
                if (_vScroll.Visible) { // Eger VScroll gorunurse
                    if (_clientArea.Contains(e.Location)) { // Mouse Client Area icinde ise
                        if (!_mouseOnClientArea) {  // Eger _mouseOnClientArea false ise
                            _mouseOnClientArea = true;  // _mouseOnClientArea true yapilir
                            // Checkboxes are drawn differently when the pointer is over the client
                            // area, so entering or leaving it repaints only when checkboxes are
                            // on.
                            if (_checkBoxes) needToRefresh = true;  // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
                        }
                    } else {    // Mouse client area icinde degilken
                        if (_mouseOnClientArea) {   // Eger _mouseOnClientArea true yapilmissa
                            _mouseOnClientArea = false; // _mouseOnClientArea false yapilir
                            if (_checkBoxes) needToRefresh = true;  // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
                        }
                    }
                } else { // Eger VScroll gorunmez durumda ise
                    if (!_mouseOnClientArea) {  // Eger _mouseOnClientArea false yapilmissa
                        _mouseOnClientArea = true;  // _mouseOnClientArea true yapilir
                        if (_checkBoxes) needToRefresh = true;  // Eger ListView.CheckBoxes ozelligi aktifse needToRefresh true yapilir
                    }
                }
                if (!_slider.InterceptMouseDown){ // Eger _slider.InterceptMouseDown durumu false ise
                    if (_showGroups) {  // Eger ListView.ShowGroups aktif ise altindaki kodlar calisir
                        foreach (ListViewGroupHost group in _groupHosts)    // Gruplar uzerinden cagirilir
                            needToRefresh |= group.mouseMove(e);    // needToRefresh yapilip Mouse move eventi eklenip cagirilir
                        needToRefresh |= _defaultGroupHost.mouseMove(e);    // Default group(Yukaridaki)işlemler yapilir
                    } else {
                        foreach (ListViewItemHost host in _itemHosts)   // ListView items icinden Mouse Move cagirilir
                            needToRefresh |= host.mouseMove(e); // mouseMove sonucu needToRefresh'e eklenir
                    }
                }
                if (_slider.Visible) {
                    _slider.mouseMove(e.Location);
                    needToRefresh = needToRefresh || _slider.Changed;
                }
                if (needToRefresh) Invalidate();
                // _needToolTip is raised during the mouseMove calls above, and the tooltip is
                // shown once with the rectangle they stored, then the request is cleared.
                if (_needToolTip) {
                    _tooltip.show(this, _currentToolTipRect);   // ToolTip gosterilir
                    _needToolTip = false;   // _needToolTip default false yapilir
                }
                if (e.Button == MouseButtons.Left && _dragBegin) {  // Eger drag aktif durumda ise
                    // A drag starts on any movement of at least one pixel from the press point;
                    // there is no system drag threshold.
                    if (e.Location != _startDragPoint) {    // Eger e.Location(Simdiki Point) ile _startDragPoint(Tikladiginda Point) farkli ise 
                        if (_selectedHost != null) {    // Eger tikli eleman null degerden baska bir sey ise
                            // The dragged host's item is added to _selectedItems before the drag,
                            // because mouse up has not yet run to record the selection.
                            if (!_selectedItems.Contains(_selectedHost.Item))   // Eger tikli eleman _selectedItems icinde bulunamaz ise
                                _selectedItems.Add(_selectedHost.Item);         // _selectedItems icine Olusturulan itemHost'un Item'i eklenir
                        }
                        _imglDrag.Images.Clear();   // _imglDrag icindeki resimler tamamen temizlenir
                        // The drag preview is always 80 by 80 pixels, and _imglDrag.ImageSize is
                        // set to the same size before the image is added, so the bitmap is stored
                        // without scaling.
                        Bitmap img = new Bitmap(80, 80); // img 80x80 ebadinda bir Bitmap olusturur
                        Graphics g = Graphics.FromImage(img);   // img bitmap resmi uzerinde bir Graphics GDI+ nesnesi olusturulur
                        if (_customDrawDragBitmap) { // Eger drag bitmap custom draw'a girmis ise
                            if (DrawDragBitmap != null) {   // Eger DrawDragBitmap null degilse
                                // The handler receives a graphics object on the drag bitmap with
                                // clip rectangle 0,0,80,80; when _customDrawDragBitmap is set, it
                                // alone draws the preview.
                                PaintEventArgs ev = new PaintEventArgs(g, new Rectangle(0, 0, 80, 80)); // ev, drag durumunda custom draw'a girer
                                DrawDragBitmap(this, ev);   // DrawDragBitmap ile cagirilip drag eventi custom draw edilir
                            }
                        } else {                        // Drag custom draw'a girmemis ise
                            g.SmoothingMode = SmoothingMode.AntiAlias;  // Grafik Ui daha dogru goruntu almak alinmak icin SmoothingMo AntiAlias yapilir
                            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;       // Text render hintini ClearTypeGridFit edilir
                            // The background is cleared to transparent so only the drawn item
                            // shows under the pointer.
                            g.Clear(Color.Transparent); // Bitmap resmin arkaplani seffaf durumuna getirilir
                            _selectedHost.drawDrag(g);  // drawDrag ile olusturulan itemHost da default drag olur
                        }
                        // The Graphics must be disposed before the bitmap is handed to the image
                        // list, so every drawing operation is finished first.
                        if (g != null) g.Dispose(); // Eger g(Olusturulmus Graphics) null degerden farkli ise dispose edilir.
                        _imglDrag.ImageSize = new Size(80, 80); // _imglDrag size 80x80 ebadinda yapilir
                        _imglDrag.Images.Add(img);  // img _imglDrag icine eklenir
                        // The hotspot 60,60 places the pointer near the lower right of the 80 by
                        // 80 preview, so the image trails up and to the left of the cursor.
                        if (DragHelper.ImageList_BeginDrag(_imglDrag.Handle, 0, 60, 60)) { // Eger DragHelper icinden cagirilan bu methood doner ise
                            _dragSource = _selectedHost.Item;   // Tikli itemin elemani _drag source'a atanir
                            // DoDragDrop blocks until the drop ends. _dragSource is set before it
                            // so drop handlers on this control can recognise their own item.
                            DoDragDrop(_selectedHost.Item, DragDropEffects.All);    // DoDragDrop edilip imle surukleme yetenegi kazandirilir.
                        }
                        // EndDrag is called whether or not BeginDrag succeeded, so the drag image
                        // is always released after the drop.
                        DragHelper.ImageList_EndDrag(); // Surukleme acik iken ImageList_EndDrag methodu bitirilmek icin cagirilir
                    }
                }
            }
        }
        void ListView_MouseUp(object sender, MouseEventArgs e) {
            bool needToRefresh = false; // needToRefresh state'ini default false cagirir
            if (!_slider.InterceptMouseDown) {  // Eger slider mouse'u yakalamamis ise
                if (_showGroups) {  // Eger _showGroups aktif ise
                    foreach (ListViewGroupHost group in _groupHosts)    // Gruplar uzerinden
                        needToRefresh = needToRefresh || group.mouseUp(e);  // Gruplarin mouseUp methodu cagirilir
                    needToRefresh = needToRefresh || _defaultGroupHost.mouseUp(e);  // Default group (Yukaridaki islemler altinda) 
                } else {
                    foreach (ListViewItemHost host in _itemHosts)    // Eger _showGroups aktif degilse itemHosts'a bakilir
                        needToRefresh = needToRefresh || host.mouseUp(e);  // Itemlerin mouseUp methodu cagirilir
                }
            }
            if (_slider.Visible) _slider.mouseUp(); // Eger _slider Visible state'i true donuyor ise Slider icinde methodlarinin trigger'i yapilir
            // _internalThread stays true only while _selectedItems and _selectedIndex are
            // rewritten below, and is reset before Invalidate.
            _internalThread = true; // _internalThread true yapilir
            ListViewItem currentItem = null;    // Su anki item null atanir
            if (_selectedHost != null) currentItem = _selectedHost.Item; // Secilen host varsa itemi alinir
            // Selection is rebuilt here on mouse up, not on mouse down. Without Ctrl the list is
            // cleared first, so a plain click leaves exactly one selected item; with Ctrl held,
            // clicking an already selected item removes it and clicking a new one adds it.
            // ModifierKeys must equal Control exactly, so Ctrl+Shift counts as a plain click.
            if (!(ModifierKeys == Keys.Control)) _selectedItems.Clear();  // Ctrl tusuna basilmiyorsa secilen itemler temizlenir
            if (currentItem != null) {  // Su anki item null degil ise altindaki kodlar calisir
                if (!_selectedItems.Contains(currentItem)) _selectedItems.Add(currentItem); // Secilen itemler icinde yok ise eklenir
                else if (ModifierKeys == Keys.Control) _selectedItems.Remove(currentItem);    // Ctrl basili ise secilen itemlerden silinir
                // _selectedIndex is the position in _items, not in _itemHosts or in a group, so it
                // stays valid when groups are shown.
                if (_selectedHost != null) _selectedIndex = _items.IndexOf(_selectedHost.Item); // Eger secilmis state'deki itemin state'i null degil ise secilmis state'deki _items indisi bulunur
            } else {
                // With no selected host the whole selection is dropped and the index becomes -1,
                // even when Ctrl is held.
                _selectedItems.Clear();   // Eger secilmis state'in state'i bosalmis ise tamamen temizlenir
                _selectedIndex = -1;        // secilmis state temizlendigi icin atanmis state index degeri -1 olarak set edilir
            }
            _internalThread = false;    // _internalThread false yapilir
            Invalidate();   // Yapilan islemler sonrasi ListView'in canvasi invalidate edilir
        }
        void ListView_MouseWheel(object sender, MouseEventArgs e) { // Mouse wheel down ve up durumu
            #region Controls
            // Wheel scrolling moves one scrollbar per notch, in priority order: vertical, then
            // horizontal, then the slider. A bar that is already at its limit passes the wheel to
            // the next one.
            if (e.Delta > 0) {  // Eger Mouse Wheel ile yukari dogru scroll yapilirsa (UP)
                if (_vScroll.Visible && _vScroll.Value > 0) {    // Eger _vScroll gorunur durumda ise 
                    // The value is clamped at zero instead of going below it.
                    if (_vScroll.Value >= _vScroll.SmallChange) _vScroll.Value -= _vScroll.SmallChange; // Fare Scorolling Up(1)
                    else _vScroll.Value = 0;
                } else if (_hScroll.Visible && _hScroll.Value > 0) { // Eger _hScroll gorunur durumda ise 
                    if (_hScroll.Value >= _hScroll.SmallChange) _hScroll.Value -= _hScroll.SmallChange; // Fare Scorolling Left (1)
                    else _hScroll.Value = 0;
                } else if (_slider.Visible && _slider.Value > 0f) {
                    // The slider moves a tenth of its Maximum per notch, using integer division.
                    // For example, Maximum 250 gives a step of 25, and Maximum 9 gives 0, so the
                    // slider does not move.
                    int p = _slider.Maximum / 10;
                    if (_slider.Value >= p) _slider.Value -= p;
                    else _slider.Value = 0f;
                }
            } else if (e.Delta < 0) {  // Eger Mouse Wheel ile asagi dogru scroll yapilirsa (DOWN)
                if (_vScroll.Visible && _vScroll.Value < _vScroll.Maximum) {    // Eger _vScroll gorunur durumda ise 
                    // The value is clamped at Maximum. For example, a value of 95 with Maximum 100
                    // and SmallChange 10 becomes 100.
                    if (_vScroll.Value <= _vScroll.Maximum - _vScroll.SmallChange) _vScroll.Value += _vScroll.SmallChange; // Fare Wheel DOWN
                    else _vScroll.Value = _vScroll.Maximum;
                } else if (_hScroll.Visible && _hScroll.Value < _hScroll.Maximum) { // Eger _hScroll gorunur durumda ise 
                    if (_hScroll.Value <= _hScroll.Maximum - _hScroll.SmallChange) _hScroll.Value += _hScroll.SmallChange; // Fare Wheel DOWN
                    else _hScroll.Value = _hScroll.Maximum;
                } else if (_slider.Visible && _slider.Value < _slider.Maximum) {
                    int p = _slider.Maximum / 10;
                    if (_slider.Value <= _slider.Maximum - p) _slider.Value += p;
                    else _slider.Value = _slider.Maximum;
                }
            }
            #endregion
        }
        #endregion

    }

}
