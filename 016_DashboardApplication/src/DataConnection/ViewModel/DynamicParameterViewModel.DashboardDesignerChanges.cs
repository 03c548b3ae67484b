/*
 * Carries a changed dynamic parameter through every connection in mainwindow.ConnectionProperties.
 * For an expression field that references a dashboard parameter, it rebuilds the expression
 * strings of matching entries in that connection's "Expression Fields" group. It also shows the
 * update button of each dynamic parameter that reads its members from the changed field. Then, on
 * the UI dispatcher, it changes reports when the field is configured in an open designer or the
 * global filter report. Either way it refreshes the data design view's schema collections.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using DashboardApplication;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Helpers;
    using DashboardApplication.Modules;
    using DashboardApplication.Views;
    using DashboardApplication.ViewModel;
    using Prism.Commands;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    #endregion

    public partial class DynamicParameterViewModel : ViewModelBase
    {
        #region Methods

        /// <summary>
        /// Resets DashboardDesigners.
        /// </summary>
        /// <param name="Selectedparameter">The parameter that was changed.</param>
        /// <param name="Schema">SchemaInfo as a paramter.</param>
        /// <param name="isTypeChanged">Whether the parameter's type was changed.</param>
        /// <param name="expressionSchemaInfoCollection">The calculated fields that use the parameter.</param>
        private void ChangedModificationInDashboardDesigner(DynamicParameterModel Selectedparameter, SchemaInfo Schema, bool isTypeChanged, ObservableCollection<SchemaInfo> expressionSchemaInfoCollection)
        {
            // The dispatcher call sits inside this loop, so the report and view update runs once
            // per connection rather than once overall.
            foreach (KeyValuePair<string, RelationalConnectionProperties> item in mainwindow.ConnectionProperties)
            {
                // Only expression fields tied to a dashboard parameter need their expression text
                // regenerated; any other field goes straight to the report and view update below.
                if (Schema.IsExpression && Schema.Expression.IsDashboardParameter)
                {
                    // The generator is built from this connection's own connection type and ODBC
                    // server type, so each data source's expressions use its own syntax.
                    Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration ExpressionStringGeneration = new Syncfusion.Dashboard.Base.Engine.ExpressionStringGeneration(item.Value.DataEngine.ConnectionType, item.Value.DataEngine.OdbcDbmsServerType);
                    ExpressionStringGeneration.DataEngine = item.Value.DataEngine;
                    this.ChangedDashboardParamInExpressionSchema(Selectedparameter, item.Value.SchemaDetails, Schema,ExpressionStringGeneration);
                    foreach (var schema in GetSchemaCollection(item.Value.SchemaDetails.FirstOrDefault(i => i.ColumnName == "Expression Fields"), Schema.Caption))
                    {
                        // Entries are matched by caption, so every expression field in the group
                        // with that caption is overwritten. The same display text is formatted
                        // twice: false produces Expression and true produces FormattedExpression.
                        item.Value.SchemaDetails.ForEach(i => { if (i.ColumnName == "Expression Fields") i.SchemaInfoCollection.ForEach(j => { if (j.Caption == schema.Caption) { j.Expression.DisplayText = schema.Expression.DisplayText; j.Expression.IsDashboardParameter = true; j.Expression.Expression = ExpressionStringGeneration.MultipleTableExpressionFormat(item.Value.SchemaDetails, schema.Expression.DisplayText, false, expressionSchemaInfoCollection); j.Expression.FormattedExpression = ExpressionStringGeneration.MultipleTableExpressionFormat(item.Value.SchemaDetails, schema.Expression.DisplayText, true, expressionSchemaInfoCollection); } }); });
                    }
                    // Every dashboard parameter of this connection is checked against the changed
                    // caption.
                    if (Schema.Expression.IsDashboardParameter)
                        item.Value.DataEngine.DashboardParameters.ForEach(i => CheckDependantParameter(i,Schema.Caption));
                }
                // Dispatcher.Invoke runs the delegate synchronously on the UI thread, so this loop
                // waits for each connection's update before moving on.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
                {
                    if (mainwindow.DashboardDesignerCollection.Any(i => FindConfiguredColumn(Schema, i.Designer.CurrentDashboardReport)) || FindConfiguredColumn(Schema, mainwindow.GlobalFilterDashboardReport))
                    {
                        if (Schema != null)
                        {
                            this.ChangedModificationInReports(Selectedparameter, Schema, isTypeChanged);
                        }
                        else
                            return;
                        // Report changes come first, then the same view update that the else
                        // branch performs.
                        this.UpdateSchemaInfoCollectionsInDataDesignView(Selectedparameter, Schema);
                    }
                    else
                    {
                        this.UpdateSchemaInfoCollectionsInDataDesignView(Selectedparameter, Schema);
                    }
                }));
            }
        }

        /// <summary>
        /// Shows the update button of the parameter whose values are read from the changed field,
        /// so that its values are fetched again.
        /// </summary>
        /// <param name="dashboardParameter">A parameter of the changed field's data source.</param>
        /// <param name="caption">The caption of the changed field.</param>
        private void CheckDependantParameter(DashboardParameter dashboardParameter, string caption)
        {
            // Both IDs are compared by their string forms, so only their text needs to agree.
            foreach (DynamicParameterModel parameter in this.mainwindowViewmodel.DynamicParameters.Where(i => i.ParameterID.ToString() == Convert.ToString(dashboardParameter.ParameterID)))
            {
                // A parameter counts as dependent if either its display member or its value member
                // is the changed field; unset members are skipped.
                if ((parameter.SelectedDisplayMember != null && parameter.SelectedDisplayMember.Caption == caption) || (parameter.SelectedValueMember != null && parameter.SelectedValueMember.Caption == caption))
                {
                    // This method only ever makes the button visible; nothing here hides it again.
                    parameter.UpdateButtonVisibility = Visibility.Visible;
                }
            }
        }

        #endregion Methods
    }
}
