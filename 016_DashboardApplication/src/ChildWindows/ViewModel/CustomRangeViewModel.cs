/*
 * Backs the custom range settings window for a dashboard card by keeping a working range list on
 * the card (CardRangeSettings) apart from the saved list (CustomRangeSettings.CardRangeSettings);
 * ranges move between the two lists only as clones. The constructor fills the working list from
 * generated defaults or from the saved ranges. The commands then add, delete, reset or attach
 * icons to the working ranges only. Apply clones the working list into the saved settings, marks
 * the card applied, refreshes it and sets IsClose. Cancel rebuilds the defaults when nothing has
 * been saved, then sets IsClose. A browsed icon is copied into a per-instance application-data
 * image folder under a GUID name, and the range stores only that name.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Serialization;
using CustomRangeSettings = DashboardApplication.ChildWindows.Views.CustomRangeSettings;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// View model for custom range seetings window to bind
    /// </summary>
    public class CustomRangeViewModel : ViewModelBase
    {
        // Constructor for custom range view model 

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomRangeViewModel"/> class.
        /// </summary>
        /// <param name="DashboardEjCard">The dashboard ej card.</param>
        public CustomRangeViewModel(DashboardEjCard DashboardEjCard)
        {
            // The card is kept as passed in, not copied, so every change to its working list and
            // its saved settings lands on the caller's object. The image folder field is
            // initialised before this body runs, and it dereferences the application's main window
            // cast to MainWindow, so that window must exist with that type.
            this.EjCard = DashboardEjCard;
            // A null working list always takes this path, as does a card whose ranges were never
            // applied. Either way the label lookup below never sees a null working list.
            if (this.EjCard.CardRangeSettings == null || !this.EjCard.IsApplied)
            {
                this.GenerateDefaultRanges();
            }

            // Each saved range is adjusted in place on the saved objects themselves: it is enabled
            // only when the card has a target, and on a card without a target it also loses its
            // checked state and icon. These changes reach the clones made further down.
            foreach (var range in DashboardEjCard.CustomRangeSettings.CardRangeSettings)
            {
                range.IsEnabled = this.EjCard.HasTarget;
                if (!this.EjCard.HasTarget && range.IsChecked)
                {
                    range.IsChecked = false;
                    range.RangeIcon = null;
                }

                // Matching is by label only. For example, a saved "Range4" that is absent from the
                // defaults "Range1".."Range3" is appended as a clone, while a saved "Range2" is
                // skipped even if its values differ.
                if (!this.EjCard.CardRangeSettings.Any(i => i.RangeLabel.Equals(range.RangeLabel)))
                {
                    this.EjCard.CardRangeSettings.Add(range.Clone() as CardRangeSettings);
                }
            }

            // When saved ranges exist, the working list is replaced by clones of the saved ranges,
            // so edits in the window stay off the saved collection until Apply. The clones
            // added above are dropped at this point. An empty saved list keeps the working list,
            // e.g. the defaults.
            if (DashboardEjCard.CustomRangeSettings.CardRangeSettings.Count > 0)
            {
                this.EjCard.CardRangeSettings = new ObservableCollection<CardRangeSettings>(DashboardEjCard.CustomRangeSettings.CardRangeSettings.Select(r => r.Clone() as CardRangeSettings));
            }

            // The working range type is taken from the saved settings every time the window is
            // constructed, so an unapplied change from an earlier session does not carry over.
            this.EjCard.RangeType = DashboardEjCard.CustomRangeSettings.RangeType;

            // The handlers expect the binding's command parameter: the range row for browse and
            // delete, and the settings window for apply; add, reset and cancel ignore it.
            this.AddNewCustomRangeCommand = new RelayCommand(this.AddNewCustomRange);
            this.ResetRangeCommand = new RelayCommand(this.ResetCustomRange);
            this.CancelCommand = new RelayCommand(this.CancelCommandExecuted);
            this.BrowseIconCommand = new RelayCommand(this.BrowseIconFiles);
            this.DeleteCommand = new RelayCommand(this.DeleteRange);
            this.ApplyCustomRangeCommand = new RelayCommand(this.ApplyCustomRange);
        }

        #endregion Constructor

        /// <summary>
        /// Gets or sets add new custom range command.
        /// </summary>       
        public RelayCommand AddNewCustomRangeCommand { get; set; }

        /// <summary>
        /// Gets or sets reset range command.
        /// </summary>      
        public RelayCommand ResetRangeCommand { get; set; }

        /// <summary>
        /// Gets or sets cancel command.
        /// </summary> 
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets apply custom range command.
        /// </summary>       
        public RelayCommand ApplyCustomRangeCommand { get; set; }

        /// <summary>
        /// Gets or sets delete range command.
        /// </summary>
        public ICommand DeleteCommand { get; set; }

        /// <summary>
        /// Gets or sets browse icon command.
        /// </summary>
        public ICommand BrowseIconCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is close.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is close; otherwise, <c>false</c>.
        /// </value>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }

            // A change notification is raised on every set, even when the value is the same; Apply
            // and Cancel both set this to true once their work is done.
            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets the ej card.
        /// </summary>
        public DashboardEjCard EjCard
        {
            get
            {
                return this._ejCard;
            }

            set
            {
                // Replacing the card raises a change notification, so bindings to the card's range
                // lists are re-evaluated against the new object.
                this._ejCard = value;
                this.OnPropertyChanged("EjCard");
            }
        }

        /// <summary>
        /// Gets or sets browsed icon path.
        /// </summary>   
        public string IconFileNameandExt
        {
            get
            {
                return this._iconFilePath;
            }

            set
            {
                // A null assignment is ignored and the previous name stays, while an empty string
                // is accepted. The value held is the bare GUID file name returned by
                // MoveFileToTemp, not a full path.
                if (value != null)
                {
                    this._iconFilePath = value;
                    this.OnPropertyChanged("IconFileNameandExt");
                }
            }
        } 

        /// <summary>
        /// Resets the custom ranges to the default ranges.
        /// </summary>
        private void ResetCustomRange(object obj)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);
                EventLogger.LogEvent("Reset custom range option is clicked", EventLogger.Module.WidgetProperty);
            }

            // Reset throws away every working range, including added ranges and chosen icons, and
            // rebuilds the three defaults. The saved settings are untouched until Apply copies the
            // working list over them.
            this.GenerateDefaultRanges();
        }

        /// <summary>
        /// Generate default ranges.
        /// </summary>
        private void GenerateDefaultRanges()
        {
            // A fresh collection is assigned instead of clearing the current one, so any other
            // holder of the old instance keeps its items.
            this.EjCard.CardRangeSettings = new ObservableCollection<CardRangeSettings>();

            var DefaultRangeSettings = new ObservableCollection<CardRangeSettings>();

            // The first branch covers a card without a target or with a series field. After that,
            // VariationType is tested by case-sensitive substring in the order absolute,
            // percentoftarget, actualvalue, so a value that contains more than one of these takes
            // the first match.
            if (!this.EjCard.HasTarget || this.EjCard.HasSeriesField)
            {
                // Here every bound and condition value is zero and each value type is Direct.
                // IsEnabled still follows HasTarget, so a card that has both a series field and a
                // target gets enabled ranges.
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range1", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF34B67A").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range2", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFFBCB43").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range3", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFE57368").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
            }
            else if (this.EjCard.VariationType.Contains("absolute"))
            {
                // Range1 is GreaterThan MaximumRange and Range3 is LessThan MinimumRange, both as
                // percentage-of-target values, while Range2 spans MinimumRange to MaximumRange as
                // direct bounds.
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range1", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF34B67A").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan, RangeConditionValue = this.EjCard.MaximumRange, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range2", RangeFrom = this.EjCard.MinimumRange, RangeTo = this.EjCard.MaximumRange, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFFBCB43").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range3", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFE57368").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan, RangeConditionValue = this.EjCard.MinimumRange, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
            }
            else if (this.EjCard.VariationType.Contains("percentoftarget"))
            {
                // The conditions of Range1 and Range3 flip on the sign of TargetValue while their
                // values stay put. With TargetValue 50, Range1 is GreaterThan RangeOne and Range3
                // is LessThan RangeThree. With TargetValue 0 or -10, Range1 is LessThan RangeOne
                // and Range3 is GreaterThan RangeThree. Range2 carries RangeTwo as a percentage
                // value with zero bounds.
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range1", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF34B67A").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = this.EjCard.TargetValue > 0 ? Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan : Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan, RangeConditionValue = this.EjCard.RangeOne, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range2", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFFBCB43").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, RangeConditionValue = this.EjCard.RangeTwo, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range3", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFE57368").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = this.EjCard.TargetValue > 0 ? Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan : Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan, RangeConditionValue = this.EjCard.RangeThree, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
            }
            else if (this.EjCard.VariationType.Contains("actualvalue"))
            {
                // Range1 is GreaterThan RangeOne and Range3 is LessThan RangeFour, both as
                // percentage-of-target values, while Range2 spans RangeTwo to RangeThree as direct
                // bounds.
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range1", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF34B67A").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan, RangeConditionValue = this.EjCard.RangeOne, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range2", RangeFrom = this.EjCard.RangeTwo, RangeTo = this.EjCard.RangeThree, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFFBCB43").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range3", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFE57368").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan, RangeConditionValue = this.EjCard.RangeFour, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
            }
            else
            {
                // Here TargetValue flips both the condition and the value. With TargetValue 50,
                // Range1 is GreaterThan RangeOne and Range3 is LessThan RangeThree. With
                // TargetValue -10, Range1 is LessThan RangeThree and Range3 is GreaterThan
                // RangeOne. Range2 always spans MinimumRange to MaximumRange.
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range1", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF34B67A").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = this.EjCard.TargetValue > 0 ? Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan : Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan, RangeConditionValue = this.EjCard.TargetValue > 0 ? this.EjCard.RangeOne : this.EjCard.RangeThree, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range2", RangeFrom = this.EjCard.MinimumRange, RangeTo = this.EjCard.MaximumRange, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFFBCB43").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, RangeConditionValue = 0, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, IsEnabled = this.EjCard.HasTarget });
                DefaultRangeSettings.Add(new CardRangeSettings() { RangeLabel = "Range3", RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FFE57368").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeCondition = this.EjCard.TargetValue > 0 ? Syncfusion.Dashboard.Base.Serialization.Conditions.LessThan : Syncfusion.Dashboard.Base.Serialization.Conditions.GreaterThan, RangeConditionValue = this.EjCard.TargetValue > 0 ? this.EjCard.RangeThree : this.EjCard.RangeOne, RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.PercentageofTarget, IsEnabled = this.EjCard.HasTarget });
            }

            // Only clones reach the working list, and the local list is dropped on return. Every
            // branch uses the same three range colours and background; only labels' conditions,
            // values and value types differ.
            foreach (var cardRange in DefaultRangeSettings)
            {
                this.EjCard.CardRangeSettings.Add(cardRange.Clone() as CardRangeSettings);
            }
        }

        /// <summary>
        /// Sets the path of browsed icon files.
        /// </summary>
        private void BrowseIconFiles(object sender)
        {
            // The sender is expected to be the row's range. If the cast fails, the log below just
            // leaves out the range details.
            var rangeSetting = sender as CardRangeSettings;

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);

                if (rangeSetting != null)
                {
                    EventLogger.ParameterDictionary.Add("Range Label", rangeSetting.RangeLabel);
                    EventLogger.ParameterDictionary.Add("Range value Type", rangeSetting.RangeValueType.ToString());
                    EventLogger.ParameterDictionary.Add("Range Type (Absolute/Percentage)", this.EjCard.RangeType.ToString());
                }

                EventLogger.LogEvent("Browse Icon file for indicator is clicked in the custom range settings window.", EventLogger.Module.WidgetProperty);
            }

            var openFileDialog = new OpenFileDialog { DefaultExt = "png", Filter = "Image files (*.bmp, *.jpg, *.jpeg, *.gif,*.emf,*.jfif,*.jpe,*.png,*.rle,*.tif,*.tiff,*.wmf,*.dib,*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.emf;*.jfif;*.jpe;*.png;*.rle;*.tif;*.tiff;*.wmf;*.dib;*.ico" };

            // Show open file dialog box
            var browsed = (bool)openFileDialog.ShowDialog();
            // The selection is handled only when the dialog returns true; a cancelled dialog
            // leaves the range as it was.
            if (browsed)
            {
                // An accepted dialog with an empty file name shows an alert and returns before any
                // file is copied.
                if (string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    AlertBox.Show(ResourceWrapper.DashboardControlsAlertMessageEjImagePathEmptyText, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }

                // The chosen file is copied, not moved, into the image folder. The range then
                // stores only the generated name, such as a GUID followed by ".jpg", without the
                // folder.
                this.IconFileNameandExt = this.MoveFileToTemp(openFileDialog.FileName);
                rangeSetting.RangeIcon = this.IconFileNameandExt;
                //// Replace the changed datacontext in ranges with existng one
                var index = this.EjCard.CardRangeSettings.IndexOf(this.EjCard.CardRangeSettings.Where(X => X.RangeLabel == rangeSetting.RangeLabel).FirstOrDefault());
                // The index is looked up by label, so the row with a matching label is replaced by
                // the edited object. Removing and reinserting at the same position raises remove
                // and add notifications for that row. With no match the index is -1 and the list
                // is left unchanged.
                if (index >= 0)
                {
                    this.EjCard.CardRangeSettings.RemoveAt(index);
                    this.EjCard.CardRangeSettings.Insert(index, rangeSetting);
                }
            }
        }

        /// <summary>
        /// Saves the file to temp.
        /// </summary>
        /// <param name="sourceFilePath">source file path</param>
        /// <returns>saved file name</returns>
        private string MoveFileToTemp(string sourceFilePath)
        {
            var fileNameWithPath = "";
            // A new GUID name with the original extension is made on each call, so browsing the
            // same file twice yields two separate copies that never collide. For example,
            // "logo.png" becomes a GUID followed by ".png".
            var fileName = Guid.NewGuid() + Path.GetExtension(sourceFilePath);

            // Create path to save file in application local folder temp            
            fileNameWithPath = Path.Combine(this._targetImageDirectory, fileName);

            // The folder is created on first use, so the copy below has a destination even on a
            // fresh installation.
            if (!Directory.Exists(this._targetImageDirectory))
            {
                Directory.CreateDirectory(this._targetImageDirectory);
            }

            // Save the image to a temp path in app local folder
            File.Copy(sourceFilePath, fileNameWithPath, true);
            // Only the bare name is returned, not fileNameWithPath, so the stored icon value does
            // not carry the folder. The source file stays where it was.
            return fileName; 
        }

        /// <summary>
        /// Deletes the range.
        /// </summary>
        private void DeleteRange(object parameter)
        {
            // The parameter is expected to be the row's range, taken from the delete button's
            // binding.
            var parm = parameter as CardRangeSettings;

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);
                EventLogger.ParameterDictionary.Add("Range Label", parm.RangeLabel);
                EventLogger.ParameterDictionary.Add("Range Value Type", parm.RangeValueType.ToString());
                EventLogger.LogEvent("Card Custom Range Settings Window opened", EventLogger.Module.WidgetProperty);
            }

            // Remove uses the collection's equality check on the passed range, and an unmatched
            // range changes nothing. Only the working list shrinks; the saved settings change only
            // on Apply.
            this.EjCard.CardRangeSettings.Remove(parm);

        }

        /// <summary>
        /// Applies the custom range.
        /// </summary>
        /// <param name="parameter">The window instance</param>
        private void ApplyCustomRange(object parameter)
        {
            // The working list is read through the window's view model rather than through this
            // instance, so the parameter must be the settings window.
            var win = parameter as CustomRangeSettings;

            var clonedRanges = new ObservableCollection<CardRangeSettings>();

            // Every working range is cloned, so the saved collection shares no range objects with
            // the working list. Later edits in a reopened window therefore leave the saved
            // settings alone until the next Apply.
            foreach (var item in win.ViewModel.EjCard.CardRangeSettings)
            {
                //// Deep copy the render parameter and assign it
                clonedRanges.Add(item.Clone() as CardRangeSettings);
            }

            this.EjCard.CustomRangeSettings.CardRangeSettings = clonedRanges;
            // Marking the card applied makes the constructor keep the existing working list next
            // time instead of regenerating defaults.
            this.EjCard.IsApplied = true;
            // Refresh runs after the saved list is replaced, so the card re-renders from the new
            // ranges.
            this.EjCard.Refresh();

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);

                if (this.EjCard.CustomRangeSettings.CardRangeSettings != null && this.EjCard.CustomRangeSettings.CardRangeSettings.Count > 0)
                {
                    for (int i = 0; i < this.EjCard.CustomRangeSettings.CardRangeSettings.Count; i++)
                    {
                        // Each saved range is written as indented JSON. Ignoring reference loops
                        // skips properties that point back to an object already being serialised,
                        // where Json.NET would otherwise throw.
                        EventLogger.ParameterDictionary.Add("Custom Range Settings:[" + i + "]", JsonConvert.SerializeObject(this.EjCard.CustomRangeSettings.CardRangeSettings[i], Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                }

                EventLogger.LogEvent("Apply button is clicked in the Card Custom Range Settings Window.", EventLogger.Module.WidgetProperty);
            }

            // The window-close flag is set only after the ranges are saved, the card refreshed and
            // the log written.
            this.IsClose = true;
        }

        /// <summary>
        /// Add new custom range.
        /// </summary>
        private void AddNewCustomRange(object parameter)
        {
            // A new range gets the lowest free "RangeN" label, zero bounds, a Direct value type,
            // an InBetween condition and a colour unlike the defaults. Its condition value is left
            // at the type's default, and it is enabled only when the card has a target.
            var cardRangeSetting = new CardRangeSettings() { RangeLabel = this.GetRangeName(), RangeFrom = 0, RangeTo = 0, IsChecked = false, RangeColor = new BrushConverter().ConvertFromString("#FF686262").ToString(), RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString(), RangeValueType = Syncfusion.Dashboard.Base.Serialization.RangeValueType.Direct, RangeCondition = Syncfusion.Dashboard.Base.Serialization.Conditions.InBetween, IsEnabled = this.EjCard.HasTarget };

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);
                EventLogger.ParameterDictionary.Add("Range Label", cardRangeSetting.RangeLabel);
                EventLogger.LogEvent("Add new custom range option is clicked", EventLogger.Module.WidgetProperty);
            }

            //// Deep copy the render parameter and assign it
            this.EjCard.CardRangeSettings.Add(cardRangeSetting.Clone() as CardRangeSettings);
        }

        /// <summary>
        /// Gets the name of the range.
        /// </summary>
        /// <returns>range name</returns>
        private string GetRangeName()
        {
            int i = 1;
            // The scan counts up from 1 until a label is free. For example, with "Range1" and
            // "Range3" present it returns "Range2", and with "Range1".."Range3" present it returns
            // "Range4".
            while (this.EjCard.CardRangeSettings.Any(j => j.RangeLabel == "Range" + i))
            {
                i++;
            }

            return "Range" + i;
        }

        /// <summary>
        /// Cancel Command Executed
        /// </summary>
        public void CancelCommandExecuted(object obj)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Card Title", this.EjCard.ContainerHeader);

                if (this.EjCard.CardRangeSettings != null && this.EjCard.CardRangeSettings.Count > 0)
                {
                    EventLogger.ParameterDictionary.Add("Card Range Settings Count", this.EjCard.CardRangeSettings.Count.ToString());
                }

                EventLogger.LogEvent("Close button is clixked in the Card Custom Range Settings Window.", EventLogger.Module.WidgetProperty);
            }

            // When the working list has ranges but nothing has been saved, the defaults are
            // rebuilt so that unapplied edits do not stay on the card. For example, a user who
            // added "Range4" and cancelled gets "Range1".."Range3" back. When saved ranges exist,
            // the working list is left alone, and the next constructor replaces it with clones of
            // the saved ones.
            if (this.EjCard.CardRangeSettings.Count > 0 && this.EjCard.CustomRangeSettings.CardRangeSettings.Count == 0)
            {
                this.GenerateDefaultRanges();
            }

            this.IsClose = true;
            // This close event is logged whether or not debug logging is enabled.
            EventLogger.LogEvent("Custom range settings window closed", EventLogger.Module.MainWindow);
          
        }

        /// <summary>
        /// Property for Icon file path
        /// </summary>
        private string _iconFilePath;

        /// <summary>
        /// Property for is close
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// The ej card
        /// </summary>
        private DashboardEjCard _ejCard;

        /// <summary>
        /// The target image directory
        /// </summary>
        private string _targetImageDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Images\\";
    }
}
