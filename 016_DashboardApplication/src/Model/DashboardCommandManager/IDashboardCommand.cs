namespace DashboardApplication.Model.DashboardCommandManager
{
  /// <summary>
  /// Interface for IDashboardCommand
  /// </summary>
  interface IDashboardCommand
  {
    /// <summary>
    /// To execute the command
    /// </summary>
    void Execute();

    /// <summary>
    /// Performing undo operation
    /// </summary>
    void Undo();
  }

  /// <summary>
  /// To restore the commannd level
  /// </summary>
  enum Mode
  {
    /// <summary>
    /// Tracks the state of a command for undo and redo. Completed is zero, so it is the default
    /// value.
    /// </summary>
    Completed = 0,
    InProgress = 1,
    Undo = 2,
    Redo = 3
  }
}
