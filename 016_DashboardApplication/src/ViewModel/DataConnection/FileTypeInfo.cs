namespace DashboardApplication.ViewModel.DataConnection
{
  /// <summary>
  ///Path of the excel,csv,Actual file or auto generated.
  ///</summary>
  public enum FileTypeInfo
  {
    //Excel
    Excel,

    //Textfile
    TextFile,

    //Ms Access
    MsAccess,

    //Csv
    Csv,

    //Xml
    Xml,

    /// <summary>
    /// File type for JSON data sources.
    /// </summary>
    Json
  }
}
