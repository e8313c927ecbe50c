/*
 * The Android entry activity initializes Forms and its plugins, keeps the screen on and raises the
 * thread pool's minimum worker count. It then hooks three unhandled-exception sources and loads
 * the shared app with the Android module. All three hooks end in SaveException, which appends the
 * exception message and stack trace to running.log through SaveAndLoad.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using System;
using System.Threading;
using System.Threading.Tasks;
using MR.Gestures.Android;
using Xamarin.Forms.Platform.Android;

namespace Hello12306.Droid
{
    [Activity(MainLauncher = true, Theme = "@style/Theme.LightTitleBar", ConfigurationChanges = ConfigChanges.ScreenSize)]
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Forms must be initialized before the plugin setup and LoadApplication below.
            Xamarin.Forms.Forms.Init(this, bundle);

            Toasts.Forms.Plugin.Droid.ToastNotificatorImplementation.Init(null);

            MR.Gestures.Android.Settings.LicenseKey = "test";

            this.Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);

            ThreadPool.GetMinThreads(out int worker, out int io);
            // Only the worker minimum changes. The IO minimum is read back and passed through
            // unchanged, so up to 20 worker threads start without the pool's gradual ramp-up.
            ThreadPool.SetMinThreads(20, io);

            // The handlers are registered before LoadApplication, so exceptions raised while the
            // shared app starts are logged as well.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            LoadApplication(new Mobile.Hello12306MobileApp(new AndroidModule()));
        }

        protected override void OnDestroy()
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            TaskScheduler.UnobservedTaskException -= TaskScheduler_UnobservedTaskException;
            base.OnDestroy();
        }

        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs e)
        {
            SaveException(e.Exception);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            SaveException(e.Exception);
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            SaveException(e.ExceptionObject as Exception);
        }

        void SaveException(Exception ex)
        {
            SaveException(ex, new Generic.SaveAndLoad());
        }

        /// <summary>
        /// The method is async void, so callers don't wait for it. Even so, the append runs
        /// synchronously inside AppendTextAsync before that method's first await, so the entry is
        /// on disk by the time this call returns.
        /// </summary>
        async void SaveException(Exception ex, Generic.SaveAndLoad saveAndLoad)
        {
            await saveAndLoad.AppendTextAsync("running.log", ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine);
        }

    }
}
