using System.Globalization;
using System.Windows.Media;

namespace DashboardApplication.Localization
{
    /// <summary>
    /// The colours and texts of the data design view: its borders and canvas, and the start page
    /// it shows before a data source has tables (the kinds of data it connects to).
    /// </summary>
    public class UiResourceStore
    {
        private static readonly UiResourceStore instance = new UiResourceStore();

        private UiResourceStore()
        {
            this.BorderColor = Frozen(Color.FromRgb(0xD4, 0xD4, 0xD4));
            this.CanvasBackgroundColor = Brushes.White;
            this.TextColor = Frozen(Color.FromRgb(0x66, 0x66, 0x66));
            this.ImageLineBorderColor = Frozen(Color.FromRgb(0xBD, 0xBD, 0xBD));
        }

        /// <summary>Gets the one store the views bind to.</summary>
        public static UiResourceStore Instance
        {
            get { return instance; }
        }

        /// <summary>Gets the border of the view's panels.</summary>
        public Brush BorderColor { get; private set; }

        /// <summary>Gets the background of the table canvas.</summary>
        public Brush CanvasBackgroundColor { get; private set; }

        /// <summary>Gets the colour of the start page texts.</summary>
        public Brush TextColor { get; private set; }

        /// <summary>Gets the colour of the lines joining the start page images.</summary>
        public Brush ImageLineBorderColor { get; private set; }

        /// <summary>Gets the heading of the start page.</summary>
        public string Content
        {
            get { return SR.GetString("DataDesignViewStartPageContent", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the first line of the files text.</summary>
        public string Line1
        {
            get { return SR.GetString("DataDesignViewStartPageLine1", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the second line of the files text.</summary>
        public string Line2
        {
            get { return SR.GetString("DataDesignViewStartPageLine2", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the first line of the databases text.</summary>
        public string Line3
        {
            get { return SR.GetString("DataDesignViewStartPageLine3", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the second line of the databases text.</summary>
        public string Line4
        {
            get { return SR.GetString("DataDesignViewStartPageLine4", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the web services text.</summary>
        public string Line5
        {
            get { return SR.GetString("DataDesignViewStartPageLine5", CultureInfo.CurrentUICulture); }
        }

        /// <summary>Gets the online services text.</summary>
        public string Line6
        {
            get { return SR.GetString("DataDesignViewStartPageLine6", CultureInfo.CurrentUICulture); }
        }

        private static Brush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
