/*
 * Routes failures to a shared error window: unhandled exceptions on the UI dispatcher and HTTP
 * errors raised by DataService both pass their text to WinError.Instance and show it, marshalled
 * through the application dispatcher.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Services;

namespace NORSAFEN
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            DataService.Instance.HttpErrorDelgateEvent += new HttpErrorDelgate(Instance_HttpErrorDelgateEvent);
        }

        void Instance_HttpErrorDelgateEvent(string err)
        {
            // Invoke runs the window update on the UI thread, whatever thread raised the error.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                WinError.Instance.ErrorStr(err);
                WinError.Instance.Show();
            }));
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                WinError.Instance.ErrorStr("未知异常" + e.Exception.Message + " " + e.Exception.StackTrace);
                WinError.Instance.Show();
            }));
            // Marking the exception handled stops WPF from terminating the application.
            e.Handled = true;
        }
    }
}
