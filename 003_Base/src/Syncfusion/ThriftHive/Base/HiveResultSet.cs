using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.ThriftHive.Base
{
    //Create the result sets for hive base
    public class HiveResultSet : BindingList<HiveRecord>, ITypedList
    {
        //Initializing the Columns property
        public HiveResultSet()
        {
            Columns = new List<string>();
        }

        /// <summary>
        /// Gets the table column fields
        /// </summary>
        public List<string> Columns { get; internal set; }

        /// <summary>
        /// Overrides this method for handle typed DataSource binding
        /// </summary>
        /// <param name="listAccessors"></param>
        /// <returns></returns>
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Only the top-level list is described; a non-empty accessor path, as asked for a
            // child list, throws NotImplementedException.
            if (listAccessors == null || listAccessors.Length == 0)
            {
                // This is the top-level list, so return one property descriptor per column.
                List<string> pd = new List<string>();
                // One descriptor per entry in Columns, in column order; with no columns the
                // collection is empty and binding shows no fields.
                var propertyDescriptors = new PropertyDescriptor[Columns.Count];
                for (int i = 0; i < propertyDescriptors.Length; i++)
                {
                    pd.Add(Columns[i]);
                    propertyDescriptors[i] = new ResultPropertyDescriptor(Columns[i], ref pd);
                }
                // The true argument makes the returned collection read-only.
                return new PropertyDescriptorCollection(propertyDescriptors, true);
            }
            throw new System.NotImplementedException("Relations not implemented");
        }

        /// <summary>
        /// Overrides this method for handle typed DataSource binding
        /// </summary>
        /// <param name="listAccessors"></param>
        /// <returns></returns>
        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            // No list name is supplied for binding.
            return null;
        }
    }
}
