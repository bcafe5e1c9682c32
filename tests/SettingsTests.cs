/*
 * Checks NowPlayingWebExportPluginSettings against a throwaway config file. The constructor writes
 * a config that declares the NowPlayingWebExport section by type and gives it seven distinct
 * attribute values. Open maps a new Configuration onto that file on each call, so a second Open
 * shows only what reached the disk.
 */
using System.Configuration;
using System.IO;
using PELMEVEL.ServerPlugins;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A random name gives each test instance its own file, so a saved change cannot leak into
        /// another test.
        /// </summary>
        private readonly string configPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".config");

        public SettingsTests()
        {
            File.WriteAllText(configPath, "<configuration><configSections><section name=\"NowPlayingWebExport\" type=\"PELMEVEL.ServerPlugins.NowPlayingWebExportPluginSettings, PELMEVELServerPlugins\" /></configSections>"
                + "<NowPlayingWebExport TemplateFilename=\"t\" OutputFilename=\"o\" SaveAs=\"s\" FTPServer=\"fs\" FTPUsername=\"fu\" FTPPassword=\"fp\" FTPDirectory=\"fd\" /></configuration>");
        }

        private Configuration Open()
        {
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
        }

        private static NowPlayingWebExportPluginSettings Section(Configuration configuration)
        {
            return (NowPlayingWebExportPluginSettings)configuration.GetSection("NowPlayingWebExport");
        }

        [Fact]
        public void ReadsEachAttributeUnderItsOwnName()
        {
            NowPlayingWebExportPluginSettings settings = Section(Open());
            // Distinct values show that each property reads its own attribute and no two are
            // swapped.
            Assert.Equal(new[] { "t", "o", "s", "fs", "fu", "fp", "fd" }, new[] { settings.TemplateFilename, settings.OutputFilename, settings.SaveAs, settings.FTPServer, settings.FTPUsername, settings.FTPPassword, settings.FTPDirectory });
        }

        [Fact]
        public void UnsavedValueDoesNotReachTheFile()
        {
            // The change lives only in that Configuration object and is dropped with it, so a
            // fresh Open still reads "fs".
            Section(Open()).FTPServer = "unsaved";
            Assert.Equal("fs", Section(Open()).FTPServer);
        }

        [Fact]
        public void SavedValueReachesTheFile()
        {
            Configuration configuration = Open();
            Section(configuration).FTPServer = "saved";
            // Save writes the changed attribute back to configPath, where the next Open finds it.
            configuration.Save();
            Assert.Equal("saved", Section(Open()).FTPServer);
        }
    }
}
