using DashboardApplication.Model;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using System;
using System.Windows;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication;
using System.Security.Permissions;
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
    Files,
    Root
  }
}
