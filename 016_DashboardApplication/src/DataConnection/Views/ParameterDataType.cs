using System;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>Enum for types of data.</summary>
    public enum ParameterDataType
    {     
        /// <summary>String.</summary>
        String,

        /// <summary>DateTime.</summary>
        Date,

        /// <summary>Int16.</summary>
        Int16,

        /// <summary>Int32.</summary>
        Int32,

        /// <summary>Int64.</summary>
        Int64,

        /// <summary>Float.</summary>
        Float,

        /// <summary>Double.</summary>
        Double,

        /// <summary>Bit.</summary>
        Bit,

        /// <summary>Guid.</summary>
        Guid
    }
}
