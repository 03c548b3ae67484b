/*
 * Computes the minimum, maximum, spread and distinct count of one column so that bin ranges can be
 * sized. GetBinRangeValues builds a single aggregate SELECT over either the designer's generated
 * query or the configured tables, then runs it against SQL Server and reads the first row into a
 * BinProperties. The connection and the parameter values come from the application's main window.
 * Its data design view decides whether a new connection is opened from the stored connection
 * string or the view model's existing local connection is reused. Parameters must be set through
 * the parameterized constructor before GetBinRangeValues runs, since both query building and
 * execution read it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using DashboardApplication.DataConnection.Views;
using log4net;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using System.Data.Common;
using Syncfusion.Dashboard.Base.Data.Common;

namespace DashboardApplication.CustomControls.BinCalculations.DataProviders
{
    /// <summary>
    /// Implements IBinDataProviders for SQL Server sources; the string methods at the end supply
    /// SQL-side type names and a bin-key expression.
    /// </summary>
    public class SqlBinDataProvider : IBinDataProviders
    {
        /// <summary>
        /// Holds the column, tables, filters and connection string for the query. The parameterless
        /// constructor leaves it null, so such an instance is only usable through the
        /// string-returning methods.
        /// </summary>
        private BinPropertiesParameters Parameters
        {
            get;
            set;
        }

        #region Constructor

        public SqlBinDataProvider(BinPropertiesParameters parameters)
        {
            this.Parameters = parameters;
        }

        public SqlBinDataProvider()
        {
        }

        #endregion

        #region Members

        /// <summary>
        /// Builds the aggregate query from Parameters and executes it in one step. When the column
        /// has no non-null values, the BinProperties comes back with its defaults.
        /// </summary>
        public BinProperties GetBinRangeValues()
        {
            return ExecuteBinRangeQuery(this.GetRangeValueQuery());
        }

        #endregion

        #region private Members

        private BinProperties ExecuteBinRangeQuery(string commandText)
        {
            // newConnection is set only when this method creates the connection. The using block
            // below therefore disposes it while leaving the view model's shared local connection
            // open, since a using on null does nothing.
            SqlConnection conn = null, newConnection = null;
            // Non-local options get a fresh connection built from the stored connection string.
            if (((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView != null &&
                ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView.ViewModel != null &&
                ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView.ViewModel.ConnectionOption != ConnectionOption.Local)
            {
                conn = newConnection = new SqlConnection(this.Parameters.ConnectionString);
            }
            else if (((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView != null &&
                ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView.ViewModel != null &&
                ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView.ViewModel.ConnectionOption == ConnectionOption.Local)
            {
                // Local mode reuses the view model's connection; the as cast yields null if that
                // connection is not a SqlConnection.
                conn = (((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView.ViewModel.DbConnection as SqlConnection);
            }

            SqlCommand cmd = GetSQLCommand(commandText, conn, CommandType.Text);
            // Engine-level query parameters are added by name with exactly one @ prefix, so both
            // "id" and "@id" become "@id".
            if (((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView?.ViewModel?.DataEngine?.Parameters != null &&
                ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView?.ViewModel?.DataEngine?.Parameters.Count > 0)
            {
                foreach (QueryParameters param in ((MainWindow)Application.Current.MainWindow).DashboardDesigner.DataDesignView?.ViewModel?.DataEngine?.Parameters)
                {
                    SqlParameter commandParameter = cmd.CreateParameter();
                    string paramName = string.Empty;
                    paramName = "@" + param.Name.TrimStart('@');
                    commandParameter.ParameterName = paramName;
                    commandParameter.Value = param.Value;
                    cmd.Parameters.Add(commandParameter);
                }
            }

            var main = Application.Current.MainWindow as MainWindow;
            //For parameters
            if (main != null && main.ViewModel != null && main.DashboardDesigner.DataDesignView.ViewModel.DashboardParameters != null && main.DashboardDesigner.DataDesignView.ViewModel.DashboardParameters.Count > 0)
            {
                List<Syncfusion.Dashboard.Base.Serialization.DashboardParameter> parameters = main.DashboardDesigner.DataDesignView.ViewModel.DashboardParameters;
                if (parameters != null && parameters.Count > 0)
                {
                    foreach (DashboardParameter dashboardParameter in parameters)
                    {
                        List<string> parameterNames = new List<string>();
                        // Returns the rewritten text and, through the out list, the placeholder
                        // names it produced for this parameter.
                        cmd.CommandText = ClientDataProvider.ReplaceParameterNameWithParameterID(cmd.CommandText, out parameterNames, dashboardParameter);

                        foreach (var paramName in parameterNames)
                        {
                            SqlParameter commandParameter = cmd.CreateParameter();
                            if (!string.IsNullOrEmpty(paramName))
                            {
                                commandParameter.ParameterName = "@" + paramName.TrimStart('@');
                            }

                            // An empty default on a single-select parameter without a date range
                            // is given SQL NULL.
                            if (string.IsNullOrEmpty(dashboardParameter.DefaultValue) && dashboardParameter.Mode == ParameterMode.SingleSelect && !dashboardParameter.IsEnableDateRange)
                                commandParameter.Value = DBNull.Value;
                            else
                            {
                                if (string.IsNullOrEmpty(dashboardParameter.DefaultValue) && dashboardParameter.Mode == ParameterMode.SingleSelect &&
                                    !dashboardParameter.IsEnableDateRange)
                                    commandParameter.Value = DBNull.Value;
                                else
                                {
                                    // Any other value is computed from the parameter using SQL
                                    // Server formatting.
                                    var providerType = ConnectionProviderType.SqlServer;
                                    commandParameter.Value = ClientDataProvider.ReplaceParameterIDWithParameterValues(dashboardParameter, commandParameter, providerType);
                                }
                                // Select-all and multi-select values are written straight into the
                                // SQL text in place of the placeholder, rather than bound. Single
                                // values stay bound parameters.
                                if (dashboardParameter.Mode == ParameterMode.SelectAll || dashboardParameter.Mode == ParameterMode.MultiSelect)
                                    cmd.CommandText = cmd.CommandText.Replace(commandParameter.ParameterName, commandParameter.Value.ToString());
                                else
                                cmd.Parameters.Add(commandParameter);
                            }
                        }
                    }
                }
            }
            // Open is called only when the connection is not already open, because a reused local
            // connection may be open and opening it again throws InvalidOperationException.
            if (conn != null && conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Called after every parameter is attached, so it works on the final command.
            Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(cmd);
            // The connection made here is released; the local one is the data design view's.
            using (newConnection)
            using (cmd)
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                // The reader is consumed fully inside GenerateBinRangeValues before the using
                // blocks dispose it, the command and any connection created here.
                return GenerateBinRangeValues(reader);
            }
        }

        /// <summary>
        /// Loads the single result row into a DataTable and converts its four aliased columns.
        /// </summary>
        private static BinProperties GenerateBinRangeValues(SqlDataReader reader)
        {
            BinProperties properties = new BinProperties();
            var dt = new DataTable();
            // Loading through a DataSet with EnforceConstraints off skips constraint checks. The
            // table is removed before the set is disposed, so it outlives the using block.
            using (DataSet dataTable = new DataSet { EnforceConstraints = false })
            {
                dataTable.Tables.Add(dt);
                dt.Load(reader);
                dataTable.Tables.Remove(dt);
            }
            // A null MIN means the column had no non-null values, so the defaults are returned.
            // MIN, MAX and DIFF are rounded to whole numbers using Math.Round's round-half-to-even
            // rule, so 2.5 becomes 2 and 3.5 becomes 4. CNTD is kept unrounded.
            if (dt.Rows.Count > 0 && dt.Rows[0]["MIN"] != DBNull.Value)
            {
                properties.MinValue = Math.Round(Convert.ToDouble((dt.Rows[0]["MIN"].ToString())));
                properties.MaxValue = Math.Round(Convert.ToDouble((dt.Rows[0]["MAX"].ToString())));
                properties.DiffValue = Math.Round(Convert.ToDouble((dt.Rows[0]["DIFF"].ToString())));
                properties.CntDValue = Convert.ToDouble((dt.Rows[0]["CNTD"].ToString()));
            }
            return properties;
        }

        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static SqlCommand GetSQLCommand(string commandText, SqlConnection connection, CommandType type)
        {
            // Only wraps the text, connection and command type; the connection may still be null
            // or closed at this point.
            return new SqlCommand
            {
                CommandText = commandText,
                Connection = connection,
                CommandType = type
            };
        }

        /// <summary>
        /// Builds "SELECT MIN(col) AS MIN, MAX(col) AS MAX, MAX(col)-MIN(col) AS DIFF,
        /// COUNT(distinct col) AS CNTD FROM source", with the selected column key inserted as
        /// written. The aliases must match the names read in GenerateBinRangeValues.
        /// </summary>
        private string GetRangeValueQuery()
        {
            StringBuilder queryString = new StringBuilder("SELECT MIN(" + this.Parameters.SelectedColumn.Key + ") AS MIN, MAX(" + this.Parameters.SelectedColumn.Key
                    + ") AS MAX, MAX("
                    + this.Parameters.SelectedColumn.Key
                        + ")-MIN(" + this.Parameters.SelectedColumn.Key
                            + ") AS DIFF, COUNT(distinct " + this.Parameters.SelectedColumn.Key + ") AS CNTD FROM ");
            DataDesignView view = ((MainWindow)Application.Current.MainWindow).DashboardDesigner?.DataDesignView;

            // In query mode the generated query becomes a derived table with a quoted alias.
            if (view != null && view.ViewModel != null && view.ViewModel.IsQueryMode)
            {
                queryString.Append("(" + view.ViewModel.GeneratedQuery + ")\"DashboardSelectSubQuery\"");
            }
            else
            {
                string tableString = string.Empty;
                if (this.Parameters.TableRelation != null)
                {
                    // Non-local sources use a single table with a quoted alias, or a join
                    // expression when there are several tables. Local mode reads the engine's
                    // temporary table, aliased by its own name.
                    if (view.ViewModel.DataEngine.ConnectionOption != ConnectionOption.Local)
                    {
                        tableString = this.Parameters.SchemaInfoConnection.Count == 1 ? this.Parameters.SchemaInfoConnection.First().Key
                            + " AS " + SqlQueryHelper.QuoteIdentifier(this.Parameters.SchemaInfoConnection.First().UniqueColumnName) :
                              SqlQueryHelper.GetTableRelationQuery(this.Parameters.TableRelation, this.Parameters.SchemaInfoConnection).ToString();
                    }
                    else
                    {
                        tableString = view.ViewModel.DataEngine.TemporaryTableName + " AS " + view.ViewModel.DataEngine.TemporaryTableName;
                    }
                    queryString.Append(tableString);
                }
                // Filters are appended to the same builder and receive the table string built
                // above, which stays empty when there is no table relation.
                if (this.Parameters.InitialFilterList != null && this.Parameters.InitialFilterList.Count > 0)
                {
                    new SqlQueryHelper().GenerateInitialFilterQuery(queryString, tableString, this.Parameters.InitialFilterList, this.Parameters.SchemaInfoConnection);
                }
            }
            return queryString.ToString();
        }

        /// <summary>
        /// Reports the SQL type name for this provider, paired with the .NET name returned by
        /// GetDataType.
        /// </summary>
        public string GetActualDataType()
        {
            return "nvarchar";
        }

        public string GetDataType()
        {
            return "String";
        }

        /// <summary>
        /// Produces the lower edge of each value's bin. With key Sales and binSize 2.5 it yields
        /// FLOOR(Sales/2.5)*2.5, so 7 maps to 5. Invariant culture keeps the decimal point a period
        /// on every locale.
        /// </summary>
        public string GenerateBinKey(string key, double binSize)
        {
            return "FLOOR(" + key + "/" + binSize.ToString(CultureInfo.InvariantCulture) + ")*" + binSize.ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
