/*
 * Converts a ListBox into a width value for bindings. Convert uses FindChild to look for the first
 * ScrollViewer on the list box's first-child visual chain. When that viewer's vertical scroll bar
 * is shown, it narrows the reported ActualWidth. ConvertBack always returns null, so the
 * conversion works in one direction only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DashboardApplication.Converter
{
    public class ListBoxWidthConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a ListBox or null; any other type makes this cast throw.
            ListBox listbox = (ListBox)value;

            ScrollViewer scroller = FindChild<ScrollViewer>(listbox);
            if (scroller != null && listbox != null)
            {
                if (scroller.ComputedVerticalScrollBarVisibility == System.Windows.Visibility.Visible)
                {
                    // Example: an ActualWidth of 300 with a visible vertical scroll bar gives 265.
                    return listbox.ActualWidth - 35;
                }
                else
                {
                    return listbox.ActualWidth;
                }
            }
            else
            {
                if (listbox != null)
                {
                    return listbox.ActualWidth;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks only the first child at each level, so a ScrollViewer in a sibling branch is never
        /// found. Returns null when the chain ends before a T appears.
        /// </summary>
        public static T FindChild<T>(DependencyObject child) where T : DependencyObject
        {
            if (child == null || VisualTreeHelper.GetChildrenCount(child) == 0)
            {
                return null;
            }

            DependencyObject childObject = VisualTreeHelper.GetChild(child, 0);
            if (childObject == null)
            {
                return null;
            }

            T correctlyTyped = childObject as T;
            if (correctlyTyped != null)
            {
                return correctlyTyped;
            }

            return FindChild<T>(childObject);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion Public Methods
    }
}
