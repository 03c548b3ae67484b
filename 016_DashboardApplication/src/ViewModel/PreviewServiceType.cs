namespace DashboardApplication.ViewModel
{
	/// <summary>
	/// Type of preview service.
	/// </summary>
	public enum PreviewServiceType
	{
		/// <summary>
		/// Self hosting service
		/// </summary>
		WindowsService,
		/// <summary>
		/// IIS
		/// </summary>
		Iis,
	}
}
