/*
 * Page that asks for when-in-use location permission the first time it appears, then gets one
 * high-accuracy location fix and shows its latitude, longitude and accuracy in labels. The page is
 * its own binding context, so the XAML can bind to TapCommand. The share and map buttons read
 * their values back from the label texts. The cancellation token source is shared by every
 * location request and is cancelled when the page disappears.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GetContactList.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeolocationPage : ContentPage
    {
        /// <summary>
        /// Set on the first appearance, before the permission result is known, so later appearances
        /// skip both the check and the fetch.
        /// </summary>
        bool _hasAccess;
        CancellationTokenSource cts = new CancellationTokenSource();
        public GeolocationPage()
        {
            InitializeComponent();

            BindingContext = this;
        }

        /// <summary>
        /// The property getter builds a new command on each read; the bound string parameter is
        /// opened as a URL.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async (url) => await Launcher.OpenAsync(url));

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (_hasAccess)
                return;
            // Set before the first await, so an appearance while the permission prompt is open
            // returns early.
            _hasAccess = true;
            var status = await CheckAndRequestLocationWhenInUsePermission();
            if (status != PermissionStatus.Granted)
            {
                // On a denied permission the page pops first and then shows the alert.
                OnBackButtonPressed();
                await DisplayAlert("Uh Oh!", "Permission to location was denied.", "OK");
            }
            else
            {
                await GetCurrentLocation();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (!cts.IsCancellationRequested)
                cts.Cancel();
        }

        async Task<PermissionStatus> CheckAndRequestLocationWhenInUsePermission()
        {
            // Only prompts when the current status is not Granted, so users who already granted
            // access never see a prompt.
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status != PermissionStatus.Granted)
                status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            return status;
        }

        async Task GetCurrentLocation()
        {
            SetControlsStatus(false);
            ai.IsRunning = true;
            // The short delay yields so the disabled buttons and the running indicator can render
            // before the location call starts.
            await Task.Delay(50);
            try
            {
                // Waits at most ten seconds for a fix; a timeout, a cancellation or a platform
                // error ends in the catch below.
                var request = new GeolocationRequest(GeolocationAccuracy.High, TimeSpan.FromSeconds(10));
                Location location = await Geolocation.GetLocationAsync(request, cts.Token);

                // On a null result or an exception only the refresh button comes back, once the
                // toast is over, so the user can try again.
                if (location != null)
                {
                    ai.IsRunning = false;
                    // Latitude and longitude share one format string.
                    lblLatitude.Text = string.Format(PageStr.CurrentCoordinates, location.Latitude);
                    lblLongitude.Text = string.Format(PageStr.CurrentCoordinates, location.Longitude);
                    lblAccuracy.Text = string.Format(PageStr.LocationAccuracy, location.Accuracy);
                    SetControlsStatus(true);
                }
                else
                    await this.DisplayToastAsync(PageStr.CurrentLocUnavailable, 5000);
            }
            catch
            {
                await this.DisplayToastAsync(PageStr.LocationAccessRequest, 5000);
            }
            finally
            {
                // Runs on every path; share and map stay disabled unless the success branch
                // enabled them.
                ai.IsRunning = false;
                btnRefreshLocation.IsEnabled = true;
            }
        }

        void SetControlsStatus(bool value)
        {
            btnRefreshLocation.IsEnabled = value;
            btnShareCoordinates.IsEnabled = value;
            btnOpenInMap.IsEnabled = value;
        }

        async void btnShareCoordinates_Clicked(object sender, EventArgs e)
        {
            // The message joins the three label texts between fixed text fragments.
            await Share.RequestAsync(new ShareTextRequest
            {
                Title = PageStr.ShareCurrLocTitle,
                Text = PageStr.ShareWhereIAmBody + lblLatitude.Text + PageStr.ShareWhereIAmBody2 + lblLongitude.Text + PageStr.ShareWhereIAmBody3 + lblAccuracy.Text
            });
        }

        async void btnOpenInMap_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Parses the label texts back to numbers with the current culture; any parse or
                // launch failure shows the unavailable message.
                await Map.OpenAsync(Double.Parse(lblLatitude.Text), Double.Parse(lblLongitude.Text));
            }
            catch
            {
                await DisplayAlert(string.Empty, PageStr.CurrentLocUnavailable, PageStr.Ok);
            }
        }

        async void btnRefreshLocation_Clicked(object sender, EventArgs e)
        {
            await GetCurrentLocation();
        }

        protected override bool OnBackButtonPressed()
        {
            // Pops the page here and handles back, so the navigation page pops no more; the
            // denied-permission path in OnAppearing relies on this pop.
            Navigation.PopAsync();
            return true;
        }
    }
}
