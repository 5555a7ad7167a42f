/*
 * View model for the preferences dialog covering the update check, the interface language and the
 * skin. The update flag is read from settings in the constructor. Languages and skins are built on
 * the first read of their collection properties, and that build also records the selected item as
 * the old selection. Ok saves the update flag, applies the language and then the skin only if the
 * selection differs by reference from the recorded one, and finally calls CloseAction. CloseAction
 * must have been assigned before Ok runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using AstroburnWPF.App;
using DotNetCommon;
using DotNetCommon.Utils;
using DotNetCommon.ViewModel;
using DotNetCommon.ViewModel.Base;

namespace AstroburnWPF.Preferences
{
    class PreferencesWindowVM : NotifyPropertyChangedObject
    {
        #region Properties
        private bool _checkForUpdate;
        public Action CloseAction { get; set; }

        public bool CheckForUpdate
        {
            get { return _checkForUpdate; }
            set
            {
                if (value == _checkForUpdate)
                {
                    return;
                }
                _checkForUpdate = value;
                OnPropertyChanged("CheckForUpdate");
            }
        }
        #endregion

        #region Commands
        private RelayCommand _ok;
        public ICommand OkCommand
        {
            get
            {
                return _ok ?? (_ok = new RelayCommand(Ok));
            }
        }

        private void Ok()
        {
            // A bool converts to 1 or 0; the constructor reads it back with a default of 1, so a
            // missing key counts as enabled.
            BaseApp.settings.SetInt("CheckForUpdate", "Config", Convert.ToInt32(CheckForUpdate));
            ApplyLanguageChanges();
            ApplySkinChanges();
            this.CloseAction();
        }
        #endregion Commands
        
        public PreferencesWindowVM()
        {
            CheckForUpdate = Convert.ToBoolean(BaseApp.settings.GetInt("CheckForUpdate", "Config", 1));
        }

        #region Skins

        #region Properties SkinName + SkinDictionary
        protected ObservableCollection<SkinVM> skins;

        public SkinVM currentSkin;
        public SkinVM _oldSkin;
        public void ApplySkinChanges()
        {
            // If Skins was never read, both references are still null and nothing is applied.
            if (CurrentSkin != _oldSkin)
            {
                // The URI is stored before SetTheme is called; the ThemeManager.SetTheme shown
                // reads CurrentThemeUri to choose what to load.
                BaseApp.UserPreferencesManager.CurrentThemeUri = currentSkin.Uri;
                ABLiteApp.ThemeManager.SetTheme();
            }
        }

        void CreateSkinsCollection()
        {
            // The field is set before the Adds below go through the Skins property, so that getter
            // returns it instead of recursing into this method.
            skins = new ObservableCollection<SkinVM>();
            int currentSkinIdx = 0;
            // Each SkinVM loads its resource dictionary in its constructor, so all four themes are
            // loaded when the list is built.
            Skins.Add(new SkinVM(new Uri("Themes/BaseTemplate/_BaseTemplate.xaml", UriKind.Relative)));
            Skins.Add(new SkinVM(new Uri("Themes/BlackTheme/_BlackTheme.xaml", UriKind.Relative)));
            Skins.Add(new SkinVM(new Uri("Themes/GrayTheme/_GrayTheme.xaml", UriKind.Relative)));
            Skins.Add(new SkinVM(new Uri("Themes/GreenTheme/_GreenTheme.xaml", UriKind.Relative)));

            // The active theme is identified by the Name of the application's ThemeName resource,
            // the same key SkinVM reads from each dictionary.
            var themeName = (Application.Current.FindResource("ThemeName") as FrameworkElement).Name;
            // There is no break, so the last match wins; with no match the index stays 0, the base
            // template. For example, if the active name matches the third entry, the index becomes
            // 2.
            for (int i = 0; i < Skins.Count; i++)
            {
                if (Skins[i].SkinName == themeName)
                {
                    currentSkinIdx = i;
                }
            }

            // Both fields point at the same instance, so ApplySkinChanges sees no change until the
            // user picks a different skin.
            currentSkin = skins[currentSkinIdx];
            _oldSkin = skins[currentSkinIdx];
        }

        public SkinVM CurrentSkin
        {
            get
            {
                return currentSkin;
            }
            set
            {
                if (currentSkin == value)
                {
                    return;
                }
                currentSkin = value;
                OnPropertyChanged("CurrentSkin");
            }
        }

        public ObservableCollection<SkinVM> Skins
        {
            get
            {
                if (skins == null)
                {
                    CreateSkinsCollection();
                }
                return skins;
            }
        }
        #endregion
        #endregion Skins

        #region Languages
        #region Properties
        protected ObservableCollection<ViewModelItem<EngineLib.ILanguage>> languages;

        public ViewModelItem<EngineLib.ILanguage> currentLanguage;
        public ViewModelItem<EngineLib.ILanguage> _oldLanguage;
        public void ApplyLanguageChanges()
        {
            // Compares by reference; after applying, the new selection is recorded as old, so a
            // repeated Ok does not switch the language again.
            if (CurrentLanguage != _oldLanguage)
            {
                // The engine switches language first, then the translation manager is notified.
                EngineHelper.DaemonEngine.GetLanguageManager().SetActiveLanguage(CurrentLanguage.Value);
                DotNetCommon.TranslationManager.Instance.OnLanguageChanged();
                _oldLanguage = CurrentLanguage;
            }
        }

        private void CreateLanguagesCollection()
        {
            this.languages = new ObservableCollection<ViewModelItem<EngineLib.ILanguage>>();

            EngineLib.ILanguageManager languageManager = EngineHelper.DaemonEngine.GetLanguageManager();
            // The engine must report at least one language; with none, indexing the empty
            // collection at the end throws ArgumentOutOfRangeException.
            int nLanguages = languageManager.GetLanguagesCount();
            int currentLanguageIdx = 0;
            string currentLanguageName = languageManager.GetActiveLanguage().GetName();

            for (int idx = 0; idx < nLanguages; idx++)
            {
                EngineLib.ILanguage language = languageManager.GetLanguageByIdx(idx);

                string engName = language.GetName();
                string nativeName = language.GetNativeName();

                // The display text is the native name alone when both names match, otherwise it
                // has the form native (name); for example "Deutsch" and "German" give "Deutsch
                // (German)".
                if (engName == nativeName)
                {
                    this.languages.Add(new ViewModelItem<EngineLib.ILanguage>(nativeName, language));
                }
                else
                {
                    this.languages.Add(new ViewModelItem<EngineLib.ILanguage>(nativeName + " (" + engName + ")", language));
                }

                // The active language is matched on GetName, not the native name; the last match
                // wins and no match selects index 0.
                if (currentLanguageName == engName)
                {
                    currentLanguageIdx = idx;
                }
            }

            // Current and old refer to the same item, so ApplyLanguageChanges does nothing until
            // the selection changes.
            this.currentLanguage = this.languages[currentLanguageIdx];
            this._oldLanguage = this.languages[currentLanguageIdx];
        }

        public ViewModelItem<EngineLib.ILanguage> CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }
            set
            {
                if (this.currentLanguage == value)
                {
                    return;
                }
                currentLanguage = value;
                OnPropertyChanged("CurrentLanguage");
            }
        }

        public ObservableCollection<ViewModelItem<EngineLib.ILanguage>> Languages
        {
            get
            {
                if (this.languages == null)
                {
                    CreateLanguagesCollection();
                }
                return this.languages;
            }
        }
        #endregion
        #endregion
    }
}
