using DashboardApplication.Model;
using DashboardApplication.Modules;
using DashboardApplication.Modules.CollectionManager.ViewModel;
using DashboardApplication.Modules.CommandManager.Commands;
using DashboardApplication.Modules.Commands;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.Controls.Base;
using DashboardApplication.Modules.Controls.Pagers;
using DashboardApplication.Modules.Controls.WidgetElements;
using DashboardApplication.Modules.Helper;
using DashboardApplication.Modules.Layout;
using DashboardApplication.Modules.Layout.ViewModel;
using DashboardApplication.Modules.ServiceProxy;
using DashboardApplication.Modules.ServiceProxy.DashboardServices;
using DashboardApplication.Modules.SchemaDesigner.ViewModel;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Enums;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.SchemaDesigner;
using System;
using System.Windows;
using DashboardApplication.Modules.Controls.ViewModel;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication;
using System.Security.Permissions;
using Syncfusion.Dashboard.Drawing;
using Dashboard_Application.Modules.Controls.ViewModel;
using DashboardApplication.Modules.Controls.WidgetElements.ViewModel;
using Syncfusion.UI.Xaml.Maps;
using DashboardApplication.ViewModel.Helpers;
using Syncfusion.Dashboard.Base.Interface;
using DashboardApplication.ViewModel.DataConnection;

namespace DashboardApplication.DesignLayout.ViewModel
{
  /// <summary>
  /// Enum of DIP Authentication Types
  /// </summary>
  public enum DIPAuthenticationType
  {
    /// <summary>
    /// When using Http Basic Authentication
    /// </summary>
    HttpBasic=0,

    /// <summary>
    /// When using No Authentication
    /// </summary>
    NoAuthentication=1
  }

  /// <summary>
  /// Enum of Server Explorer Types
  /// </summary>
  public enum ServerExplorerType
  {
    /// <summary>
    /// This represents Dashboard Server Explorer
    /// </summary>
    DashboardServer=0,

    /// <summary>
    /// This represents DIP Server Explorer
    /// </summary>
    DipServer=1
  }

  /// <summary>
  /// Kinds of node shown in the server explorer tree. Singular and plural members are distinct, for
  /// example Dashboard and Dashboards.
  /// </summary>
  public enum ServerNode
  {
    DashboardServer,
    DsServer,
    Categories,
    Dashboards,
    Dashboard,
    Widgets,
    Widget,
    DataSources,
    Datasource,
    DataIntegrationPlatformServer,
    DIPServer,
    DataFlow,
    Connection,
    File,
    Files
  }
}
