/*
 * Loads the assembly's Generic.xaml dictionary on first use and hands the same instance to every
 * later caller.
 */
namespace DashboardConnectionSwitcher.Themes
{
    using System;
    using System.Windows;

    /// <summary>
    /// Gives code access to the styles of Themes/Generic.xaml.
    /// </summary>
    public static class ResourceDictionaryProvider
    {
        private static ResourceDictionary deignerDictionary;

        public static ResourceDictionary DeignerDictionary
        {
            get
            {
                // The first read creates and caches the dictionary; later reads return the cached
                // one.
                return deignerDictionary ?? (deignerDictionary = new ResourceDictionary { Source = new Uri("/DashboardConnectionSwitcher;component/Themes/Generic.xaml", UriKind.Relative) });
            }
        }
    }
}
