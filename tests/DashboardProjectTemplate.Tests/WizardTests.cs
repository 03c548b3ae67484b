using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using DashboardProjectTemplate;
using Microsoft.VisualStudio.TemplateWizard;
using Xunit;

namespace DashboardProjectTemplate.Tests
{
    /// <summary>
    /// The parts of the wizard's run that load without WPF or Visual Studio: the feature snippets
    /// RunFinished writes into the generated view and controller, and the cancel of a run whose
    /// dialog was closed. The layout edit and the template names can't be run here: their methods
    /// name WPF's MessageBox, which Mono can't load. The wizard keeps its choices in static fields,
    /// so the tests share one class and run in turn.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private readonly string projectPath = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(projectPath))
                Directory.Delete(projectPath, true);
        }

        private string Read(string file)
        {
            return File.ReadAllText(Path.Combine(projectPath, file));
        }

        [Fact]
        public void SelectedFeaturesApplyTheirSnippetsForTheLanguageAndUnusedMarkersGo()
        {
            Directory.CreateDirectory(Path.Combine(projectPath, "Views", "Home"));
            Directory.CreateDirectory(Path.Combine(projectPath, "Controllers"));
            File.WriteAllText(Path.Combine(projectPath, "Views/Home/Index.cshtml"), "<!--viewer--><!--filter-->");
            File.WriteAllText(Path.Combine(projectPath, "Controllers/HomeController.cs"), "//action");
            var features = XDocument.Parse(
                "<SampleSetting>" +
                "<Feature name='Viewer'><View><FindAndReplace language='1' FindString='&lt;!--viewer--&gt;'><ReplaceString>cs-view</ReplaceString></FindAndReplace>" +
                "<FindAndReplace language='2' FindString='&lt;!--viewer--&gt;'><ReplaceString>vb-view</ReplaceString></FindAndReplace></View>" +
                "<Controller><FindAndReplace language='1' FindString='//action'><ReplaceString>return View();</ReplaceString></FindAndReplace></Controller></Feature>" +
                "<Feature name='Filter'><View><FindAndReplace language='1' FindString='&lt;!--filter--&gt;'><ReplaceString>filter</ReplaceString></FindAndReplace></View></Feature>" +
                "</SampleSetting>");
            ProjectConfigurator.selctedFeatures = new List<string> { "viewer" };

            new IWizardImplementation().AddFeatures(features, 1, Path.Combine(projectPath, "Views/Home/Index.cshtml"), Path.Combine(projectPath, "Controllers/HomeController.cs"));

            Assert.Equal("cs-view", Read("Views/Home/Index.cshtml"));
            Assert.Equal("return View();", Read("Controllers/HomeController.cs"));
        }

        [Fact]
        public void TemplateItemsAreCancelledWhenTheDialogWasClosed()
        {
            IWizardImplementation.customMessage = "CloseApp";
            Assert.Throws<WizardCancelledException>(() => new IWizardImplementation().ShouldAddProjectItem("Index.cshtml"));
            IWizardImplementation.customMessage = "dashboard";
            Assert.True(new IWizardImplementation().ShouldAddProjectItem("Index.cshtml"));
        }
    }
}
