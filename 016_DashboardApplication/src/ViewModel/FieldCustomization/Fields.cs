using Syncfusion.Dashboard.Base.Data;
using System.Linq;

namespace DashboardApplication.ViewModel.FieldCustomization
{
    public class Fields
    {
        #region Properties

        /// <summary>
        /// If the field has selected from the list, it will be true 
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Holds the schema entry for this field; nothing here checks it for null or ties it to
        /// IsSelected.
        /// </summary>
        public SchemaInfo Measure { get; set; }

        #endregion
    }
}
