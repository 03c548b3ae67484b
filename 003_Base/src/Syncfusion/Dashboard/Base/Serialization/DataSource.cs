using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A data source of a dashboard: its name and how to connect to it.
    /// </summary>
    public class DataSource
    {
        public DataSource()
        {
            this.Id = Guid.NewGuid();
            this.ConnectionProperties = new RelationalConnectionProperties();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public RelationalConnectionProperties ConnectionProperties { get; set; }
    }

    /// <summary>
    /// How a relational data source is reached: provider, connection string, and the table or
    /// query its rows come from.
    /// </summary>
    public class RelationalConnectionProperties
    {
        public RelationalConnectionProperties()
        {
            this.SchemaDetails = new List<SchemaInfo>();
        }

        public ConnectionProviderType ConnectionType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>Gets or sets whether <see cref="ConnectionString"/> is stored encrypted.</summary>
        public bool IsEncrypted { get; set; }

        public string TableName { get; set; }

        public bool IsQueryMode { get; set; }

        public string QueryText { get; set; }

        /// <summary>Gets or sets the tables of the source, each holding its columns.</summary>
        public List<SchemaInfo> SchemaDetails { get; set; }
    }
}
