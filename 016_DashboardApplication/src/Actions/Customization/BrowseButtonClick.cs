/*
 * Lets the user pick an image file and sets it as the card's background. Invoke shows an open-file
 * dialog filtered to common image types. On confirmation it loads the file into a BitmapImage,
 * re-encodes it as JPEG through BufferFromImage and Base64-encodes the bytes. It then stores the
 * result in a new image-type BackgroundProperties on the target's card view model.
 */
using System;

using System.IO;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Imaging;

using DashboardApplication.Html.ModelClasses;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views.Customization;

using Microsoft.Win32;

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;

namespace DashboardApplication.Actions.Customization
{
    public class BrowseButtonClick : TargetedTriggerAction<Views.Customization.EjCardProperties>
    {

        #region Helpers
        /// <summary>
        /// Re-encodes the loaded bitmap as a single JPEG frame, so the stored bytes are JPEG
        /// whatever format the source file had.
        /// </summary>
        internal static byte[] BufferFromImage(BitmapImage imageSource)
        {
            var encoder = new JpegBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(imageSource));

            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                
                return ms.ToArray();
            }
            
        }
        #endregion
        protected override void Invoke(object parameter)
        {
            var openFileDlg = new OpenFileDialog
                                  {
                                      Filter =
                                          "Image files (*.bmp, *.jpg, *.jpeg, *.gif,*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All Files (*.*)|*.*",

                                  };


            var result = openFileDlg.ShowDialog();

            // ShowDialog returns a nullable bool, and only an explicit true (OK) goes on;
            // cancelling or closing the dialog leaves the background unchanged.
            if (result == true)
            {
                var imagestr = Convert.ToBase64String(BufferFromImage(new BitmapImage(new Uri(openFileDlg.FileName, UriKind.RelativeOrAbsolute))));

                BackgroundProperties bgProperty = new BackgroundProperties
                                                      {
                                                          PropertyType = "image",
                                                          ImageSource = imagestr,
                                                          Opacity = "1"
                                                      };

                // Replaces the whole background object rather than editing its fields.
                Target.ViewModel.EjCard.CardBGProperties = bgProperty;


            }



        }
    }
}
