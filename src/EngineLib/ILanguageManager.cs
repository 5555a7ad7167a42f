using System.Runtime.InteropServices;

namespace EngineLib
{
    /// <summary>
    /// Method order must match the native vtable, as in ILanguage.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DB194D3A-6F61-4CA2-886B-A02B6257B078")]
    public interface ILanguageManager
    {
        int GetLanguagesCount();
        ILanguage GetLanguageByIdx(int idx);
        ILanguage GetActiveLanguage();
        void SetActiveLanguage(ILanguage language);
    }
}
