using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using DashboardApplication.CustomControls.Actions;
using DashboardApplication.CustomControls.ViewModel;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The expression value box of the automated report builder: a box bound to the view model's
    /// ValueBoxText that takes numbers only (ValueBoxPreviewKeyDownAction filters its keys).
    /// </summary>
    public class DesignViewExpressions : UserControl
    {
        public DesignViewExpressions()
        {
            DataContext = DesignViewExpressionsViewModel = new DesignViewExpressionsViewModel();
            var valueBox = new TextBox();
            valueBox.SetBinding(TextBox.TextProperty, new Binding("ValueBoxText") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var keyTrigger = new EventTrigger("PreviewKeyDown");
            keyTrigger.Actions.Add(new ValueBoxPreviewKeyDownAction { TargetObject = this });
            Interaction.GetTriggers(valueBox).Add(keyTrigger);
            Content = valueBox;
        }

        public DesignViewExpressionsViewModel DesignViewExpressionsViewModel { get; private set; }
    }
}
