/*
 * Per-user settings store: CurrentThemeUri reads and writes the key of that name, defaulting to
 * the base template theme, and Default is one synchronized shared instance.
 */
using System.Configuration;

namespace AstroburnWPF.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("Themes/BaseTemplate/_BaseTemplate.xaml")]
        public string CurrentThemeUri
        {
            get { return (string)this["CurrentThemeUri"]; }
            set { this["CurrentThemeUri"] = value; }
        }
    }
}
