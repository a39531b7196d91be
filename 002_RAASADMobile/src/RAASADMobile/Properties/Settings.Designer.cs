using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace RAASADMobile.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance;

        public static Settings Default
        {
            get
            {
                return Settings.defaultInstance;
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Data Source=|DataDirectory|\\data\\base\\local.sdf")]
        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        public string localConnectionString
        {
            get
            {
                return (string)this["localConnectionString"];
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Data Source=|DataDirectory|\\data\\base\\cachedb.sdf")]
        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        public string cachedbConnectionString
        {
            get
            {
                return (string)this["cachedbConnectionString"];
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString)]
        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Data Source=|DataDirectory|\\data\\base\\cachedb_sigtap.sdf")]
        public string Copy_of_cachedbConnectionString
        {
            get
            {
                return (string)this["Copy_of_cachedbConnectionString"];
            }
        }

        static Settings()
        {
            Settings.defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
        }
    }
}
