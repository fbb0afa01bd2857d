/*
 * Reads the device contacts into tab-separated text and passes it to a platform save service. On
 * appearing, the page checks contact read permission and requests it if needed; if it is still not
 * granted, it calls the back handler and shows an alert. A button click creates a fresh
 * CancellationTokenSource and disables the button, then builds the text in ReadContact. An empty
 * result shows an error alert; otherwise the text is saved under a timestamped name, and
 * SaveStatus reports the outcome. While the button is disabled, back presses cancel the read
 * instead of navigating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GetContactList.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GetContactPage : ContentPage
    {
        ICommand navigateCommand;
        CancellationTokenSource cts;

        public GetContactPage()
        {
            this.InitializeComponent();
            // Binding to the page itself makes bindings resolve against its own properties, such
            // as NavigateCommand and TapCommand.
            this.BindingContext = this;
        }

        public ICommand NavigateCommand
        {
            get { return navigateCommand; }
            private set
            {
                navigateCommand = value;
            }
        }

        /// <summary>
        /// Each read of this property creates a new Command, which opens the bound string with
        /// Launcher.OpenAsync.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async (url) =>
        {
            await Launcher.OpenAsync(url);
        });

        /// <summary>
        /// An empty string stands for null contacts, cancellation or any exception, since the catch
        /// swallows everything.
        /// </summary>
        async Task<string> ReadContact()
        {
            try
            {
                // cts must already exist here; OnButtonClicked creates it before calling this
                // method.
                var contacts = await Contacts.GetAllAsync(cts.Token);
                if (contacts != null)
                {

                    // This set is reused for every contact and cleared after each row, so it only
                    // removes duplicate numbers within one contact.
                    var phoneNumbers = new HashSet<string>(StringComparer.Ordinal);
                    var sb = new StringBuilder();
                    sb.Append(Strings.OutputTabName);

                    foreach (var contact in contacts)
                    {
                        // This awaited pause lets UI events, such as a back press that cancels,
                        // run between contacts.
                        await Task.Delay(50);
                        for (int i = 0; i < contact.Phones.Count; i++)
                        {
                            var phone = contact.Phones[i].PhoneNumber.Replace(" ", null);
                            // For example, "+919876543210" has 13 characters and becomes
                            // "9876543210".
                            if (phone.Length == 13 && phone.StartsWith("+91"))
                                phone = phone.Substring(3);
                            phoneNumbers.Add(phone);
                        }

                        // Each row holds the comma-joined numbers, a tab, the display name, a tab,
                        // then the emails joined with commas.
                        sb.Append($"{string.Join(",", phoneNumbers)}" + $"\t{contact.DisplayName}\t{string.Join(",", contact.Emails)}");
                        sb.Append("\r\n");
                        phoneNumbers.Clear();
                        // Cancellation is checked after a row is appended, so a cancelled read
                        // discards all the text built so far.
                        if (cts.IsCancellationRequested)
                            return string.Empty;
                    }
                    return sb.ToString();
                }
            }

            catch
            {

            }

            return string.Empty;
        }

        async void OnButtonClicked(object sender, EventArgs args)
        {
            cts = new CancellationTokenSource();
            button.IsEnabled = false;
            this.activityIndicator.IsRunning = true;
            await Task.Delay(50);

            var content = await ReadContact();
            // Cancellation also returns an empty string, so it shows the same error alert as a
            // failure.
            if (content == string.Empty)
            {
                this.activityIndicator.IsRunning = false;
                button.IsEnabled = true;
                await DisplayAlert(string.Empty, Strings.UnexpectedErrorText, Strings.OKTextBox);
            }
            else
            {
                this.activityIndicator.IsRunning = false;
                button.IsEnabled = true;
                // SaveFile reports back through SaveStatus with true on success.
                DependencyService.Get<ISave>().SaveFile($"Contacts {DateTime.Now:yyyy-MM-dd HH-mm-ss}", content, SaveStatus);
            }
        }

        void SaveStatus(bool creationResult)
        {
            DisplayAlert(string.Empty, creationResult ? Strings.FileCretedSuccessfully : Strings.UnexpectedErrorText, Strings.OKTextBox);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Get the current status of the permission
            var status = await ContactsPermission();
            if (status != PermissionStatus.Granted)
            {
                OnBackButtonPressed();
                await DisplayAlert(Strings.FalseCredenntial, Strings.FalseText, Strings.OKTextBox);
            }
        }

        async Task<PermissionStatus> ContactsPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.ContactsRead>();

            // If we don't have it, request the permission
            if (status != PermissionStatus.Granted)
                status = await Permissions.RequestAsync<Permissions.ContactsRead>();

            return status;
        }

        protected override bool OnBackButtonPressed()
        {
            // A disabled button means a read is running, so back only requests cancellation and
            // stays on the page.
            if (!button.IsEnabled)
            {
                if (cts != null && !cts.IsCancellationRequested)
                    cts.Cancel();
                return true;
            }
            else
            {
                // The pop is not awaited; returning true stops the default back handling.
                Navigation.PopAsync();
                return true;
            }
        }
    }
}
