/*
 * Defines a headered menu group that gets its own default style and automation peer, has an icon
 * bar switch that defaults to off, and handles Up and Down arrow keys itself. When the group sits
 * directly inside a drop-down button, the arrow keys move focus between that button's items and
 * wrap around at both ends. Elsewhere, the keys are passed on as ordinary directional focus moves.
 */
using System.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Input;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the class for Ribbon Menu Group
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RibbonMenuGroup : HeaderedItemsControl
    {
        /// <summary>
        /// Initializes new instance of <see cref="RibbonMenuGroup"/> class.
        /// </summary>
        static RibbonMenuGroup()
        {
            // Pointing the default style key at this type makes WPF look up the theme style for
            // RibbonMenuGroup instead of the one for HeaderedItemsControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonMenuGroup), new FrameworkPropertyMetadata(typeof(RibbonMenuGroup)));
        }

        /// <summary>
        /// Create automation peer implementation.
        /// </summary>
        /// <returns>RibbonMenuGroupAutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // UI Automation clients get the group-specific peer instead of the
            // HeaderedItemsControl one.
            return new RibbonMenuGroupAutomationPeer(this);
        }

        /// <summary>
        /// IconBar dependency property.
        /// </summary>
        public static readonly DependencyProperty IconBarEnabledProperty =
            DependencyProperty.Register("IconBarEnabled", typeof(bool),
                typeof(RibbonMenuGroup), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value that indicating whether to show the IconBar.
        /// </summary>
        public bool IconBarEnabled
        {
            get { return (bool)GetValue(IconBarEnabledProperty); }
            set { SetValue(IconBarEnabledProperty, value); }
        }

        /// <summary>
        /// This method is called for arrow key support.
        /// </summary>
        /// <param name="e">KeyEventArgs.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handling runs first, and the focus changes below come after it.
            base.OnKeyDown(e);

            // Keyboard.FocusedElement is the application-wide keyboard focus, so it may lie inside
            // this group or elsewhere.
            IInputElement focusedElement = Keyboard.FocusedElement;

            // When nothing has keyboard focus, the else branch at the end gives focus to this
            // group's first item.
            if (focusedElement != null)
            {
                // Wrap-around navigation applies only when this group's logical parent is a
                // DropDownButton that has at least one item.
                if (this.Parent != null && this.Parent is DropDownButton && (this.Parent as DropDownButton).Items.Count > 0)
                {
                    DropDownButton dropdown = this.Parent as DropDownButton;
                    int count = dropdown.Items.Count;

                    if (e.Key == Key.Down)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Items are compared by reference, so only the entry that is this
                            // group instance triggers a focus move.
                            if (this == dropdown.Items[i] as RibbonMenuGroup)
                            {
                                // Example: with count 3 and this group at index 2, i + 1 equals 3,
                                // so focus wraps to item 0. A group at index 0 gets a First
                                // traversal, and any other item is focused directly.
                                if (i + 1 == count)
                                {
                                    if (dropdown.Items[0] is RibbonMenuGroup)
                                    {
                                        (dropdown.Items[0] as UIElement).MoveFocus(
                                            new TraversalRequest(FocusNavigationDirection.First));

                                    }
                                    else
                                    {
                                        (dropdown.Items[0] as UIElement).Focus();
                                    }
                                }
                                else if (i + 1 < count)
                                {
                                    // An item that is not a UIElement yields null here, and then
                                    // focus stays where it is.
                                    UIElement next = dropdown.Items[i + 1] as UIElement;
                                    if (next is RibbonMenuGroup)
                                    {
                                        next.MoveFocus(
                                            new TraversalRequest(FocusNavigationDirection.First));
                                    }
                                    else if (next != null)
                                    {
                                        next.Focus();
                                    }
                                }
                            }
                        }
                    }
                    // The Up branch mirrors the Down branch, but it uses Last traversal, so
                    // entering a neighbouring group lands on that group's final element.
                    if (e.Key == Key.Up)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (this == dropdown.Items[i] as RibbonMenuGroup)
                            {
                                // Example: with count 3 and this group at index 0, focus wraps to
                                // item 2. Otherwise the previous item gets a Last traversal.
                                if (i == 0)
                                {
                                    if (dropdown.Items[count - 1] is RibbonMenuGroup)
                                    {
                                        (dropdown.Items[count - 1] as UIElement).MoveFocus(
                                            new TraversalRequest(FocusNavigationDirection.Last));
                                    }
                                    else
                                    {
                                        (dropdown.Items[count - 1] as UIElement).Focus();
                                    }
                                }
                                else if (i < count)
                                {
                                    (dropdown.Items[i - 1] as UIElement).MoveFocus(
                                        new TraversalRequest(FocusNavigationDirection.Last));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside a drop-down button, Down moves focus in the Down direction and Up
                    // moves it to the previous element in tab order, starting from the focused
                    // element.
                    if (e.Key == Key.Down)
                    {
                        (focusedElement as UIElement).MoveFocus(
                            new TraversalRequest(FocusNavigationDirection.Down));
                    }
                    else if (e.Key == Key.Up)
                    {
                        (focusedElement as UIElement).MoveFocus(
                            new TraversalRequest(FocusNavigationDirection.Previous));
                    }
                }
            }
            else
                (this.Items[0] as UIElement).Focus();
        }
    }
}
