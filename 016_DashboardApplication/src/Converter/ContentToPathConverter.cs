/*
 * Builds the outline of a tab-like shape from a ContentPresenter's rendered size. The result is
 * four path segments: a short drop down the left side, a curved bottom-left corner, a straight
 * bottom edge, and a curve that rises to the top right past the content. Sizes are scaled up from
 * the presenter's actual size, with a floor of 10.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;

namespace DashboardApplication.Converter
{
    public class ContentToPathConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PathSegmentCollection segmentsCollection = new PathSegmentCollection(4);
            ContentPresenter contentPresenter = (ContentPresenter)value;
            
            // A height of 20 gives 28, but a height of 8 gives 10 and is not scaled, so tiny or
            // unmeasured content still yields a visible shape. Width works the same way: 100 gives
            // 125.
            double actualHeight = contentPresenter.ActualHeight > 10 ? contentPresenter.ActualHeight * 1.4 : 10;
            double actualWidth = contentPresenter.ActualWidth > 10 ? contentPresenter.ActualWidth * 1.25 : 10;
            
            segmentsCollection.Add(new LineSegment(new Point(1, (0.7) * (actualHeight)), true));
            segmentsCollection.Add(new BezierSegment(new Point(1, (0.9) * (actualHeight)), new Point((0.1) * (actualHeight), (actualHeight)), new Point((0.3) * (actualHeight), (actualHeight)), true));
            segmentsCollection.Add(new LineSegment(new Point(actualWidth, (actualHeight)), true));
            // The closing curve ends at the top edge, 1.3 heights past the bottom edge. For a
            // width of 125 and a height of 28, it ends at x 161.4, y 0.
            segmentsCollection.Add(new BezierSegment(new Point(actualWidth + 0.6 * (actualHeight),(actualHeight)), new Point(actualWidth + (actualHeight), (0)), new Point(actualWidth + (actualHeight * 1.3), (0)), true));
            
            return segmentsCollection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a path cannot be turned back into a presenter.
            throw new NotImplementedException();
        }

        #endregion
    }
}
