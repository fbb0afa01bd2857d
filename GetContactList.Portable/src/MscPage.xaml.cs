/*
 * Looks up a number typed by the user in a SQLite table and shows the matching circle and operator
 * names. The constructor stores the database path. The button handler clears old results and
 * checks that the input is an integer from 60000 to 99999. GetMscInfo then opens a new connection
 * for that lookup and fills both labels from the first matching row.
 */
using System;
using Mono.Data.Sqlite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Data;

namespace GetContactList.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MscPage : ContentPage
    {
        private readonly string _filename;
        public MscPage(string filename)
        {
            InitializeComponent();
            // Binding against the page itself lets the XAML reach TapCommand.
            BindingContext = this;
            _filename = filename;
        }
        /// <summary>
        /// The command parameter is the URL string handed to the system launcher.
        /// </summary>
        public System.Windows.Input.ICommand TapCommand => new Command<string>(async (url) =>
        {
            await Launcher.OpenAsync(url);
        });
        private async void PickButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // Clearing first keeps a failed search from showing the previous result.
            CircleLabel.Text = string.Empty;
            OperatorLabel.Text = string.Empty;
            if (string.IsNullOrEmpty(InputMd.Text))
            {
                await DisplayAlert("Err!", "Nothing to search.", "Ok");
            }
            else
            {
                // "59999" fails the range check and "abc" fails parsing, while "75000" passes.
                if (int.TryParse(InputMd.Text, out int msc) && msc >= 60000 && msc <= 99999)
                {
                    GetMscInfo(msc);
                }
                else
                {
                    await DisplayAlert("Err!", "Input must be a number between 60000 and 99999.", "Ok");
                }
            }
        }
        void GetMscInfo(int reqMsc)
        {
            using (var db = new SqliteConnection(ConnectionString(_filename)))
            {
                db.Open();
                var command = new SqliteCommand();
                command.Connection = db;

                command.CommandText = "SELECT * FROM TelecomData WHERE MSC = @msc";
                command.Parameters.AddWithValue("@msc", reqMsc);
                using (command)
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // If several rows match, only the first one is shown.
                        reader.Read();
                        // Ordinals 1 and 2 depend on the column order that SELECT * returns from
                        // TelecomData.
                        CircleLabel.Text = Circle.CircleName(reader.GetInt32(1));
                        OperatorLabel.Text = Operator.OperatorName(reader.GetInt32(2));
                    }
                    else
                    {
                        DisplayAlert("Err!", "Entered MSC not found.", "Ok");
                    }
                }
            }
        }
        private string ConnectionString(string path)
        {
            return new SqliteConnectionStringBuilder
            {
                DataSource = path,
                SyncMode = SynchronizationModes.Off,
                JournalMode = SQLiteJournalModeEnum.Off
            }.ToString();
        }
        protected override bool OnBackButtonPressed()
        {
            Navigation.PopAsync();
            // Returning true marks the back press as handled, after the page has been popped
            // explicitly.
            return true;
        }
    }
}
