/*
 * Defines a configuration section with seven string attributes that are read from and written to
 * the application config through the ConfigurationSection base-class indexer. Each property's
 * ConfigurationProperty attribute and its accessors use the same name as the key, so the two
 * strings must be changed together.
 */
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using log4net;

namespace PELMEVEL.ServerPlugins
{
    /// <summary>
    /// Configuration settings for the Now Playing web export
    /// </summary>
    public class NowPlayingWebExportPluginSettings : ConfigurationSection
    {
        [ConfigurationProperty("TemplateFilename")]
        public string TemplateFilename 
        { 
            // The getter casts the stored value to string. The setter changes the section in
            // memory, and the change is persisted only when the owning Configuration is saved.
            get { return (string)this["TemplateFilename"]; }
            set { this["TemplateFilename"] = value; }
        }

	    [ConfigurationProperty("OutputFilename")]
        public string OutputFilename 
        { 
            get { return (string)this["OutputFilename"]; }
            set { this["OutputFilename"] = value; }
        }

        [ConfigurationProperty("SaveAs")]
        public string SaveAs 
        { 
            get { return (string)this["SaveAs"]; }
            set { this["SaveAs"] = value; }
        }

        /// <summary>
        /// The four FTP properties are separate attributes, and nothing here checks that they are
        /// set together.
        /// </summary>
        [ConfigurationProperty("FTPServer")]
        public string FTPServer
        {
            get { return (string)this["FTPServer"]; }
            set { this["FTPServer"] = value; }
        }

        [ConfigurationProperty("FTPUsername")]
        public string FTPUsername
        {
            get { return (string)this["FTPUsername"]; }
            set { this["FTPUsername"] = value; }
        }

        [ConfigurationProperty("FTPPassword")]
        public string FTPPassword
        {
            get { return (string)this["FTPPassword"]; }
            set { this["FTPPassword"] = value; }
        }

        [ConfigurationProperty("FTPDirectory")]
        public string FTPDirectory
        {
            // Like the others, this attribute sets no IsRequired or DefaultValue flag, so the
            // section still loads when the attribute is absent.
            get { return (string)this["FTPDirectory"]; }
            set { this["FTPDirectory"] = value; }
        }
    }
}
