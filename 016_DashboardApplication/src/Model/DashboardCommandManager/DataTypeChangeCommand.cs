/*
 * Changes a field's data type on two SchemaInfo objects, keeping them in step, then reports the
 * data design as modified. Execute writes the new type and Undo the old one.
 */
using DashboardApplication.DataConnection.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class DataTypeChangeCommand : DashboardCommandBase, IDashboardCommand
    {
        DataDesignView _dataDesignView;
        string _oldDataType;
        string _newDataType;
        SchemaInfo _schema;
        SchemaInfo _schemas;

        public DataTypeChangeCommand(DataDesignView dataDesignView, SchemaInfo schema,SchemaInfo schemas,string oldDataType, string newDataType)
        {
            _dataDesignView = dataDesignView;
            _schema = schema;
            _schemas = schemas;
            _oldDataType = oldDataType;
            _newDataType = newDataType;
        }
        public void Execute()
        {
           _schema.DataType = _newDataType;
           _schemas.DataType = _newDataType;
           // The same OnDataDesignModified(false, true) call follows both directions, so the
           // design is reported modified after undo just as after execute.
           _dataDesignView.ViewModel.OnDataDesignModified(false, true);
        }

        public void Undo()
        {
            _schema.DataType = _oldDataType;
            _schemas.DataType = _oldDataType;
            _dataDesignView.ViewModel.OnDataDesignModified(false, true);
        }
    }
}
