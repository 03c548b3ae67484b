namespace DashboardApplication.Helpers
{
  /// <summary>
  /// This interface is used for windows related to Save option.
  /// </summary>
  public interface IDialogService
  {
    /// <summary>
    /// Gets or sets the default file extension.
    /// </summary>
    string DefaultExt
    {
      // Extension added when the user types a file name without one.
      get;set;
    }

    /// <summary>
    /// Gets or sets the Dilaog Box Default Text.
    /// </summary>
    string DefaultText
    {
      // Default text shown in the dialog box.
      get;set;
    }

    /// <summary>
    /// Gets or sets the FileName.
    /// </summary>
    string  FileName
    {
      // Holds the file name the user chose once ShowDialog returns true.
      get;set;
    }

    /// <summary>
    /// Gets or sets the filter.
    /// </summary>
    string Filter
    {
      // Filter string for the dialog.
      get;set;
    }

    /// <summary>
    /// Gets or sets the FilterIndex.
    /// </summary>
    int FilterIndex
    {
      // Selects which entry of Filter is shown first.
      get;set;
    }

    /// <summary>
    /// Shows th dialog box.
    /// </summary>
    bool ShowDialog();
  }
}
