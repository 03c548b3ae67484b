/*
 * Holds five on/off settings of a dashboard and raises PropertyChanged on every set, so a bound
 * window sees each change. Copies are made through the copying constructor, which Clone uses.
 * Comments and the three export formats start enabled, and the global filter starts not ignored.
 */
using System;
using System.ComponentModel;

namespace DashboardApplication.ChildWindows.Model
{
    /// <summary>
    /// The settings of a dashboard that its settings window edits: comments, the export formats
    /// of the viewer and whether the global filter applies.
    /// </summary>
    public class DashboardSettingModel : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// These initializers are the defaults both for the empty constructor and for a copy made
        /// from null.
        /// </summary>
        private bool enableComment = true;
        private bool enableExcelExport = true;
        private bool enableImageExport = true;
        private bool enablePdfExport = true;
        private bool ignoreGlobalFilter;

        public DashboardSettingModel()
        {
        }

        /// <summary>
        /// Settings copied from others, or the defaults when none are given.
        /// </summary>
        public DashboardSettingModel(DashboardSettingModel source)
        {
            // A null source leaves the field initializers in place, so the new model gets the
            // defaults.
            if (source != null)
            {
                this.enableComment = source.EnableComment;
                this.enableExcelExport = source.EnableExcelExport;
                this.enableImageExport = source.EnableImageExport;
                this.enablePdfExport = source.EnablePdfExport;
                this.ignoreGlobalFilter = source.IgnoreGlobalFilter;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool EnableComment
        {
            get { return this.enableComment; }
            // The event is raised on every assignment, even when the value does not change.
            set { this.enableComment = value; this.OnPropertyChanged("EnableComment"); }
        }

        public bool EnableExcelExport
        {
            get { return this.enableExcelExport; }
            set { this.enableExcelExport = value; this.OnPropertyChanged("EnableExcelExport"); }
        }

        public bool EnableImageExport
        {
            get { return this.enableImageExport; }
            set { this.enableImageExport = value; this.OnPropertyChanged("EnableImageExport"); }
        }

        public bool EnablePdfExport
        {
            get { return this.enablePdfExport; }
            set { this.enablePdfExport = value; this.OnPropertyChanged("EnablePdfExport"); }
        }

        public bool IgnoreGlobalFilter
        {
            get { return this.ignoreGlobalFilter; }
            set { this.ignoreGlobalFilter = value; this.OnPropertyChanged("IgnoreGlobalFilter"); }
        }

        public object Clone()
        {
            // The copy is a new instance with no PropertyChanged handlers, so changes to it do not
            // reach the original's listeners.
            return new DashboardSettingModel(this);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Invoking an event with no subscribers would throw on null, so the check comes first.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
