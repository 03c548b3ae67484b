/*
 * A Slider that ignores thumb drags while ActualValue is below ThresholdValue, and at equality
 * passes on only drags to the right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Slider Extension to align the Slider Thumb drag in visualization view
    /// </summary>
    public class SliderExtension : Slider
    {
        /// <summary>
        /// Both properties default to 1, so a slider with neither set sits at the threshold and can
        /// only be dragged rightward.
        /// </summary>
        internal static readonly DependencyProperty ThresholdValueProperty = DependencyProperty.Register("ThresholdValue", typeof(int), typeof(SliderExtension), new PropertyMetadata(1));

        internal int ThresholdValue
        {
            get { return (int)GetValue(ThresholdValueProperty); }
            set { SetValue(ThresholdValueProperty, value); }
        }

        internal static readonly DependencyProperty ActualValueProperty = DependencyProperty.Register("ActualValue", typeof(int), typeof(SliderExtension), new PropertyMetadata(1));

        internal int ActualValue
        {
            get { return (int)GetValue(ActualValueProperty); }
            set { SetValue(ActualValueProperty, value); }
        }

        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            // A blocked delta is simply not passed to the base Slider handler, so the thumb does
            // not move for it.
            if (ActualValue > ThresholdValue)
            {
                base.OnThumbDragDelta(e);
            }
            else if (ActualValue == ThresholdValue && e.HorizontalChange > 0)
            {
                base.OnThumbDragDelta(e);
            }
        }
    }
}
