/*
 * Serves as the app's start page, where each click handler pushes one feature page onto the
 * navigation stack. The location page opens only when the platform location service reports GPS
 * enabled. The two database-backed pages are built with whatever the platform database service's
 * Setup returns for a named file.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GetContactList.Portable
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

			// Making the page its own binding source lets the XAML bind to TapCommand.
			BindingContext = this;
        }

        /// <summary>
        /// Each read builds a new Command, and the bound string is passed to the launcher as the
        /// address to open.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async url => await Launcher.OpenAsync(url));

        public async void ContactList_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new GetContactPage());
        }

        public async void Geolocation_Clicked(object sender, System.EventArgs e)
        {
            // When GPS is off, a toast shows for 5000 ms and no page opens.
            if (DependencyService.Get<ILocation>().IsGpsEnable())
                await Navigation.PushAsync(new GeolocationPage());
            else
                await this.DisplayToastAsync(@"Device GPS is not enable...", 5000);
        }

        public async void GetMCCMNC_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new MccMncPage());
        }
        public async void GetLRN_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new LRNPage());
        }
        public async void GetMSC_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new MscPage(DependencyService.Get<IDatabase>().Setup("MSC.db3", 1)));
        }
        public async void GetTelemarketing_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new TelemarketingPage(DependencyService.Get<IDatabase>().Setup("IND-Telemarketing-Nov2020.db3", 1)));
        }
    }
}
