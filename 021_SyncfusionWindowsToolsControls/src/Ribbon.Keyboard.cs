/*
 * Handles the keyboard and mouse input that a Ribbon gets from its host window: arrow-key tab
 * switching, key tips driven by Alt or F10, the Alt+Space system menu, Ctrl+F1 minimizing, and
 * closing the floating tab or key tips when a click lands outside the ribbon. Key tip navigation
 * runs one key event at a time. The key handler keeps its progress in shared fields (m_keyTipPath,
 * m_keyTipCurrentLevel, m_keyTipComplexPath, m_complexLetterAdded, m_altWasPressed,
 * m_isAdornersShown) between events. FindKeyTipLevel turns the path into the set of tips that can
 * match now. UpdateKeyTips goes down a level, and InvokeKeyTip runs a tip's host. The mouse
 * handler uses GetVisualChild and logical-ancestor checks to decide whether a click came from
 * outside the ribbon, and if so it clears the same key tip state.
 */
namespace Syncfusion.Windows.Tools.Controls
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Syncfusion.Windows.Shared;

    #endregion

    public partial class Ribbon : Selector, IDisposable
    {
        #region Methods

        #region KeyBoard

        /// <summary>
        /// Runs for every key down on the host window and tests its branches in a fixed order: tab
        /// arrows, function keys, the Alt hold timer, tab key tips, the system menu, Alt/F10
        /// toggling, Escape, then key tip matching. Many branches return early, and those returns
        /// also skip base.OnKeyDown. base.OnKeyDown is reached only after a key tip match pass that
        /// ends without a result, or when the window is inactive or at its minimal size.
        /// </summary>
        private void m_ribbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.m_ribbonWindow != null && this.m_ribbonWindow.IsActive)
            {
                // While key tips are showing, the key is marked handled up front, even if no
                // branch below acts on it. Later branches still run.
                if (m_isAdornersShown)
                {
                    e.Handled = true;
                }

                // With the backstage open, no navigation or key tip work happens. Both show flags
                // are cleared and the method returns before any later branch, base.OnKeyDown
                // included.
                if (this.BackStageButton != null && this.BackStageButton.IsOpen)
                {
                    this.isShowKeyTip = false;
                    this.isShowKeyTipWithCollection = false;
                    return;
                }

                // Keys to navigate the tabs with the keyboard (Right key)     
                if (this.BackStageButton != null && e.Key == Key.Right && !this.BackStageButton.IsOpen)
                {
                    // Only keys routed from a tab or from the ribbon itself move the selection, so
                    // Right pressed inside an editor hosted in a group keeps its normal meaning.
                    if (e.Source is RibbonTab || e.Source is Ribbon)
                    {
                        this.HideKeyTips();
                        int index = this.SelectedIndex;
                        // When SelectedIndex is -1 the search starts at 0. The loop ends after
                        // at most one pass over the items.
                        if (index < this.Items.Count)
                        {
                            // Example with 4 tabs, SelectedIndex 2 and tab 3 disabled: n = 3 fails
                            // the check and wraps; n = 0 is visible and enabled, so index becomes
                            // 0.
                            for (int n = (index + 1), steps = 0; n != this.SelectedIndex && steps < this.Items.Count; n++, steps++)
                            {
                                if (n >= 0 && n <= this.Items.Count - 1)
                                {
                                    RibbonTab item = index <= (this.Items.Count - 1) ? this.ItemContainerGenerator.ContainerFromIndex(n) as RibbonTab : null;
                                    if (item != null && item.IsEnabled && item.Visibility == Visibility.Visible)
                                    {
                                        {
                                            index = n;
                                            break;
                                        }
                                    }
                                }

                                // Setting n to -1 lets the loop's n++ bring it to 0, which wraps
                                // the search from the last tab to the first.
                                if (n >= (this.Items.Count - 1))
                                {
                                    n = -1;
                                }
                            }

                            // If no other tab is visible and enabled, index still holds the start
                            // value and the selection stays where it was.
                            this.SelectedIndex = index;
                        }
                    }
                }

                // Same rightward search for ribbons without a backstage button. The null test on
                // BackStageButton makes this block and the one above exclusive, so at most one
                // runs per key.
                if (this.BackStageButton == null && e.Key == Key.Right)
                {
                    if (e.Source is RibbonTab || e.Source is Ribbon)
                    {
                        this.HideKeyTips();
                        int index = this.SelectedIndex;
                        if (index < this.Items.Count)
                        {
                            for (int n = (index + 1), steps = 0; n != this.SelectedIndex && steps < this.Items.Count; n++, steps++)
                            {
                                if (n >= 0 && n <= this.Items.Count - 1)
                                {
                                    RibbonTab item = index <= (this.Items.Count - 1) ? this.ItemContainerGenerator.ContainerFromIndex(n) as RibbonTab : null;
                                    if (item != null && item.IsEnabled && item.Visibility == Visibility.Visible)
                                    {
                                        {
                                            index = n;
                                            break;
                                        }
                                    }
                                }

                                if (n >= (this.Items.Count - 1))
                                {
                                    n = -1;
                                }
                            }

                            this.SelectedIndex = index;
                        }
                    }
                }

                // Keys to navigate the tabs with the keyboard (Left key)
                if (this.BackStageButton != null && e.Key == Key.Left && !this.BackStageButton.IsOpen)
                {
                    if (e.Source is RibbonTab || e.Source is Ribbon)
                    {
                        this.HideKeyTips();
                        int index = this.SelectedIndex;

                        // Left needs a current selection. With SelectedIndex -1 nothing moves,
                        // while Right would select the first usable tab.
                        if (index >= 0)
                        {
                            // There is no step counter. The loop ends when n comes back to
                            // SelectedIndex, which it reaches after wrapping because n steps down
                            // through every index. Example with 4 tabs, SelectedIndex 1 and tab 0
                            // disabled: n = 0 fails and wraps to 4, then n = 3 is taken.
                            for (int n = (index - 1); n != this.SelectedIndex; n--)
                            {
                                if (n >= 0 && n <= this.Items.Count - 1)
                                {
                                    var item = index >= 0 ? this.ItemContainerGenerator.ContainerFromIndex(n) as RibbonTab : null;
                                    if (item != null && item.IsEnabled && item.Visibility == Visibility.Visible)
                                    {
                                        {
                                            index = n;
                                            break;
                                        }
                                    }
                                }

                                // Setting n to Items.Count lets the loop's n-- land on the last
                                // index, wrapping from the first tab to the last.
                                if (n <= 0)
                                {
                                    n = this.Items.Count;
                                }
                            }

                            this.SelectedIndex = index;
                        }
                    }
                }

                // Same leftward search for ribbons without a backstage button. It is exclusive
                // with the block above through the BackStageButton null test.
                if (this.BackStageButton == null && e.Key == Key.Left)
                {
                    if (e.Source is RibbonTab || e.Source is Ribbon)
                    {
                        this.HideKeyTips();
                        int index = this.SelectedIndex;
                        if (index >= 0)
                        {
                            for (int n = (index - 1); n != this.SelectedIndex; n--)
                            {
                                if (n >= 0 && n <= this.Items.Count - 1)
                                {
                                    RibbonTab item = index >= 0 ? this.ItemContainerGenerator.ContainerFromIndex(n) as RibbonTab : null;
                                    if (item != null && item.IsEnabled && item.Visibility == Visibility.Visible)
                                    {
                                        {
                                            index = n;
                                            break;
                                        }
                                    }
                                }

                                if (n <= 0)
                                {
                                    n = this.Items.Count;
                                }
                            }

                            this.SelectedIndex = index;
                        }
                    }
                }

                // Alt chords with F1 to F12, except F10, return here without this handler setting
                // Handled, so for example Alt+F4 gets no ribbon processing.
                if (e.SystemKey >= Key.F1 && e.SystemKey != Key.F10 && e.SystemKey <= Key.F12)
                {
                    return;
                }

                // Shift-only or Ctrl-only chords are not key-tip input. Ctrl+F1 minimizes the
                // ribbon here before returning.
                if (Keyboard.Modifiers == ModifierKeys.Shift || Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.Key == Key.F1 && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        this.MinimizeRibbon();
                        e.Handled = true;
                    }

                    return;
                }

                // Ctrl+F1 never gets here: the Ctrl return above has already minimized the ribbon.
                if (e.Key >= Key.F1 && e.Key <= Key.F12)
                {
                    // Plain function keys leave before the key tip code, so no function key is
                    // ever appended to or matched as key tip input.
                    return;
                }

                // The Alt hold timer is only kept while the window is above its minimal size and
                // no floating tab is open.
                if (this.m_ribbonWindow != null && !this.m_ribbonWindow.IsMinimalSizeReached && this.RibbonState != RibbonState.Adorner)
                {
                    // Auto-repeat events of a held Alt or F10 are timed against m_startTime, which
                    // the first, non-repeat press set in the else branch below.
                    if (e.IsRepeat && (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt || e.SystemKey == Key.F10))
                    {
                        // For KeyTips
                        TimeSpan tstartTime = this.m_startTime - DateTime.Now;
                        const int delay = 500;
                        // The span is negative, and its Milliseconds part is the millisecond
                        // component only. After 700 ms the part is -700 and ~(-700) is 699, which
                        // passes. After 1200 ms it is -200, giving 199, which does not pass.
                        if (~tstartTime.Milliseconds >= delay)
                        {
                            this.isShowKeyTip = true;
                            m_altWasPressed = true;
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                    {
                        // Every non-repeat key restarts the timer, so the hold is measured from
                        // the most recent fresh press.
                        this.m_startTime = DateTime.Now;
                    }
                }

                if (this.m_ribbontabflag)
                {
                    this.InitializeKeyTips();
                    // A new empty path makes FindKeyTipLevel below return the top level, so in
                    // this branch tab key tips are matched from the top no matter how deep earlier
                    // keys had gone.
                    this.m_keyTipPath = new List<string>();

                    Key key1 = e.Key;
                    var inputGesture = key1.ToString().ToUpper();
                    key1 = e.Key;
                    // The last character of the key's upper-cased name is used: Key.A gives 'A',
                    // Key.D5 gives '5', LeftAlt gives 'T'.
                    char lastInputGestureChar = inputGesture[key1.ToString().Length - 1];

                    // Gets the KeyTip Child from the KeyTipPath
                    this.m_keyTipCurrentLevel = this.FindKeyTipLevel(this.m_keyTipPath);

                    if (e.SystemKey != Key.LeftAlt && e.SystemKey != Key.RightAlt)
                    {
                        key1 = e.Key;
                        // Digit keys are named D0 to D9, so "D5" becomes "5". Other keys append
                        // their whole upper-cased name. The text keeps growing across key events
                        // until a complex tab tip matches and resets it.
                        string inputString = (key1.ToString().ToUpper().Contains("D") &&
                                              key1.ToString().Length == 2)
                                                 ? key1.ToString().Substring(1, 1)
                                                 : key1.ToString().ToUpper();
                        this.m_complexKeyTipString += inputString;
                    }

                    foreach (string m in this.m_keyTipCurrentLevel.Keys)
                    {
                        // An Alt key breaks out before any tip is tried, so pressing Alt alone
                        // never invokes a tab tip here.
                        if (e.SystemKey == Key.LeftAlt)
                        {
                            break;
                        }

                        if (e.SystemKey == Key.RightAlt)
                        {
                            break;
                        }

                        KeyTip tip = this.m_keyTipCurrentLevel[m];
                        // Tab tips only match while Alt is the sole modifier held, which means
                        // Alt+letter chords.
                        if (ModifierKeys.Alt == Keyboard.Modifiers)
                        {
                            // A one-part tab tip matches on its first character against the last
                            // character of the key name. The loop keeps going after an invoke.
                            if (tip.Host is RibbonTab && !tip.IsComplex && m[0] == lastInputGestureChar &&
                                tip.IsActive && this.m_ribbontabflag)
                            {
                                this.selectedTabKeyTip = tip;
                                this.InvokeKeyTip(tip);
                                this.m_complexKeyTipString = string.Empty;
                            }
                            else if (tip.Host is RibbonTab && tip.IsComplex && m.Equals(this.m_complexKeyTipString))
                            {
                                // A complex tab tip needs its whole key to equal the accumulated
                                // text, for example tip "Y1" after Alt+Y and then Alt+1.
                                this.selectedTabKeyTip = tip;
                                this.InvokeKeyTip(tip);
                                this.m_complexKeyTipString = string.Empty;
                            }
                        }
                    }
                }
            }

            if (this.m_ribbonWindow != null && this.m_ribbonWindow.IsActive)
            {
                if (this.m_ribbonWindow != null && !this.m_ribbonWindow.IsMinimalSizeReached)
                {
                    // Alt+Space is handled here instead of by default processing. The menu opens 8
                    // pixels right of and 24 pixels below the window's top-left corner as given by
                    // GetWindowRect.
                    if (ModifierKeys.Alt == Keyboard.Modifiers && e.SystemKey == Key.Space)
                    {
                        this.isShowKeyTip = false;

                        IntPtr windowHandle = new WindowInteropHelper(this.m_ribbonWindow).Handle;
                        WindowInterop.RECT rectangle1 = new WindowInterop.RECT();
                        WindowInterop.GetWindowRect(windowHandle, ref rectangle1);

                        Point pt = new Point(rectangle1.left + 8, rectangle1.top + 24);

                        IntPtr systemMenu = WindowInterop.GetSystemMenu(windowHandle, false);
                        // Menu items are addressed by position 0 to 4 through GetMenuItemID. Each
                        // gets 0 or 1 as the second EnableMenuItem argument, set by window state.
                        // When maximized, positions 0 and 3 get 0 and positions 1, 2 and 4 get 1.
                        if (this.m_ribbonWindow.WindowState == WindowState.Maximized)
                        {
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 0), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 1), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 2), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 3), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 4), 1);
                        }
                        else if (this.m_ribbonWindow.WindowState == WindowState.Minimized)
                        {
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 0), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 1), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 2), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 3), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 4), 0);
                        }
                        else
                        {
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 0), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 1), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 2), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 3), 0);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 4), 0);
                        }

                        // These ResizeMode settings are applied after the state settings and
                        // override them. NoResize sets 1 on positions 0, 2, 3 and 4 and leaves
                        // position 1 as the state set it. CanMinimize sets 1 on 0, 2 and 4 and
                        // leaves 1 and 3 alone.
                        if (this.m_ribbonWindow.ResizeMode == ResizeMode.NoResize)
                        {
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 0), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 2), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 3), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 4), 1);
                        }

                        if (this.m_ribbonWindow.ResizeMode == ResizeMode.CanMinimize)
                        {
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 0), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 2), 1);
                            WindowInterop.EnableMenuItem(systemMenu, (uint)WindowInterop.GetMenuItemID(systemMenu, 4), 1);
                        }

                        WindowInterop.ShowSystemMenu(windowHandle, pt);
                        // Marking the key handled and returning keeps Alt+Space away from default
                        // handling and from the key tip code below.
                        e.Handled = true;
                        return;
                    }

                    // Check the Alt Key status
                    // Key pressed
                    if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt || e.SystemKey == Key.F10)
                    {
                        // Hide keytips after second press of Left-Alt or Right-Alt keys
                        if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                        {
                            // A non-empty KeyTipsCurrentLevel is what this check takes as tips
                            // being visible, so an Alt press while tips show hides them before the
                            // other steps run.
                            if (this.KeyTipsCurrentLevel != null && this.KeyTipsCurrentLevel.Count > 0)
                            {
                                this.HideKeyTips();
                            }
                        }

                        // With a floating tab open, Alt closes it: the selected tab's button is
                        // unchecked and the state is set to Hide. The key is not marked handled.
                        if (this.RibbonState == RibbonState.Adorner)
                        {
                            RibbonTab ribKeyTip = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;
                            if (ribKeyTip != null)
                            {
                                ribKeyTip.m_tabButton.IsChecked = false;
                            }

                            this.HideKeyTips();
                            this.RibbonState = RibbonState.Hide;
                            return;
                        }
                        else if (this.m_dropDownbutton != null && this.m_dropDownbutton.IsDropDownOpen)
                        {
                            // An open drop-down is closed instead of toggling tips. Both flags are
                            // cleared so the next Alt starts from a clean state.
                            this.m_dropDownbutton.IsDropDownOpen = false;
                            m_altWasPressed = false;
                            m_isAdornersShown = false;
                            e.Handled = true;
                            return;
                        }
                        else if (this.m_splitMenuButton != null && this.m_splitMenuButton.IsMenuOpen)
                        {
                            this.m_splitMenuButton.IsMenuOpen = false;
                            m_altWasPressed = false;
                            m_isAdornersShown = false;
                            e.Handled = true;
                            return;
                        }
                        else
                        {
                            // This only sets the show flags. No tip is drawn in this method, and
                            // nothing is requested when the current level has no keys.
                            if (!m_altWasPressed && !m_isAdornersShown && this.m_keyTipCurrentLevel != null && this.m_keyTipCurrentLevel.Keys.Count > 0)
                            {
                                this.isShowKeyTip = true;
                                m_altWasPressed = true;
                            }

                            // In the call where tips were just requested, m_altWasPressed is
                            // already true, so this hide runs only when tips were showing from an
                            // earlier press.
                            if (!m_altWasPressed && m_isAdornersShown)
                            {
                                this.HideKeyTips();
                                this.HideRibbonTab();
                            }

                            // The flag is cleared on every Alt or F10 press, so setting it above
                            // only affects the check just before. Clearing the complex path
                            // restarts multi-letter input.
                            m_altWasPressed = false;
                            this.m_keyTipComplexPath = string.Empty;
                        }
                    }

                    //Condition to Esc key navigation
                    if (e.Key == Key.Escape && m_isAdornersShown)
                    {
                        // Escape while tips show goes up one key tip level and also closes the
                        // floating tab and the application menu.
                        this.LevelUpKeyTips();
                        this.HideRibbonTab();
                        this.HideAppMenu();
                        e.Handled = true;
                        return;
                    }

                    // When tips are hidden, Escape only closes an open drop-down. Otherwise it
                    // falls through to the hide-and-clear step at the end.
                    if (this.dropdown != null && e.Key == Key.Escape && !m_isAdornersShown && this.dropdown.IsDropDownOpen)
                    {
                        this.dropdown.IsDropDownOpen = false;
                        e.Handled = true;
                        return;
                    }

                    // Alt presses arrive with Key.System, so after the Alt handling above they
                    // also reach this matching block. Ordinary keys enter only while tips are
                    // shown.
                    if (m_isAdornersShown || e.Key == Key.System)
                    {
                        if (this.m_keyTipComplexPath != null)
                        {
                            char inputGesture;
                            // Alt+letter chords also report Key.System, so the letter is taken
                            // from SystemKey. isSystemKey records this for the rest of the pass.
                            if (e.Key != Key.System)
                            {
                                var name = e.Key.ToString();
                                inputGesture = name[e.Key.ToString().Length - 1];
                            }
                            else
                            {
                                var name = e.SystemKey.ToString();
                                inputGesture = name[e.SystemKey.ToString().Length - 1];
                                isSystemKey = true;
                            }
                            
                            // The level is looked up again from the path on every key, so adding a
                            // tip's text to m_keyTipPath changes what the next key can match.
                            this.m_keyTipCurrentLevel = this.FindKeyTipLevel(this.m_keyTipPath);

                            foreach (string m in this.m_keyTipCurrentLevel.Keys)
                            {
                                // Condition to Match the Key with KeyTip key
                                // Simple KeyTip key begins
                                KeyTip tip = this.m_keyTipCurrentLevel[m];
                                if (!tip.IsComplex && m.Length > 0 && m[0] == inputGesture && tip.IsActive)
                                {
                                    // A one-part tip matches only when its text is exactly one
                                    // character longer than the typed complex prefix. With an
                                    // empty prefix, only one-character tips can match.
                                    if (tip.Text.Length != this.m_keyTipComplexPath.Length + 1)
                                    {
                                        continue;
                                    }

                                    if (tip.Host is RibbonTab)
                                    {
                                        this.selectedTabKeyTip = tip;
                                    }

                                    // Left and Right skip the invoke but still go through the host
                                    // checks below.
                                    if (e.Key != Key.Left && e.Key != Key.Right)
                                        this.InvokeKeyTip(tip);

                                    // For Split Menu button
                                    if ((tip.Host is SplitMenuButton &&
                                         KeyTip.GetSplitMenuKeyTip(tip.Host) == tip.Text) ||
                                        ((tip.Host is DropDownButton || tip.Host is RibbonMenuItem ||
                                          tip.Host is ApplicationMenu) ||
                                         ((tip.Host is RibbonBar) && ((tip.Host as FrameworkElement).Parent is QuickAccessToolBar)) ||
                                         tip.Host is RibbonGallery))
                                    {
                                        // Hosts that open a popup or their own items stop here
                                        // with the level left as it is and the key marked handled.
                                        e.Handled = true;
                                        return;
                                    }

                                    // An enabled host other than a tab performs one action, so tip
                                    // mode ends: tips are hidden and the level, path and prefix
                                    // are cleared.
                                    if (!(tip.Host is RibbonTab) && tip.Host.IsEnabled)
                                    {
                                        this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                                        this.KeyTipsCurrentLevel.Clear();
                                        this.m_keyTipPath.Clear();
                                        this.m_keyTipComplexPath = string.Empty;
                                        e.Handled = true;
                                        return;
                                    }

                                    if (!(tip.Host.IsEnabled))
                                    {
                                        // A disabled host does nothing. The cached level is
                                        // restored and the key is not marked handled.
                                        this.m_keyTipCurrentLevel = this.m_keyTipsCurrentLevel;
                                        return;
                                    }

                                    IsKeySelected = false;

                                    // Deeper level
                                    this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                                    // A tab with children goes one level down. Its text is added
                                    // to the path, and its sub-tips become the current level for
                                    // the next key.
                                    if (this.UpdateKeyTips(ref tip))
                                    {
                                        this.m_keyTipPath.Add(tip.Text);
                                        this.isShowKeyTipWithCollection = true;
                                        this.keyCollection = tip.SubLevel;
                                        this.KeyTipsCurrentLevel = tip.SubLevel;
                                    }
                                    else
                                    {
                                        // Else Invoke KeyTip action if there is no descendants
                                        this.InvokeKeyTip(tip);
                                        // A tab with no sub-tips is invoked, and tip mode ends as
                                        // it does for other hosts.
                                        this.KeyTipsCurrentLevel.Clear();
                                        this.m_keyTipPath.Clear();
                                        this.m_keyTipComplexPath = string.Empty;
                                        e.Handled = true;
                                        return;
                                    }
                                }

                                // Complex tips have keys of more than one character and are typed
                                // one character per key event.
                                if (tip.IsComplex)
                                {
                                    // Condition to Match the Key with KeyTip key
                                    // Complex KeyTip Key
                                    int e2;
                                    int length;
                                    // e2 is the index of the character to compare and length is
                                    // the key length that counts as a full match. With an empty
                                    // prefix they are 0 and 1. After "F" was typed in an earlier
                                    // event they are 1 and 2. If a letter was already added during
                                    // this event, they stay on the current last character.
                                    if (this.m_keyTipComplexPath.Length == 0)
                                    {
                                        e2 = 0;
                                        length = 1;
                                    }
                                    else if (!this.m_complexLetterAdded)
                                    {
                                        length = this.m_keyTipComplexPath.Length + 1;
                                        e2 = this.m_keyTipComplexPath.Length;
                                    }
                                    else
                                    {
                                        length = this.m_keyTipComplexPath.Length;
                                        e2 = this.m_keyTipComplexPath.Length - 1;
                                    }

                                    // Only a key of full length can match completely. A
                                    // full-length key that does not equal prefix plus letter is
                                    // skipped and never tested as a prefix.
                                    if (m.Length == length)
                                    {
                                        if (m == this.m_keyTipComplexPath + inputGesture)
                                        {
                                            // A matched tab tip is invoked and then opened one
                                            // level down when it has sub-tips, the same as a
                                            // one-part tab tip.
                                            if (tip.Host is RibbonTab)
                                            {
                                                this.selectedTabKeyTip = tip;
                                                this.InvokeKeyTip(tip);
                                                this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                                                if (this.UpdateKeyTips(ref tip))
                                                {
                                                    this.m_keyTipPath.Add(tip.Text);
                                                    this.isShowKeyTipWithCollection = true;
                                                    this.keyCollection = tip.SubLevel;
                                                    this.KeyTipsCurrentLevel = tip.SubLevel;
                                                }
                                            }
                                            else if (tip.Host.IsEnabled)
                                            {
                                                // This covers a split button's own tip, drop-down
                                                // buttons, the application menu and any RibbonBar
                                                // host. The later RibbonBar-in-QuickAccessToolBar
                                                // test is already covered by the plain RibbonBar
                                                // test.
                                                if ((tip.Host is SplitMenuButton &&
                                                     KeyTip.GetSplitMenuKeyTip(tip.Host) == tip.Text) ||
                                                    (tip.Host is DropDownButton || tip.Host is ApplicationMenu ||
                                                     tip.Host is RibbonBar ||
                                                     (tip.Host is RibbonBar &&
                                                      (tip.Host as FrameworkElement).Parent is QuickAccessToolBar)
                                                     )
                                                    )
                                                {
                                                    this.HideKeyTips(this.m_keyTipCurrentLevel.Values);

                                                    if (tip.Host is RibbonBar)
                                                    {
                                                        RibbonBar current = tip.Host as RibbonBar;
                                                        // A collapsed group's own tip, typed while the group
                                                        // is not expanded and sits in a tab, shows the
                                                        // selected tab's sub-tips again instead of invoking.
                                                        // This happens only when that tab's tip owns the
                                                        // group. Otherwise nothing is invoked.
                                                        if (current.KeyTipOnCollapsed == tip.Text &&
                                                            current.PanelState != PanelState.Expanded &&
                                                            current.Parent is RibbonTab)
                                                        {
                                                            if (this.selectedTabKeyTip != null &&
                                                                this.selectedTabKeyTip.Host == current.Parent)
                                                            {
                                                                this.isShowKeyTipWithCollection = true;
                                                                this.keyCollection = this.selectedTabKeyTip.SubLevel;
                                                            }
                                                        }
                                                        else
                                                            this.InvokeKeyTip(tip);
                                                    }
                                                    else
                                                        this.InvokeKeyTip(tip);
                                                }
                                                else if (tip.Host is RibbonGallery)
                                                {
                                                    this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                                                    this.InvokeKeyTip(tip);
                                                }
                                                else
                                                {
                                                    // Other enabled hosts are invoked and tip mode ends
                                                    // with the path and level cleared.
                                                    this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                                                    this.InvokeKeyTip(tip);
                                                    this.m_keyTipPath.Clear();
                                                    this.KeyTipsCurrentLevel.Clear();
                                                }
                                            }
                                            else if (!tip.Host.IsEnabled)
                                            {
                                                // A disabled host leaves all complex state as it is,
                                                // restores the cached level and returns unhandled.
                                                this.m_keyTipCurrentLevel = this.m_keyTipsCurrentLevel;
                                                return;
                                            }

                                            // After any full match by an enabled host, all complex
                                            // input state is reset so the next key starts a new
                                            // key.
                                            this.m_keyTipComplexLevel.Clear();
                                            this.m_keyTipComplexPath = string.Empty;
                                            this.m_complexLetterAdded = false;
                                            e.Handled = true;
                                            return;
                                        }

                                        continue;
                                    }

                                    // Checking e2 < m.Length first keeps Substring in range: m is
                                    // then at least as long as the prefix. Alt+letter chords never
                                    // extend a prefix.
                                    if (e2 < m.Length &&
                                        m.Substring(0, this.m_keyTipComplexPath.Length) == this.m_keyTipComplexPath &&
                                        m[e2] == inputGesture && e.Key != Key.System)
                                    {
                                        // Every tip whose key starts with the typed prefix and has
                                        // the new letter at position e2 is collected as a
                                        // candidate.
                                        this.m_keyTipComplexLevel.Add(tip.Text, tip);
                                        if (!this.m_complexLetterAdded)
                                        {
                                            // The prefix grows by one character per event, however
                                            // many candidates share it. Example: with tips "FN"
                                            // and "FP" and an empty prefix, pressing F collects
                                            // both and makes the prefix "F".
                                            string stringToInsert = new string(tip.Text[this.m_keyTipComplexPath.Length], 1);
                                            this.m_keyTipComplexPath = this.m_keyTipComplexPath.Insert(this.m_keyTipComplexPath.Length, stringToInsert);
                                            this.m_complexLetterAdded = true;
                                        }
                                    }
                                }
                            }

                            // When Complex KeyTip Key goes deeper while enters another Key
                            if (this.m_complexLetterAdded)
                            {
                                // When this event extended the prefix, the collected candidates
                                // are handled by ProcessComplexKeyTips.
                                this.ProcessComplexKeyTips();
                                IsKeySelected = false;
                            }

                            // IsKeySelected with no prefix typed clears the path and goes up one
                            // level instead of passing the key on.
                            if (this.m_keyTipComplexPath == string.Empty && IsKeySelected)
                            {
                                //Mouse Click To Clear the Keytipcurrentlevel Collection ..so up the level in other keys.
                                this.m_keyTipPath.Clear();
                                this.LevelUpKeyTips();
                                IsKeySelected = false;
                                return;
                            }

                            isSystemKey = false;
                            // The key matched no tip, so it goes on to the base handling.
                            base.OnKeyDown(e);
                            return;
                        }
                    }

                    // Any other key, while tips are hidden and it is not Alt or F10, hides and
                    // clears the current level. It returns without calling base.OnKeyDown.
                    if (this.m_keyTipCurrentLevel != null)
                    {
                        this.HideKeyTips(this.m_keyTipCurrentLevel.Values);
                        this.KeyTipsCurrentLevel.Clear();
                    }

                    return;
                }
            }

            // Reached when the window is inactive or at its minimal size, or after the first block
            // when the second is skipped.
            isSystemKey = false;
            base.OnKeyDown(e);
        }

        // This event is to identify the whether the others parent element is ribbon,it may be gallery popup etc..
        // If any parent of source element is not ribbon,does the HideRibbonTab() method
        // For ribbon popup control elements, the ribbon parent is getting from popup parent,not visual parent

        private T GetVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            // Depth-first search in pre-order that tests each child of parent but never parent
            // itself, and returns the first child of type T. A null parent gives a count of 0 and
            // a null result.
            T childT = null;
            int count = 0;

            if (parent != null)
            {
                count = VisualTreeHelper.GetChildrenCount(parent);
            }

            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                childT = child as T;
                if (childT == null)
                {
                    // A non-matching child is searched fully before its next sibling, so a deep
                    // match under the first child wins over a direct child further along.
                    childT = this.GetVisualChild<T>(child as DependencyObject);
                }

                if (childT != null)
                {
                    break;
                }
            }

            return childT;
        }

        private void m_ribbonWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Ribbon obj = VisualUtils.FindAncestor(this, typeof(Ribbon)) as Ribbon;

            // Mouse clicks, and touch when the enclosing ribbon has touch disabled, go through
            // this logic. Other touch input does nothing here, base.OnPreviewMouseDown included.
            if (e.StylusDevice == null || (obj != null && !obj.EnableTouch))
            {
                // For a click logically inside a ribbon, the clicked element's top-left corner in
                // screen coordinates is stored in mousePoint.
                if (e.Source is Visual && VisualUtils.FindLogicalAncestor(e.Source as FrameworkElement, typeof(Ribbon)) is Ribbon)
                {
                    this.mousePoint = PermissionHelper.GetSafePointToScreen(e.Source as Visual, new Point(0, 0));
                }

                // A click counts as outside when its source is not a ribbon, holds no ribbon among
                // its visual descendants and has no ribbon logical ancestor. Only then does it
                // close an open floating tab.
                if (!(e.Source is Ribbon) &&  (this.GetVisualChild<Ribbon>(e.Source as FrameworkElement) == null) 
                    && !(VisualUtils.FindLogicalAncestor(e.Source as FrameworkElement, typeof(Ribbon)) is Ribbon)
                    && this.RibbonState == RibbonState.Adorner)
                   {
                    var ribKeyTip = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as RibbonTab;

                    // The state goes to Hide only when the selected tab's container is found.
                    // Otherwise the floating tab stays in Adorner state.
                    if (ribKeyTip != null)
                    {
                        ribKeyTip.m_tabButton.IsChecked = false;
                        this.RibbonState = RibbonState.Hide;
                    }
                }
                else if (VisualUtils.FindLogicalAncestor(e.Source as FrameworkElement, typeof(Ribbon)) is Ribbon && PresentationSource.FromVisual(this) != null)
                {
                    this.mousePoint = PermissionHelper.GetSafePointToScreen(e.Source as Visual, new Point(0, 0));
                    Point ribbonLocation = this.PointToScreen(new Point(0, 0));
                    // rightGap is the primary screen's width, so gap is the distance from the
                    // ribbon's left edge to that screen's right edge.
                    double rightGap = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    double gap = rightGap - ribbonLocation.X;

                    // The multi-monitor case applies only when the ribbon is not in Normal state
                    // and starts at a negative X, that is, left of the primary screen's origin.
                    if (System.Windows.Forms.Screen.AllScreens.Count() > 1)
                    {
                        if (this.RibbonState != RibbonState.Normal && ribbonLocation.X < 0)
                        {
                            gap = rightGap + ribbonLocation.X;

                            if (this.mousePoint.X < 0)
                            {
                                // -ribbonLocation.X < ActualWidth means part of the ribbon reaches
                                // past X = 0 onto the primary screen.
                                if (-ribbonLocation.X < this.ActualWidth && e.Source is RibbonTab && this.tabonwindow1)
                                {
                                    if (gap != (rightGap + ribbonLocation.X))
                                    {
                                        this.RibbonState = RibbonState.Hide;
                                    }

                                    // The two flags alternate: a tab click at negative screen X
                                    // with tabonwindow1 set switches to tabonwindow2, and a tab
                                    // click at non-negative X with tabonwindow2 set switches back.
                                    this.tabonwindow1 = false;
                                    this.tabonwindow2 = true;
                                }
                            }
                            else
                            {
                                if (e.Source is RibbonTab && this.tabonwindow2)
                                {
                                    if (gap != (rightGap + ribbonLocation.X))
                                    {
                                        this.RibbonState = RibbonState.Hide;
                                    }

                                    this.tabonwindow2 = false;
                                    this.tabonwindow1 = true;
                                }
                            }
                        }
                    }
                }

                // To trigger to hide the ribbon tab control when user clicking on other element on ribbon
                // For ribbon items, when gallery popup opens,means the ribbon parent getting from popup parent,not visual parent
                if (m_isAdornersShown && this.m_keyTipPath != null && !(VisualUtils.FindLogicalAncestor(e.Source as FrameworkElement, typeof(Ribbon)) is Ribbon))
                {
                    // The tips hidden are those at the level the current path points to, which are
                    // the ones that can be on screen.
                    this.HideKeyTips(this.FindKeyTipLevel(this.m_keyTipPath).Values);
                    this.HideRibbonTab();
                    this.KeyTipsCurrentLevel.Clear();
                    m_isAdornersShown = false;
                    m_altWasPressed = false;
                }

                // The base preview handler is called only on the mouse or touch-disabled path
                // above.
                base.OnPreviewMouseDown(e);
            }
        }

        #endregion
        #endregion
    }
}
