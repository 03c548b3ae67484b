/*
 * Resolves an image for the element name passed as the converter parameter and ignores the bound
 * value. When a custom branding file exists in the application folder, the four known logo names
 * load from image files beside it. Otherwise, or for any other name, the image is decoded from the
 * first embedded resource under DashboardApplication.Resources whose name contains the element
 * name.
 */
using System;
using System.Linq;
using DashboardApplication.Properties;
using DashboardApplication.CustomControls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Threading;
using System.IO;
namespace DashboardApplication.Converter
{
    public class EmbeddedResourceToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Without an element name there is nothing to look up.
            if (parameter == null)
                return null;
            BitmapFrame decodedBitmapStream = null;
            string elementName = parameter.ToString();

            // Only the existence of the branding XML is checked; its contents are not read here.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "CustomBranding\\BrandingText.xml"))
            {
                try
                {
                    // A name not handled by this switch falls through to the embedded resources
                    // even when branding is present.
                    switch (elementName)
                    {
                        case "CompanyLogo":
                            return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "CustomBranding\\Windows-CompanyLogo-220x49.png"));
                        case "UrlLogo":
                            return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "CustomBranding\\Windows-UrlLogo-100x25.png"));
                        case "TitleLogo":
                            return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "CustomBranding\\Windows-TitleLogo-16x16.png"));
                        case "AppLogo":
                            return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "CustomBranding\\Windows-AppLogo-16x16.ico"));
                    }
                }
                catch (Exception ex)
                {
                    // A failure to load a branding image is logged and reported in an alert box,
                    // and then the embedded resources are tried instead.
                    ExceptionLog.WriteExceptionLog(ex, string.Empty, "Convert", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\Converter\\EmbeddedResourceToImageConverter.cs", 46);
                    AlertBox.Show(ex.Message, MessageBoxButton.OK,
                                                MessageBoxImage.Error,
                                                MessageBoxResult.OK,
                                                MessageBoxOptions.None);
                }
                
            }
            // Resource names are filtered by a case-insensitive prefix, but the element name is
            // matched as a case-sensitive substring, so the first match in manifest order wins.
            // With no resources under the prefix, the result is null.
            var streamNames = GetType().Assembly.GetManifestResourceNames().Where(s => s.StartsWith("DashboardApplication.Resources", StringComparison.OrdinalIgnoreCase));
            if (streamNames.Count() > 0)
            {
                var resourceStream = GetType().Assembly.GetManifestResourceStream(streamNames.FirstOrDefault(s => s.Contains(elementName)).ToString());
                decodedBitmapStream = resourceStream != null ? BitmapFrame.Create(resourceStream) : null;
            }
            return decodedBitmapStream;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }


    }
}
