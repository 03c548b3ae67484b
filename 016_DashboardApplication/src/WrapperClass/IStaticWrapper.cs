namespace DashboardApplication.WrapperClass
{
  /// <summary>
  /// Instance of <c>IStaticWrapper</c> and <c>StaticWrapper</c> classes.
  /// </summary>
  public interface IStaticWrapper
  {
    /// <summary>
    /// Creates the log file.
    /// </summary>
    string CreateLogFile();
  }
}
