using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using DashboardApplication.CustomControls.Actions;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The colour drop-down of the map and gauge property panels: SelectedColor and SelectedBrush
    /// hold the chosen colour.
    /// </summary>
    public partial class BubbleColorSelector : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Brush), typeof(BubbleColorSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(BubbleColorSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public BubbleColorSelector()
        {
            this.InitializeComponent();
        }

        public Brush SelectedColor
        {
            get { return (Brush)this.GetValue(SelectedColorProperty); }
            set { this.SetValue(SelectedColorProperty, value); }
        }

        public Brush SelectedBrush
        {
            get { return (Brush)this.GetValue(SelectedBrushProperty); }
            set { this.SetValue(SelectedBrushProperty, value); }
        }
    }

    /// <summary>
    /// The canvas background colour drop-down: the same selector, picked through its own action.
    /// </summary>
    public class CanvasColorSelector : BubbleColorSelector
    {
        public CanvasColorSelector()
        {
            Interaction.GetTriggers(this.ColorListBox)[0].Actions[0] = new ColorListBoxSelectionChangedAction { TargetObject = this };
        }
    }
}
