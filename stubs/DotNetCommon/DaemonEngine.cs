/*
 * Stand-in for the native disc engine (EngineLib) and its drive: its languages with their string
 * tables, and a burn that reads every source file in chunks and reports progress by the bytes
 * read. No disc is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineLib;

namespace DotNetCommon.Utils
{
    public class DaemonEngine
    {
        private readonly LanguageManager _languageManager = new LanguageManager();

        public ILanguageManager GetLanguageManager()
        {
            return _languageManager;
        }

        public string GetString(int id)
        {
            string text;
            return ((Language)_languageManager.GetActiveLanguage()).Strings.TryGetValue(id, out text) ? text : string.Empty;
        }

        /// <summary>
        /// Returns 0 when every file was read, 1 when one could not be.
        /// </summary>
        public int Burn(IList<string> files, Action<int> reportPercent)
        {
            try
            {
                long total = files.Sum(file => new FileInfo(file).Length);
                long done = 0;
                var buffer = new byte[64 * 1024];
                foreach (var file in files)
                {
                    using (var stream = File.OpenRead(file))
                    {
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            done += read;
                            reportPercent((int)(done * 100 / total));
                        }
                    }
                }
                reportPercent(100);
                return 0;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return 1;
            }
        }

        private class Language : ILanguage
        {
            private readonly string _name;
            private readonly string _nativeName;
            public readonly Dictionary<int, string> Strings;

            public Language(string name, string nativeName, Dictionary<int, string> strings)
            {
                _name = name;
                _nativeName = nativeName;
                Strings = strings;
            }

            public string GetName()
            {
                return _name;
            }

            public string GetNativeName()
            {
                return _nativeName;
            }
        }

        private class LanguageManager : ILanguageManager
        {
            private readonly Language[] _languages =
            {
                new Language("English", "English", new Dictionary<int, string> { { 8330, "Erasing disc" } }),
                new Language("German", "Deutsch", new Dictionary<int, string> { { 8330, "Datenträger wird gelöscht" } }),
                new Language("French", "Français", new Dictionary<int, string> { { 8330, "Effacement du disque" } })
            };
            private ILanguage _activeLanguage;

            public LanguageManager()
            {
                _activeLanguage = _languages[0];
            }

            public int GetLanguagesCount()
            {
                return _languages.Length;
            }

            public ILanguage GetLanguageByIdx(int idx)
            {
                return _languages[idx];
            }

            public ILanguage GetActiveLanguage()
            {
                return _activeLanguage;
            }

            public void SetActiveLanguage(ILanguage language)
            {
                _activeLanguage = language;
            }
        }
    }
}
