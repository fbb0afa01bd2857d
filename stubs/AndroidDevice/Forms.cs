// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init and FormsAppCompatActivity show the app
// on the console device (Phone) instead of Android views.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AndroidDevice;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new HeadlessPlatformServices();
            // The idiom is always Phone, whereas on Android Forms derives it from the device's
            // screen.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Services without a screen: work for the main thread and timers go to the device's main
    /// loop.
    /// </summary>
    class HeadlessPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => SynchronizationContext.Current != Phone.MainLoop;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => Phone.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Every named size gives 14, unlike Android, where Micro, Small, Medium and Large differ.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public void OpenUriAction(Uri uri) => Phone.Print("[browser] " + uri);
        public void QuitApplication() => Phone.Running = false;

        /// <summary>
        /// Throws, so Forms animations, which are driven by a ticker, cannot run here.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// Shows the app's MainPage once OnCreate is over, as Android does, and starts the app.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Phone.Post(() =>
            {
                application.SendStart();
                Phone.Show(application.MainPage);
            });
        }

        public override void OnBackPressed()
        {
            if (!Application.Current.MainPage.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }
}
