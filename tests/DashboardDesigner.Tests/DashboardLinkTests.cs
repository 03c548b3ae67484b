using DashboardApplication.Modules.Controls;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A widget's dashboard link as a copy of the widget takes it (DashboardLink.Clone, called by each widget's Clone).
    /// </summary>
    public class DashboardLinkTests
    {
        [Fact]
        public void CopiedLinkKeepsTheDashboardOfThePackageItLinksTo()
        {
            // A link to the second dashboard of a package: the package's path and that dashboard's id.
            var link = new DashboardLink { ReportUrlPath = @"C:\Reports\Sales.sydx", ReportDisplayName = "Sales", IsReportLinked = true, ReportUniqueName = "3f2a9c1e" };

            var copy = (DashboardLink)link.Clone();

            Assert.Equal(@"C:\Reports\Sales.sydx", copy.ReportUrlPath);
            Assert.Equal("3f2a9c1e", copy.ReportUniqueName);
        }

        [Fact]
        public void ParametersAddedToACopiedLinkLeaveTheSourceLinkAsItWas()
        {
            var link = new DashboardLink { ReportUrlPath = @"C:\Reports\Sales.sydx", IsReportLinked = true };
            link.PassingParameters.Add("Region");

            var copy = (DashboardLink)link.Clone();
            copy.PassingParameters.Add("Year");

            Assert.Equal(new[] { "Region" }, link.PassingParameters);
            Assert.Equal(new[] { "Region", "Year" }, copy.PassingParameters);
        }
    }
}
