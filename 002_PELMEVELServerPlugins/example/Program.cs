using System;
using System.Configuration;

namespace PELMEVEL.ServerPlugins.Example
{
    /// <summary>
    /// Does the part of the server that loads the plug-in: reads the settings section from
    /// App.config and prints it. Given one argument, it saves that as OutputFilename first.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            NowPlayingWebExportPluginSettings settings = (NowPlayingWebExportPluginSettings)configuration.GetSection("NowPlayingWebExport");
            if (args.Length == 1)
            {
                settings.OutputFilename = args[0];
                configuration.Save();
            }
            Console.WriteLine("TemplateFilename: " + settings.TemplateFilename);
            Console.WriteLine("OutputFilename: " + settings.OutputFilename);
            Console.WriteLine("SaveAs: " + settings.SaveAs);
            Console.WriteLine("FTPServer: " + settings.FTPServer);
            Console.WriteLine("FTPUsername: " + settings.FTPUsername);
            Console.WriteLine("FTPPassword: " + settings.FTPPassword);
            Console.WriteLine("FTPDirectory: " + settings.FTPDirectory);
        }
    }
}
