/*
 * COM interface, matched by its GUID and laid out as IUnknown-only, through which the engine
 * returns a language's name and native name as BSTRs.
 */
using System;
using System.Runtime.InteropServices;

namespace EngineLib
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4BA1A44F-7A5B-471F-8BFA-46DA7CE35D99")]
    public interface ILanguage
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNativeName();
    }
}
