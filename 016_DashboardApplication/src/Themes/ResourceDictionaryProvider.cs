using System;
using System.Windows;

namespace DashboardApplication.Themes
{
    /// <summary>
    /// The designer's style dictionary (Themes/Styles.xaml), loaded once for the menus built in
    /// code.
    /// </summary>
    public static class ResourceDictionaryProvider
    {
        private static ResourceDictionary designerDictionary;

        public static ResourceDictionary DeignerDictionary
        {
            get
            {
                return designerDictionary ?? (designerDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Themes/Styles.xaml") });
            }
        }
    }
}
