using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The ODBC drivers installed on the machine (ODBCINST.INI in the registry) and the kind of
    /// database each one reaches.
    /// </summary>
    public class OdbcDriver
    {
        /// <summary>
        /// Returns the installed drivers of the given kind, or every installed driver when
        /// <paramref name="isAllDrivers"/> is set.
        /// </summary>
        public List<string> GetSupportedDrivers(bool isAllDrivers, OdbcDbmsType dbmsType = OdbcDbmsType.None)
        {
            var drivers = new List<string>();
            using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\ODBC Drivers"))
            {
                if (key != null)
                {
                    drivers.AddRange(key.GetValueNames());
                }
            }

            return drivers.Where(driver => isAllDrivers || this.GetDbmsType(driver) == dbmsType).OrderBy(driver => driver, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>Returns the kind of database a driver reaches, from its name.</summary>
        public OdbcDbmsType GetDbmsType(string driverName)
        {
            var name = (driverName ?? string.Empty).ToLowerInvariant();
            if (name.Contains("sql server") || name.Contains("sql native client"))
            {
                return OdbcDbmsType.Sql;
            }

            if (name.Contains("mysql") || name.Contains("mariadb"))
            {
                return OdbcDbmsType.MySql;
            }

            if (name.Contains("oracle"))
            {
                return OdbcDbmsType.Oracle;
            }

            if (name.Contains("access") || name.Contains("*.mdb"))
            {
                return OdbcDbmsType.MsAccess;
            }

            if (name.Contains("hive") || name.Contains("spark"))
            {
                return OdbcDbmsType.Hive;
            }

            return name.Contains("excel") || name.Contains("*.xls") ? OdbcDbmsType.Excel : OdbcDbmsType.None;
        }
    }

    /// <summary>
    /// An ODBC data source name (DSN), the driver it uses and where it is registered.
    /// </summary>
    public class DataSourceNameInformation
    {
        public string Name { get; set; }

        public string Driver { get; set; }

        public DsnType InformationType { get; set; }
    }
}
