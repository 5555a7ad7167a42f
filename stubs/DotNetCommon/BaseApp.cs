/*
 * Stand-in for the shared DotNetCommon library's application layer: the base application with its
 * per-user settings, the base main window, the event aggregator and the translation manager.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Windows;
using DotNetCommon.ViewModel.Base;
using DotNetCommon.ViewModel.Wizards.Base;
using Microsoft.Win32;

namespace DotNetCommon
{
    public class BaseApp : Application
    {
        public static bool NextPressed;
        public static bool PreviousPressed;
        public static readonly RegistrySettings settings = new RegistrySettings();

        public static UserPreferencesManager UserPreferencesManager { get; protected set; }
    }

    /// <summary>
    /// Integer settings kept per user under HKCU\Software\(entry assembly name)\(section).
    /// </summary>
    public class RegistrySettings
    {
        private static RegistryKey OpenSection(string section)
        {
            return Registry.CurrentUser.CreateSubKey(@"Software\" + Assembly.GetEntryAssembly().GetName().Name + @"\" + section);
        }

        public int GetInt(string name, string section, int defaultValue)
        {
            using (var key = OpenSection(section))
            {
                return key.GetValue(name) is int value ? value : defaultValue;
            }
        }

        public void SetInt(string name, string section, int value)
        {
            using (var key = OpenSection(section))
            {
                key.SetValue(name, value, RegistryValueKind.DWord);
            }
        }
    }

    /// <summary>
    /// Reads and saves the application's user settings that the shared code needs.
    /// </summary>
    public class UserPreferencesManager
    {
        private readonly ApplicationSettingsBase _settings;

        public UserPreferencesManager(ApplicationSettingsBase settings)
        {
            _settings = settings;
        }

        public Uri CurrentThemeUri
        {
            get
            {
                var uri = _settings["CurrentThemeUri"] as string;
                return string.IsNullOrEmpty(uri) ? null : new Uri(uri, UriKind.RelativeOrAbsolute);
            }
            set
            {
                _settings["CurrentThemeUri"] = value?.OriginalString;
                _settings.Save();
            }
        }
    }

    public class BaseMainWindow : Window
    {
        public BaseMainWindowVM BaseMainWindowVM { get; }

        public BaseMainWindow(BaseMainWindowVM baseMainWindowVM)
        {
            BaseMainWindowVM = baseMainWindowVM;
            DataContext = baseMainWindowVM;
        }

        protected virtual void PutWindowOnTop()
        {
            Show();
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            Activate();
        }
    }

    public static class EventAggregator
    {
        public static event Action OnWizardOperationStarted;
        public static event Action<ProjectType, bool, int> OnWizardOperationFinished;
        public static event Action<DTWizardBase> OnWizardChanged;

        public static void FireWizardOperationStarted()
        {
            OnWizardOperationStarted?.Invoke();
        }

        public static void FireWizardOperationFinished(ProjectType projectType, bool isCanceling, int result)
        {
            OnWizardOperationFinished?.Invoke(projectType, isCanceling, result);
        }

        public static void FireWizardChanged(DTWizardBase wizard)
        {
            OnWizardChanged?.Invoke(wizard);
        }
    }

    public class TranslationManager
    {
        public static TranslationManager Instance { get; } = new TranslationManager();

        /// <summary>
        /// Raised when the engine's active language has changed, so translated texts reload.
        /// </summary>
        public event EventHandler LanguageChanged;

        public void OnLanguageChanged()
        {
            LanguageChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
