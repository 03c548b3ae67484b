/*
 * Holds the SSL choice and the window-state flags for the configuration window, and applies the
 * choice to Web.config. The constructor binds the save, cancel, minimize, restore and maximize
 * commands at class level on Button. Every flag setter raises PropertyChanged, and the window
 * reacts to the window-state names, so a handler asks for a window action just by setting a flag.
 * Saving rewrites the service's endpoints: it drops the existing secure and plain web endpoints,
 * appends the one that matches SslEnabled, and switches the metadata endpoint's binding to match.
 * It then writes the file back and asks for the window to close.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Syncfusion.DashboardService.Configuration.Commands;
using Syncfusion.DashboardService.Configuration.CustomControl;
using Syncfusion.DashboardService.Configuration.Properties;

namespace Syncfusion.DashboardService.Configuration
{
    public class ConfigurationWindowViewModel : INotifyPropertyChanged
    {
        private bool sslEnabled = false;
        private bool sslDisabled = false;
        private bool isWindowClose = false;
        private bool isWindowMinimize = false;
        private bool isWindowMaximize = false;
        private bool isWindowRestore = false;

        public ConfigurationWindowViewModel()
        {
            // Class-level bindings apply to every Button in the application, not only to those in
            // this window. Any button that issues one of these commands reaches this instance's
            // handlers.
            CommandManager.RegisterClassCommandBinding(
               typeof(System.Windows.Controls.Button),
                new CommandBinding(ConfigurationCommands.SaveConfiguration, SaveConfiguration));

            CommandManager.RegisterClassCommandBinding(
            typeof(System.Windows.Controls.Button),
               new CommandBinding(ConfigurationCommands.CancelClick, CancelClick));

            CommandManager.RegisterClassCommandBinding(
                  typeof(System.Windows.Controls.Button),
                  new CommandBinding(ConfigurationCommands.MinimizeWindow, MinimizeClick));

            CommandManager.RegisterClassCommandBinding(
                 typeof(System.Windows.Controls.Button),
                 new CommandBinding(ConfigurationCommands.RestoreWindow, RestoreClick));

            CommandManager.RegisterClassCommandBinding(
                typeof(System.Windows.Controls.Button),
                new CommandBinding(ConfigurationCommands.MaximizeWindow, MaximizeClick));

        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool SslEnabled
        {
            get
            {
                return sslEnabled;
            }

            set
            {
                sslEnabled = value;
                OnPropertyChanged("SslEnabled");
            }
        }

        /// <summary>
        /// The window sets this alongside SslEnabled, but saving reads only SslEnabled.
        /// </summary>
        public bool SslDisabled
        {
            get
            {
                return sslDisabled;
            }

            set
            {
                sslDisabled = value;
                OnPropertyChanged("SslDisabled");
            }
        }

        /// <summary>
        /// The setter raises the notification even when the value does not change, so setting true
        /// again still closes the window. The same holds for the other flags, which are never set
        /// back to false.
        /// </summary>
        public bool IsWindowClose
        {
            get
            {
                return isWindowClose;
            }

            set
            {
                isWindowClose = value;
                OnPropertyChanged("IsWindowClose");
            }
        }

        public bool IsWindowMinimize
        {
            get
            {
                return isWindowMinimize;
            }

            set
            {
                isWindowMinimize = value;
                OnPropertyChanged("IsWindowMinimize");
            }
        }

        public bool IsWindowMaximize
        {
            get
            {
                return isWindowMaximize;
            }

            set
            {
                isWindowMaximize = value;
                OnPropertyChanged("IsWindowMaximize");
            }
        }

        public bool IsWindowRestore
        {
            get
            {
                return isWindowRestore;
            }

            set
            {
                isWindowRestore = value;
                OnPropertyChanged("IsWindowRestore");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when there is a subscriber. The name passed must match the
        /// property name exactly, because the window compares names with Equals.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Changes the binding attribute of the metadata endpoint. It does nothing when no such
        /// endpoint was found or when the endpoint has no binding attribute.
        /// </summary>
        private static void SetMexEndpoint(XmlNode mexNode, string value)
        {
            if (mexNode != null && mexNode.Attributes["binding"] != null)
            {
                mexNode.Attributes["binding"].Value = value;
            }
        }

        /// <summary>
        /// Endpoint markup appended when SSL is enabled. Its bindingConfiguration value is the one
        /// that the window and SaveConfiguration look for to detect and remove the secure endpoint.
        /// </summary>
        private string sslTag = "<endpoint address=\"\" behaviorConfiguration=\"corsSupport\" bindingConfiguration=\"SecureWebBindingConfiguration\" binding=\"webHttpBinding\" contract=\"Syncfusion.DashboardService.IDashboardService\"> </endpoint>";
        /// <summary>
        /// Plain web counterpart of sslTag. It is found for removal by its WebBindingConfiguration
        /// value.
        /// </summary>
        private string webTag = " <endpoint address=\"\" behaviorConfiguration=\"corsSupport\" bindingConfiguration=\"WebBindingConfiguration\" binding=\"webHttpBinding\" contract=\"Syncfusion.DashboardService.IDashboardService\" />";

        [SuppressMessage(
            "Microsoft.Performance",
            "CA1800:DoNotCastUnnecessarily",
            Justification = "reviewed")]
        private void SaveConfiguration(object sender, ExecutedRoutedEventArgs e)
        {
            // Without the file there is nothing to edit, so an alert is shown and the window stays
            // open.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Web.config"))
            {
                AlertBox.Show(Resources.ConfigurationWindow_Alert_Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                return;
            }

            try
            {
                XmlDocument document = new XmlDocument();
                // External DTDs or entities are not fetched while the file loads.
                document.XmlResolver = null;
                document.Load(AppDomain.CurrentDomain.BaseDirectory + "Web.config");

                XmlNode serviceNode = document.SelectSingleNode("/configuration/system.serviceModel/services/service");

                XmlNode secureNode = null;
                XmlNode webNode = null;
                XmlNode mexNode = null;

                // Only the first secure endpoint is removed. The loop stops right after
                // RemoveChild, so the changed child list is not enumerated any further.
                foreach (object item in serviceNode.ChildNodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node.Attributes != null && node.Attributes["bindingConfiguration"] != null && node.Attributes["bindingConfiguration"].Value == "SecureWebBindingConfiguration")
                    {
                        secureNode = item as XmlNode;
                        if(secureNode == null)
                        {
                            break;
                        }
                        secureNode.ParentNode.RemoveChild(secureNode);
                        break;
                    }
                }

                //services-->service-->endpoint -->Contract-->IMetadataExchange
                foreach (object item in serviceNode.ChildNodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node.Attributes != null && node.Attributes["contract"] != null && node.Attributes["contract"].Value == "IMetadataExchange")
                    {
                        mexNode = node;
                        break;
                    }
                }

                //services-->service-->endpoint -->bindingConfiguration
                foreach (object item in serviceNode.ChildNodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node.Attributes != null && node.Attributes["bindingConfiguration"] != null && node.Attributes["bindingConfiguration"].Value == "WebBindingConfiguration")
                    {
                        webNode = item as XmlNode;
                        if (webNode == null)
                        {
                            break;
                        }
                        webNode.ParentNode.RemoveChild(webNode);
                        break;
                    }
                }
                
                // Example: a file holding the plain web endpoint and a metadata endpoint bound to
                // mexHttpBinding is saved with SslEnabled true. The plain endpoint is removed, the
                // secure endpoint is appended as the service's last child, and the metadata
                // binding becomes mexHttpsBinding.
                if (SslEnabled)
                {
                    XmlDocumentFragment documentFragment = document.CreateDocumentFragment();
                    documentFragment.InnerXml = sslTag;
                    serviceNode.AppendChild(documentFragment);
                    SetMexEndpoint(mexNode, "mexHttpsBinding");
                }
                else
                {
                    XmlDocumentFragment documentFragment = document.CreateDocumentFragment();
                    documentFragment.InnerXml = webTag;

                    serviceNode.AppendChild(documentFragment);
                    SetMexEndpoint(mexNode, "mexHttpBinding");
                }     

                // Closing is requested only after the file has been written back successfully.
                document.Save(AppDomain.CurrentDomain.BaseDirectory + "web.config");
                IsWindowClose = true;
            }
            catch (Exception ex)
            {
                // The message is shown and the exception is rethrown, so the window stays open and
                // the failure leaves the command handler.
                MessageBox.Show(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Closes without touching Web.config.
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            IsWindowClose = true;
        }


        private void MinimizeClick(object sender, RoutedEventArgs e)
        {
            IsWindowMinimize = true;
        }

        private void RestoreClick(object sender, RoutedEventArgs e)
        {
            IsWindowRestore = true;
        }

        private void MaximizeClick(object sender, RoutedEventArgs e)
        {
            IsWindowMaximize = true;
        }
    }
}
