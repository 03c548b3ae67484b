/*
 * Applies or reverts a column rename in the data design view. Each direction writes one name into
 * Text and the other into OldText, and enables Finish either way.
 */
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Views.UserControls;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class ColumnNameEditCommand : DashboardCommandBase, IDashboardCommand
    {
        private EditableTextBlock _textBox;
        private DataDesignView _dataDesignView;
        
        private string _oldText;

        private string _newText;

        public ColumnNameEditCommand(DataDesignView dataDesignView, EditableTextBlock textBox,string oldText, string newText)
        {
            _dataDesignView = dataDesignView;
            _textBox = textBox;
            _oldText = oldText;
            _newText = newText;
        }
        public void Execute()
        {
            _textBox.Text = _newText;
            _textBox.OldText = _oldText;
            _dataDesignView.ViewModel.EnableFinish = true;
        }

        public void Undo()
        {
            _textBox.Text = _oldText;
            // After undo, OldText holds the new name, so the block still knows which text it
            // replaced.
            _textBox.OldText = _newText;
            _dataDesignView.ViewModel.EnableFinish = true;
        }
    }
}
