using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DotNetCommon;

namespace AstroburnWPF.ViewModel
{
    /// <summary>
    /// Theme manager
    /// Set or load saved theme preferences
    /// </summary>
    public class ThemeManager
    {
        /// <summary>
        /// Constructing the manager applies the saved theme at once; any exception from SetTheme is
        /// swallowed so a bad theme never stops construction.
        /// </summary>
        public ThemeManager()
        {
            try // WPF throws exception which can not be caught with "try/catch" without current block if "ThemeChanged" command is taken from other class
            {
                SetTheme();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set theme from Resource Dictionary
        /// </summary>
        public void SetTheme()
        {
            // Load last used theme; nothing to do when there is none
            Uri lastUsedThemeUri = BaseApp.UserPreferencesManager.CurrentThemeUri;
            // A null saved URI leaves the merged dictionaries untouched, so the theme declared in
            // application resources stays active.
            if (lastUsedThemeUri == null)
            {
                return;
            }

            // Stays null if the loaded component is not a ResourceDictionary; then nothing is
            // merged.
            ResourceDictionary theme = null;
            try
            {
                theme = Application.LoadComponent(lastUsedThemeUri) as ResourceDictionary;
            }
            catch (System.IO.IOException) // ignore/suppress exception
            {
                // try use default theme if previous one was removed
                System.Configuration.SettingsProperty themeUri = AstroburnWPF.Properties.Settings.Default.Properties["CurrentThemeUri"];
                // Falls back to the settings default only when that property exists; otherwise the
                // same failing URI is loaded again and its exception propagates.
                if (themeUri != null)
                {
                    lastUsedThemeUri = new Uri(themeUri.DefaultValue as string, UriKind.Relative);
                }
                theme = Application.LoadComponent(lastUsedThemeUri) as ResourceDictionary;
            }

            // Index 2 of MergedDictionaries is treated as the theme slot: an active theme of the
            // same name is kept; otherwise, when more than two dictionaries exist, the theme is
            // replaced in place, else it is appended.
            if (theme != null)
            {
                // Find the already loaded theme name (if any found)
                string previousThemeName = ((FrameworkElement)Application.Current.TryFindResource("ThemeName")).Name;
                // Find the about to be loaded theme name
                string newThemeName = ((FrameworkElement)theme["ThemeName"]).Name;

                // the theme is already active: nothing to do
                if (previousThemeName == newThemeName)
                {
                    return;
                }

                // otherwise replace the previous one
                if (Application.Current.Resources.MergedDictionaries.Count > 2)
                {
                    // Replacing rather than adding keeps a single theme slot, so lookups do not
                    // resolve against a stale theme.
                    Application.Current.Resources.MergedDictionaries[2] = theme;
                    return;
                }

                Application.Current.Resources.MergedDictionaries.Add(theme);
            }
        }
    }
}
