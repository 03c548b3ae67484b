/*
 * Backs the property panel of a dashboard image control. SetImageCommand opens a file picker
 * limited to common image formats; a chosen file is checked, read into memory, decoded and
 * assigned to DashboardImage with its path. The control is then marked configured and set to
 * ignore the master filter.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using System.IO;
using System.Windows.Media.Imaging;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    /// <summary>
    /// class ImagePropertiesViewModel
    /// </summary>
    public class ImagePropertiesViewModel : ViewModelBase
    {
        #region [Public Properties]
        public RelayCommand SetImageCommand { get; set; }
        DashboardImage _dashboardImage;
        /// <summary>
        /// Gets or sets Dashboard Image
        /// </summary>
        public DashboardImage DashboardImage
        {
            get { return _dashboardImage; }
            set { _dashboardImage = value;
                this.OnPropertyChanged("DashboardImage");
            }
        }
        DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set
            {
                _controlsContainer = value;
                this.OnPropertyChanged("ControlsContainer");
            }
        }
        /// <summary>
        /// Path of the last image loaded through the dialog, set only after the image has been read
        /// and assigned.
        /// </summary>
        string _filePath;
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }
        #endregion [Public Properties]
        #region [Constructor]
        public ImagePropertiesViewModel()
        {
             SetImageCommand = new RelayCommand(BrowseImage);
        }
        #endregion [Constructor]
        #region [Methods]
        void BrowseImage(object sender)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                AddExtension = true,
                DefaultExt = "png",
                Filter = "Image files (*.bmp, *.jpg, *.jpeg, *.gif,*.emf,*.jfif,*.jpe,*.png,*.rle,*.tif,*.tiff,*.wmf,*.dib,*.ico)"
                    + "|*.bmp;*.jpg;*.jpeg;*.gif;*.emf;*.jfif;*.jpe;*.png;*.rle;*.tif;*.tiff;*.wmf;*.dib;*.ico"
            };

            // ShowDialog returns a nullable bool; cancelling gives false or null, and nothing
            // changes.
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                string imagePath = openFileDialog.FileName;
                // These checks run before any read; each shows an alert and leaves the image
                // unchanged.
                if (string.IsNullOrEmpty(imagePath))
                {
                    AlertBox.Show("Image path should not be empty.");
                    return;
                }
                if (!File.Exists(imagePath))
                {
                    AlertBox.Show("Given path does not exist.");
                    return;
                }
                // Decoding from an in-memory copy means the bitmap does not keep the file open
                // after loading.
                byte[] imageBytes = File.ReadAllBytes(imagePath);
                DashboardImage.Path = openFileDialog.FileName;
                DashboardImage.Source = byteArrayToImage(imageBytes);
                DashboardImage.IsControlConfigured = true;
                DashboardImage.IgnoreMasterFilter = true;
                FilePath = imagePath;
            }
        }
        /// <summary>
        /// CacheOption OnLoad makes EndInit decode the whole stream at once, which is what lets the
        /// using block dispose the stream before the image is ever drawn; without it the bitmap
        /// would later read from a closed stream.
        /// </summary>
        internal static BitmapImage byteArrayToImage(byte[] byteArrayIn)
        {
            using (MemoryStream memoryStream = new MemoryStream(byteArrayIn))
            {
                BitmapImage result = new BitmapImage();
                result.BeginInit();
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = memoryStream;
                result.EndInit();
                return result;
            }
        }
        #endregion [Methods]
    }
}
