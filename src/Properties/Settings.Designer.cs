using System.Configuration;
namespace KonobaLib.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Data Source=.;Initial Catalog=Konoba;Integrated Security=True")]
        public string DatabaseContext => (string)this["DatabaseContext"];
    }
}
