/*
 * Changes the fiscal year start on two SchemaInfo objects, keeping them in step, then raises the
 * fiscal modification on the view model. Execute writes the new start and Undo the old one.
 */
using DashboardApplication.DataConnection.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class FiscalYearChangeCommand : DashboardCommandBase, IDashboardCommand
    {
        DataDesignView _dataDesignView;
        string _oldFiscalYearStart;
        string _newFiscalYearStart;
        SchemaInfo _schema;
        SchemaInfo _schemas;

        public FiscalYearChangeCommand(DataDesignView dataDesignView, SchemaInfo schema, SchemaInfo schemas, string oldFiscalYearStart, string newFiscalYearStart)
        {
            _dataDesignView = dataDesignView;
            _schema = schema;
            _schemas = schemas;
            _oldFiscalYearStart = oldFiscalYearStart;
            _newFiscalYearStart = newFiscalYearStart;
        }
        public void Execute()
        {
           _schema.FiscalYearStart = _newFiscalYearStart;
           _schemas.FiscalYearStart = _newFiscalYearStart;
           // The same OnDataDesignFiscalModified(false, true) call follows both directions, so the
           // design is reported modified after undo as well.
           _dataDesignView.ViewModel.OnDataDesignFiscalModified(false, true);
        }

        public void Undo()
        {
            _schema.FiscalYearStart = _oldFiscalYearStart;
            _schemas.FiscalYearStart = _oldFiscalYearStart;
            _dataDesignView.ViewModel.OnDataDesignFiscalModified(false, true);
        }
    }
}
