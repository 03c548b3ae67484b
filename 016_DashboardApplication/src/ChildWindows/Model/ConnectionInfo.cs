#region Using Namespace Directives



using Syncfusion.Dashboard.Base.Data;


#endregion

namespace DashboardApplication.ChildWindows.Model
{
	/// <summary>
	/// Class ConnectionInfo
	/// </summary>
	public class ConnectionInfo : DashboardApplication.ViewModel.ViewModelBase
	{
		private string _connectionName;
		/// <summary>
		/// Gets or sets the name of the connection.
		/// </summary>
		/// <value>The name of the connection.</value>
		public string ConnectionName
		{
			get
			{
				return _connectionName;
			}
			set
			{
				// Only ConnectionName raises change notification; the other connection members are
				// plain auto properties.
				_connectionName = value;
				OnPropertyChanged("ConnectionName");
			}
		}
	  
		/// <summary>
		/// Gets or sets the connection parameters.
		/// </summary>
		/// <value>The connection parameters.</value>
		public ConnectionParameters ConnectionParameters { get; set; }
		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Gets or sets the type of the connection.
		/// </summary>
		/// <value>The type of the connection.</value>
		public ConnectionProviderType ConnectionType { get; set; }
		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// The connection name is the display text wherever this object is shown as a string,
			// such as list items; it is null if no name was set.
			return ConnectionName;
		}
	}
}
