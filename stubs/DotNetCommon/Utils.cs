/*
 * Stand-in for the shared DotNetCommon library's utilities (dispatcher, browser, engine access,
 * localized strings) and its controls, including the tray icon that hands on to H.NotifyIcon.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace DotNetCommon.Utils
{
    public static class ThreadHelper
    {
        public static void ExecuteInMainDispatcher(Action action, bool wait)
        {
            if (wait)
            {
                Application.Current.Dispatcher.Invoke(action);
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(action);
            }
        }
    }

    public static class EngineHelper
    {
        public static DaemonEngine DaemonEngine { get; } = new DaemonEngine();

        public static void GoUrl(string url)
        {
            Process.Start(url);
        }
    }

    public static class DTLocalization
    {
        public static string GetString(int id)
        {
            return EngineHelper.DaemonEngine.GetString(id);
        }
    }
}

namespace DotNetCommon.View.Controls
{
    public class ImageButton : Button
    {
    }

    public class ColoredButton : Button
    {
    }
}

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
    }
}
