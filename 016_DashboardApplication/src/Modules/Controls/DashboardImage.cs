using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The image widget: a picture from a file, or, with data bound, an image whose URL a column
    /// gives.
    /// </summary>
    public class DashboardImage : DashboardDataControl
    {
        public static readonly DependencyProperty IsNewDashboardImageProperty = DependencyProperty.Register("IsNewDashboardImage", typeof(bool), typeof(DashboardImage),
            new PropertyMetadata(true));

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(DashboardImage),
            new PropertyMetadata(null));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(DashboardImage),
            new PropertyMetadata(Stretch.None));

        public DashboardImage()
        {
            this.Template = CreateTemplate();
        }

        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);

        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;

        public bool IsNewDashboardImage
        {
            get { return (bool)GetValue(IsNewDashboardImageProperty); }
            set { SetValue(IsNewDashboardImageProperty, value); }
        }

        /// <summary>
        /// The picture shown.
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// File the picture was read from.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Set when the image comes from the widget's data.
        /// </summary>
        public bool BindDataIsChecked { get; set; }

        /// <summary>
        /// Set when the bound column holds the image URL itself.
        /// </summary>
        public bool IsURL { get; set; }

        /// <summary>
        /// URL with the bound column in place of its value.
        /// </summary>
        public string URLPattern { get; set; }

        /// <summary>
        /// Asks the user for a picture and shows it.
        /// </summary>
        public void BrowseImage()
        {
            new ImagePropertiesViewModel { DashboardImage = this }.SetImageCommand.Execute(null);
        }

        public override IDashboardItem Clone()
        {
            return new DashboardImage
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ControlType = this.ControlType,
                DisplayName = this.DisplayName,
                IsControlConfigured = this.IsControlConfigured,
                Source = this.Source,
                Stretch = this.Stretch,
                Path = this.Path,
                BindDataIsChecked = this.BindDataIsChecked,
                IsURL = this.IsURL,
                URLPattern = this.URLPattern
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The flag is cleared only once a handler has seen the new image.
            if (this.ApplyTemplateCompleted != null)
            {
                this.ApplyTemplateCompleted(this, EventArgs.Empty);
                this.IsNewDashboardImage = false;
            }
        }

        public override void Dispose()
        {
            this.ApplyTemplateCompleted = null;
            base.Dispose();
        }

        private static ControlTemplate CreateTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding("Source") { RelativeSource = RelativeSource.TemplatedParent });
            image.SetBinding(Image.StretchProperty, new Binding("Stretch") { RelativeSource = RelativeSource.TemplatedParent });
            border.AppendChild(image);
            return new ControlTemplate(typeof(DashboardImage)) { VisualTree = border };
        }
    }
}
