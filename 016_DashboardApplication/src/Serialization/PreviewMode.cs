namespace DashboardApplication.Serialization
{
	/// <summary>
	/// Preview mode
	/// </summary>
	public enum PreviewMode
	{
		/// <summary>
		/// Window
		/// </summary>
		Window,
		/// <summary>
		/// Browser.
		/// </summary>
		Browser
	}
}
