/*
 * Describes one selectable theme. The constructor loads a resource dictionary from the given URI
 * and takes from it the Preview image and the Name of its ThemeName element. ToString returns
 * SkinName, so lists that show the object display that name. Every property raises a change
 * notification only when its value actually differs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using DotNetCommon.ViewModel.Base;

namespace AstroburnWPF.Preferences
{
    class SkinVM : NotifyPropertyChangedObject
    {
        private string _skinName;
        private ResourceDictionary _skinDictionary;
        private ImageSource _preview;
        private Uri _uri;

        public string SkinName
        {
            get { return _skinName; }
            set
            {
                if (_skinName == value)
                {
                    return;
                }
                _skinName = value;
                OnPropertyChanged("SkinName");
            }
        }

        public ResourceDictionary SkinDictionary
        {
            get { return _skinDictionary; }
            set
            {
                if (_skinDictionary == value)
                {
                    return;
                }
                _skinDictionary = value;
                OnPropertyChanged("SkinDictionary");
            }
        }

        public ImageSource Preview
        {
            get { return _preview; }
            set
            {
                if (_preview == value)
                {
                    return;
                }
                _preview = value;
                OnPropertyChanged("Preview");
            }
        }

        public Uri Uri
        {
            get { return _uri; }
            set
            {
                if (_uri == value)
                {
                    return;
                }
                _uri = value;
                OnPropertyChanged("Uri");
            }
        }

        /// <summary>
        /// Initializes theme description
        /// </summary>
        /// <param name="uri">Uri to theme dictionary (can NOT be empty)</param>
        public SkinVM(Uri uri)
        {
            // Uri must be set first, because the next line loads the dictionary from that
            // property.
            Uri = uri;
            // Application.LoadComponent throws for a URI that does not resolve; a component that
            // is not a ResourceDictionary becomes null and fails on the indexing below.
            SkinDictionary = Application.LoadComponent(Uri) as ResourceDictionary;
            // A missing Preview key yields null, leaving Preview null.
            Preview = SkinDictionary["Preview"] as ImageSource;
            // The dictionary must hold a FrameworkElement under ThemeName, or reading Name throws;
            // PreferencesWindowVM matches this name against the application's active theme.
            SkinName = (SkinDictionary["ThemeName"] as FrameworkElement).Name;
        }

        public override string ToString()
        {
            return SkinName;
        }
    }
}
