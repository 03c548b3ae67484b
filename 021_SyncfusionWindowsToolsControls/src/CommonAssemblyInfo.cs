using System;
using System.Reflection;

[assembly: AssemblyCompany("Syncfusion Inc.")]
[assembly: AssemblyProduct("Essential Tools for WPF")]
[assembly: AssemblyCopyright("Copyright Syncfusion Inc. 2001 - 2020")]
[assembly: AssemblyTrademark("Syncfusion Inc.")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("4.104.0.84")]
[assembly: AssemblyFileVersion("4.104.0.84")]
[assembly: AssemblyInformationalVersion("v?0.0.0.0?/98185160cf7384d9663a2cbaaecf93f70e553493fe42cb")]
[assembly: CLSCompliant(true)]
