namespace DashboardApplication.Views.UserControls
{
  /// <summary>
  /// Represents the method that will handle the SelectionChanged event raised by the color picker.
  /// </summary>
  /// <param name="source">Color Picker</param>
  /// <param name="e">EventArguments.</param>
  public delegate void SelectionChangedEventHandlers(object source, SelectionChangedEventArgsColorPicker e);
}
