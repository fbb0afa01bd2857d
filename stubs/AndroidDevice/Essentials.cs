// Stand-in for Xamarin.Essentials (its netstandard build only throws): the calls the app makes,
// answered by the console device (Phone): its address book, GPS fix, grants and display.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidDevice;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        static readonly Dictionary<int, TaskCompletionSource<PermissionStatus>> requests = new Dictionary<int, TaskCompletionSource<PermissionStatus>>();

        public static Android.Content.Context AppContext { get; private set; }

        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) => AppContext = activity;

        /// <summary>
        /// Finishes the RequestAsync that asked with this request code.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requests.TryGetValue(requestCode, out var request))
            {
                requests.Remove(requestCode);
                request.SetResult(grantResults.All(g => g == Android.Content.PM.Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied);
            }
        }

        internal static Task<PermissionStatus> RequestPermissions(string[] permissions)
        {
            var request = new TaskCompletionSource<PermissionStatus>();
            int requestCode = requests.Count + 1000;
            requests[requestCode] = request;
            ((Android.App.Activity)AppContext).RequestPermissions(permissions, requestCode);
            return request.Task;
        }
    }

    /// <summary>
    /// Only two statuses exist here, while Xamarin.Essentials also has others, such as Unknown,
    /// Disabled and Restricted.
    /// </summary>
    public enum PermissionStatus { Denied, Granted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            internal abstract string[] AndroidPermissions { get; }

            public Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(AndroidPermissions.All(Phone.Grants.Contains) ? PermissionStatus.Granted : PermissionStatus.Denied);

            public async Task<PermissionStatus> RequestAsync()
            {
                var status = await CheckStatusAsync();
                return status == PermissionStatus.Granted ? status : await Platform.RequestPermissions(AndroidPermissions);
            }
        }

        public class ContactsRead : BasePermission
        {
            internal override string[] AndroidPermissions => new[] { "android.permission.READ_CONTACTS" };
        }

        public class LocationWhenInUse : BasePermission
        {
            internal override string[] AndroidPermissions => new[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION" };
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();
    }

    public class Contact
    {
        public string DisplayName { get; set; }
        public List<ContactPhone> Phones { get; set; } = new List<ContactPhone>();
        public List<ContactEmail> Emails { get; set; } = new List<ContactEmail>();
    }

    public class ContactPhone
    {
        public ContactPhone(string phoneNumber) => PhoneNumber = phoneNumber;

        public string PhoneNumber { get; }
    }

    public class ContactEmail
    {
        public ContactEmail(string emailAddress) => EmailAddress = emailAddress;

        public string EmailAddress { get; }

        public override string ToString() => EmailAddress;
    }

    public static class Contacts
    {
        public static Task<IEnumerable<Contact>> GetAllAsync(CancellationToken cancellationToken = default) =>
            Task.FromResult<IEnumerable<Contact>>(Phone.AddressBook.ToList());
    }

    public enum GeolocationAccuracy { High }

    public class GeolocationRequest
    {
        /// <summary>
        /// Accuracy and timeout are dropped, whereas Xamarin.Essentials keeps them on the request.
        /// </summary>
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude, double accuracy)
        {
            Latitude = latitude;
            Longitude = longitude;
            Accuracy = accuracy;
        }

        public double Latitude { get; }
        public double Longitude { get; }
        public double? Accuracy { get; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The device's fix, or null when it has none; a cancelled token throws.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            // Returns the stored fix at once, without the permission check that Xamarin.Essentials
            // makes before it asks the platform for a location.
            return Task.FromResult(Phone.Fix);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Phone.Print("[browser] " + uri);
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Phone.Print($"[share] {request.Title} | {request.Text}");
            return Task.CompletedTask;
        }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude)
        {
            Phone.Print($"[map] {latitude}, {longitude}");
            return Task.CompletedTask;
        }
    }

    public class DisplayInfo
    {
        public DisplayInfo(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// Always reports a 1080 by 1920 display, whereas Xamarin.Essentials reports the real
        /// screen.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920);
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    // Stand-in for Xamarin.CommunityToolkit: a toast is printed by the console device.
    public static class VisualElementExtension
    {
        public static Task DisplayToastAsync(this Xamarin.Forms.VisualElement element, string message, int durationMilliseconds = 3000)
        {
            Phone.Print("[toast] " + message);
            return Task.CompletedTask;
        }
    }
}
