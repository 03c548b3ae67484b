/*
 * Adds a table schema to the data design canvas at a given position, or removes the table view at
 * an index, as one undoable step. Execute adds through AddTableIntoCanvas when _isAdd is set and
 * otherwise removes TableSchemaViews[_index]. Undo flips the flag, runs Execute and flips it back,
 * so it performs the opposite action with the same arguments.
 */
using System.Windows.Controls;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class DataTableChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        private DataDesignViewModel _dataDesignViewModel;
        private int _index;
        private SchemaInfo _schema;
        private bool _isAdd;
        /// <summary>
        /// The canvas coordinates, like _check and _oldSchema, are used only when adding.
        /// </summary>
        private double _top { get; set; }
        private double _left { get; set; }
        private bool _check;
        private SchemaInfo _oldSchema;

        public DataTableChangedCommand(DataDesignViewModel dataDesignViewModel, int index, SchemaInfo schema, double left, double top, bool isAdd, bool check, SchemaInfo oldSchema )
        {
            _dataDesignViewModel = dataDesignViewModel;
            _index = index;
            _schema = schema;
            _isAdd = isAdd;
            _top = top;
            _left = left;
            _check = check;
            _oldSchema = oldSchema;
        }

        public void Execute()
        {
            if (_isAdd)
            {
                _dataDesignViewModel.AddTableIntoCanvas(_schema, _index, _left, _top, _check, _oldSchema);              
            }
            else
            {
                // Removal is skipped when the index is out of range (for example index 3 with
                // three views) or in query mode, so undoing an add then changes nothing.
                if (_dataDesignViewModel.TableSchemaViews.Count > _index && !_dataDesignViewModel.IsQueryMode)
                _dataDesignViewModel.TableSchemaRemove(_dataDesignViewModel.TableSchemaViews[_index]);
            }
        }

        public void Undo()
        {            
            _isAdd = !_isAdd;
            Execute();
            _isAdd = !_isAdd;          
        }
    }
}
