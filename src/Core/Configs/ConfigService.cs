/*
 * Loads the plugin's Config from config.xml in a configs directory and saves it back, keeping one
 * cached instance. GetConfig and SaveConfig both run under one static lock. The first GetConfig
 * fills the cache through LoadOrCreate, and SaveConfig replaces it with SaveImpl's result. A
 * missing, unreadable or unparseable file yields a default Config that is written back; an
 * unparseable file is first moved to a timestamped backup.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.Configs
{
    public class ConfigService : IConfigService
    {
        /// <summary>
        /// Static, so all ConfigService instances share one lock, even for different directories.
        /// </summary>
        private static readonly object SyncConfig = new object();

        private const string ConfigName = "config.xml";

        private readonly string configDir;
        private readonly string configPath;

        private volatile Config configCache;

        private readonly XmlSerializer serializer = new XmlSerializer(typeof(Config));
        /// <summary>
        /// Resolved on first use, so the logger need only be registered in the container before the
        /// first log call.
        /// </summary>
        private readonly Lazy<ILogDeliveryCourierCodePlugin> log = new Lazy<ILogDeliveryCourierCodePlugin>(() => ContainerService.Instance.Resolve<ILogDeliveryCourierCodePlugin>());


        public ConfigService(string configDir = null)
        {
            this.configDir = configDir ?? PluginContext.Integration.GetConfigsDirectoryPath();
            configPath = Path.Combine(this.configDir, ConfigName);
        }

        public Config GetConfig()
        {
            lock(SyncConfig)
            {
                // Only the first call reaches the file; later calls return the cached instance.
                return configCache ??= LoadOrCreate();
            }
        }

        public void SaveConfig(Config config)
        {
            if(config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }
            
            lock(SyncConfig)
            {
                // Caches SaveImpl's result: the given config, or a fresh default if serialization
                // failed.
                configCache = SaveImpl(config);
            }

        }

        private Config LoadOrCreate()
        {
            if(!File.Exists(configPath))
            {
                log.Value.Info($"File “{configPath}” doesn't exist. Creating default...");
                return SaveImpl(new Config());
            }

            string config;
            
            try
            {
                config = File.ReadAllText(configPath);
            }
            catch(Exception exception)
            {
                log.Value.Error($"Couldn't read file “{configPath}”. Creating default...", exception);
                return SaveImpl(new Config());
            }
            
            log.Value.Info("File “" + configPath + "” to load.");

            try
            {
                return Deserialize(config);
            }
            catch(Exception exception)
            {
                var backupFileName = $"{ConfigName}.{DateTime.Now:yyyy-MM-ddTHH-mm-ss.fffffff}.bak";
                var backupPath = Path.Combine(configDir, backupFileName);
                log.Value.Error($"Couldn't deserialize config. Renaming broken file to “{backupFileName}” and creating default...", exception);
                // Moving the broken file first keeps the default written next from overwriting it.
                // File.Move throws if the backup name exists, and that exception leaves GetConfig
                // with the cache still null.
                File.Move(configPath, backupPath);
                return SaveImpl(new Config());
            }
        }

        private Config SaveImpl(Config config)
        {
            if(config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }
            
            string resultXml;
            
            try
            {
                resultXml = Serialize(config);
            }
            catch(Exception exception)
            {
                log.Value.Error("Couldn't serialize config. Creating default...", exception);
                // The default is returned without being written, so the file on disk stays as it
                // was.
                return new Config();
            }

            log.Value.Info($"File “{configPath}” to save.");
            
            try
            {
                File.WriteAllText(configPath, resultXml);
            }
            catch(Exception exception)
            {
                // A failed write is only logged; the config is still returned and cached, so
                // memory and disk differ until a later save succeeds.
                log.Value.Error($"Failed to create file “{configPath}” and write to it.”.", exception);
            }

            return config;
        }

        private Config Deserialize(string xml)
        {
            if(string.IsNullOrEmpty(xml))
            {
                // Empty text is rejected here, and LoadOrCreate then handles it like any parse
                // error.
                throw new ArgumentNullException(nameof(xml));
            }
            
            using(var reader = new StringReader(xml))
            {
                return (Config)serializer.Deserialize(reader);
            }
        }

        private string Serialize(Config config)
        {
            if(config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }
            
            var xmlSb = new StringBuilder();
            
            // Indented, with no XML declaration; turning CheckCharacters off lets invalid XML
            // characters through to the output.
            var xmlSettings = new XmlWriterSettings
                              {
                                  Indent = true,
                                  CheckCharacters = false,
                                  OmitXmlDeclaration = true
                              };
            
            using(var xmlWriter = XmlWriter.Create(xmlSb, xmlSettings))
            {
                serializer.Serialize(xmlWriter, config);
            }

            return xmlSb.ToString();
        }
    }
}
