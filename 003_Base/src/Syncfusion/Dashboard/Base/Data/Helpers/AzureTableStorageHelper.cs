/*
 * Builds every schema in the constructor, one per table the account lists, so a caller reads
 * ListOfSchema right after construction and Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

namespace Syncfusion.Dashboard.Base.Data.Helpers
{
    /// <summary>
    /// Lists the tables of an Azure storage account with their columns: PartitionKey, RowKey,
    /// Timestamp and the properties of the table's first entities, typed as stored.
    /// </summary>
    public class AzureTableStorageHelper : IDisposable
    {
        private const int SampledEntities = 100;

        public AzureTableStorageHelper(string connectionString)
        {
            var client = CloudStorageAccount.Parse(connectionString).CreateCloudTableClient();
            this.ListOfSchema = new List<SchemaInfo>();
            foreach (var table in client.ListTables())
            {
                var data = new DataTable();
                data.Columns.Add("PartitionKey", typeof(string));
                data.Columns.Add("RowKey", typeof(string));
                data.Columns.Add("Timestamp", typeof(DateTime));
                // Take bounds both the server query and the enumeration, so each table reads at
                // most 100 entities even if the query returns more.
                foreach (var entity in table.ExecuteQuery(new TableQuery<DynamicTableEntity>().Take(SampledEntities)).Take(SampledEntities))
                {
                    // A property keeps the type from the first sampled entity that carries it, so
                    // a later entity with another value type leaves the column as it is.
                    foreach (var property in entity.Properties.Where(p => !data.Columns.Contains(p.Key)))
                    {
                        // A null value has no type, so its column falls back to string.
                        data.Columns.Add(property.Key, property.Value.PropertyAsObject?.GetType() ?? typeof(string));
                    }
                }

                this.ListOfSchema.Add(SchemaNodes.Table(table.Name, data));
            }
        }

        public List<SchemaInfo> ListOfSchema { get; private set; }

        public void Dispose()
        {
        }
    }
}
