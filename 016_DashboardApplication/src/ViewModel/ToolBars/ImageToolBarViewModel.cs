/*
 * Backs the image tool bar. Its browse command opens a file dialog filtered to image types and
 * checks that the chosen file exists. It then reads the file's bytes, decodes them into a bitmap,
 * and sets the image's Path, Source, Stretch and IsControlConfigured. Image must be assigned
 * before browsing, because the chosen file is written into it without a null check.
 */
namespace DashboardApplication.ViewModel.ToolBars
{
    #region Namespaces

    using DashboardApplication.CustomControls;
    using DashboardApplication.Modules.Controls;
    using Microsoft.Win32;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    #endregion

    public class ImageToolBarViewModel : ViewModelBase
    {
        #region Private Members

        DashboardImage image;

        #endregion

        #region Constructors

        public ImageToolBarViewModel()
            : base()
        {
            // Routes the browse button's command to BrowseImage. The command parameter is not
            // used.
            this.BrowseButtonClickCommand = new Helpers.RelayCommand(BrowseButton_Click);
        }

        #endregion

        #region Public Properties

        public Helpers.RelayCommand BrowseButtonClickCommand { get; set; }
        public DashboardImage Image
        {
            get
            {
                return this.image;
            }

            set
            {
                this.image = value;
                this.OnPropertyChanged("Image");
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Browses the image.source
        /// </summary>
        public void BrowseImage()
        {
            OpenFileDialog imageFileDialog = new OpenFileDialog()
            {
                AddExtension = true,
                DefaultExt = "png",
                Filter = "Image files (*.bmp, *.jpg, *.jpeg, *.gif,*.emf,*.jfif,*.jpe,*.png,*.rle,*.tif,*.tiff,*.wmf,*.dib,*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.emf;*.jfif;*.jpe;*.png;*.rle;*.tif;*.tiff;*.wmf;*.dib;*.ico",
            };

            // Cancelling the dialog leaves the image unchanged.
            if (imageFileDialog.ShowDialog().Value == true)
            {
                string imgPath = imageFileDialog.FileName;
                // An empty path or a file that no longer exists shows a warning and leaves the
                // image unchanged.
                if (string.IsNullOrEmpty(imgPath))
                {
                    CustomControls.AlertBox.Show("Image path should not be empty.", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (!File.Exists(imgPath))
                {
                    CustomControls.AlertBox.Show("Given path does not exist.", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // The whole file is read into memory, so the decoded image does not depend on
                    // the file staying in place.
                    var imageByteArray = System.IO.File.ReadAllBytes(imgPath);
                    Image.Path = imageFileDialog.FileName;
                    // Source is decoded from the bytes read above. Stretch and the configured flag
                    // are set only after Path and Source are in place.
                    Image.Source = byteArrayToImage(imageByteArray);
                    this.Image.Stretch = System.Windows.Media.Stretch.UniformToFill;
                    Image.IsControlConfigured = true;
                }
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Gets the bitmap image from byte array.
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <returns></returns>
        internal static BitmapImage byteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is disposed when this block ends, right after the bitmap is built from
            // it.
            using (MemoryStream ms = new MemoryStream(byteArrayIn))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad makes EndInit decode the whole stream at once. The returned bitmap
                // therefore stays usable after the MemoryStream is disposed; without it, the
                // bitmap would later read a closed stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                return image;
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// The sender is ignored; every call opens the dialog again.
        /// </summary>
        private void BrowseButton_Click(object sender)
        {
            this.BrowseImage();
        }

        #endregion
    }
}
