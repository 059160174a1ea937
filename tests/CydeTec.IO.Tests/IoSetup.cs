/*
 * Sets up shared process state for the IO tests. AutoMapper is configured with the model and IO
 * profiles, and a registry adds mocked field-definition and extraction-rule-resolver services to
 * the app-domain Unity container. EnsureInitialised guards this with a lock and a static flag, so
 * every test class can call it from its constructor while the work runs only once. Settings builds
 * a new, separate mocked settings service on each call.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using CydeTec.Core.IoC;
using CydeTec.Model;
using CydeTec.Model.Configuration;
using CydeTec.Model.MetaData;
using CydeTec.Model.Providers.Metadata;
using CydeTec.Model.Services.Configuration;
using Moq;
using Unity;

namespace CydeTec.IO.Tests
{
    /// <summary>
    /// Prepares what the library's caller prepares once: AutoMapper with both profiles, and the
    /// services that ServiceLocator hands to the jobs, registered through the 003 IoC.
    /// </summary>
    internal static class IoSetup
    {
        private static readonly object Lock = new object();
        /// <summary>
        /// The flag is read and written only inside the lock, so two test classes starting together
        /// cannot both configure the mapper or add the registry.
        /// </summary>
        private static bool _initialised;

        /// <summary>
        /// Field definitions known to the field provider double, by id.
        /// </summary>
        public static readonly IDictionary<int, string> Fields = new Dictionary<int, string> { { 11, "Owner" }, { 12, "Invoice" } };

        public static void EnsureInitialised()
        {
            lock (Lock)
            {
                if (_initialised)
                {
                    return;
                }

                Mapper.Initialize(cfg =>
                {
                    cfg.AddProfile<AutoMapperModelProfile>();
                    cfg.AddProfile<AutoMapperIoProfile>();
                });
                AppDomainContainerHelper.GetUnityContainer().AddRegistry(new IoTestRegistry());
                // The flag is set last, so if the mapper configuration or the registration throws,
                // the next caller tries the whole setup again.
                _initialised = true;
            }
        }

        /// <summary>
        /// The export factory's setting service: answers the IMPORT_EXPORT_TYPE management setting.
        /// </summary>
        public static ISystemSettingsService Settings(string exportType)
        {
            var setting = SystemSettingBuilder.BuildSetting(1, SystemSettingType.Management, 9, "IMPORT_EXPORT_TYPE", exportType, "Csv",
                "Import/export type", "", SystemSettingBuilder.BuildRule(1, "ImportExportType", DataType.Enum, ""));
            var settings = new Mock<ISystemSettingsService>();
            // The mock answers only this exact argument triple; any other lookup gets Moq's
            // default value.
            settings.Setup(s => s.GetSetting(SystemSettingType.Management, 9, "IMPORT_EXPORT_TYPE")).Returns(setting);
            return settings.Object;
        }

        private class IoTestRegistry : IRegistry
        {
            public void Configure(IUnityContainer container)
            {
                var fields = new Mock<IFieldDefinitionProvider>();
                // Ids missing from Fields are dropped rather than failing, so asking for { 11, 99
                // } yields only the Owner definition. The bool argument is ignored.
                fields.Setup(f => f.GetFieldDefinitions(It.IsAny<IEnumerable<int>>(), It.IsAny<bool>()))
                    .Returns((IEnumerable<int> ids, bool rules) => ids.Where(Fields.ContainsKey).Select(id => MetaDataBuilder.BuildFieldDefinition(id, Fields[id])).ToList());
                // An unknown single id gives null, for example GetFieldDefinition(13).
                fields.Setup(f => f.GetFieldDefinition(It.IsAny<int>()))
                    .Returns((int id) => Fields.ContainsKey(id) ? MetaDataBuilder.BuildFieldDefinition(id, Fields[id]) : null);
                // The instance is registered, so every resolve hands back this same mock object.
                container.RegisterInstance(fields.Object);
                // This is a bare mock whose members return Moq defaults.
                container.RegisterInstance(new Mock<IExtractionRulePropertyResolver>().Object);
            }
        }
    }
}
