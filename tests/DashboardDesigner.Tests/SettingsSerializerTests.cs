/*
 * Checks that each settings file the designer writes reads back with the same values: the culture
 * file, the service settings, the preview settings, and a connection string shared with the
 * engine. xUnit builds a new instance for each test, so each test gets its own temp folder, which
 * the constructor creates and Dispose deletes. The tests also check the fallbacks: a missing
 * preview file gives Window mode, and a cut-off service file gives empty settings.
 */
using System;
using System.IO;
using DashboardApplication;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// The designer's settings files: what it writes, it reads back.
    /// </summary>
    public class SettingsSerializerTests : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DashboardDesignerTests" + Guid.NewGuid().ToString("N"));

        public SettingsSerializerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The true flag deletes the folder recursively, removing the files the test wrote;
            // without it Delete throws because the folder is not empty.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CultureIsStoredEncryptedAndReadBackAsTheCultureName()
        {
            // As the app preferences window saves the chosen language and App_Startup reads it.
            string path = Path.Combine(folder, "Dashboard_Culture_Info.dat");
            CultureSerializer writer = new CultureSerializer();
            // WrapCultureData must run first: it fills CultureSettings, which the static Serialize
            // then writes.
            writer.WrapCultureData("fr-FR");
            CultureSerializer.Serialize(writer.CultureSettings, path);

            // The culture name must not appear as plain text anywhere in the file.
            Assert.DoesNotContain("fr-FR", File.ReadAllText(path));
            // A fresh serializer reads the file, so the name comes from disk and not from the
            // writer's state.
            Assert.Equal("fr-FR", new CultureSerializer().Deserialize(path).CultureName);
        }

        [Fact]
        public void ServiceSettingsKeepTheDesignerInstances()
        {
            // As the designer records the service it started and each designer that shares it.
            string path = Path.Combine(folder, "DashboardServiceSettings.xml");
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            DashboardServicePreviewSettings settings = new DashboardServicePreviewSettings { ProcessId = 4242, ServiceUrl = "http://localhost:9000/DashboardService.svc", ViewerUrl = "http://localhost:9001/" };
            settings.DashboardServiceInstances.Add(first);
            settings.DashboardServiceInstances.Add(second);
            DashboardServiceSerialization.Serialize(settings, path);

            DashboardServicePreviewSettings read = DashboardServiceSerialization.Deserialize(path);
            Assert.Equal(4242, read.ProcessId);
            Assert.Equal(settings.ServiceUrl, read.ServiceUrl);
            Assert.Equal(settings.ViewerUrl, read.ViewerUrl);
            // Assert.Equal on sequences also compares order, so the two instances must come back
            // in the order they were added.
            Assert.Equal(new[] { first, second }, read.DashboardServiceInstances);
        }

        [Fact]
        public void PreviewSettingsAreReadBackAsSaved()
        {
            // As the preview settings window saves where the dashboards are previewed.
            string path = Path.Combine(folder, "PreviewSettings.xml");
            PreviewSettingSerializer.Serialize(new PreviewSettings { IsServiceConfigured = true, PreviewMode = PreviewMode.Browser, ServiceUrl = "http://localhost:9000/DashboardService.svc" }, path);

            PreviewSettings read = PreviewSettingSerializer.Deserialize(path);
            Assert.True(read.IsServiceConfigured);
            Assert.Equal(PreviewMode.Browser, read.PreviewMode);
            Assert.Equal("http://localhost:9000/DashboardService.svc", read.ServiceUrl);
            // The folder is new, so this file never exists; reading it must give default settings
            // in Window mode, not an exception.
            Assert.Equal(PreviewMode.Window, PreviewSettingSerializer.Deserialize(Path.Combine(folder, "missing.xml")).PreviewMode);
        }

        [Fact]
        public void BrokenServiceSettingsFileGivesEmptySettings()
        {
            string path = Path.Combine(folder, "broken.xml");
            // The XML stops inside the ProcessId element, so the file can't be parsed.
            File.WriteAllText(path, "<DashboardServicePreviewSettings><ProcessId>");
            DashboardServicePreviewSettings read = DashboardServiceSerialization.Deserialize(path);
            Assert.Null(read.ServiceUrl);
            // Even after the failed read, the instance list is an empty collection and not null.
            Assert.Empty(read.DashboardServiceInstances);
        }

        [Fact]
        public void ConnectionStringTheDesignerEncryptsIsReadByTheEngine()
        {
            // The package keeps each data source's connection string encrypted; the core's engine
            // that the dashboard service runs decrypts it.
            const string connectionString = "Data Source=127.0.0.1;Initial Catalog=dashboard;User ID=dashboard;Password=dashboard";
            // NotEqual only shows the stored value differs; the round trip through the engine's
            // decrypt shows both sides agree.
            string stored = DashboardSerializer.EncryptConnectionString(connectionString);
            Assert.NotEqual(connectionString, stored);
            Assert.Equal(connectionString, RelationalEngine.DecryptConnectionString(stored));
        }
    }
}
