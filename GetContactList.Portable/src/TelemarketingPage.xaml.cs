/*
 * Looks up a series number typed into an entry against a SQLite file and shows two names from the
 * matching row in labels. The button handler checks the input and its range, then calls
 * RetrieveDB, which opens a new connection built by ConnectionString for each lookup. The file
 * path is set at construction and shared by every lookup.
 */
using Mono.Data.Sqlite;
using System;
using System.Data.Common;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GetContactList.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TelemarketingPage : ContentPage
    {
        readonly string _fileName;

        public TelemarketingPage(string fileName)
        {
            InitializeComponent();

            // Binding to the page itself lets the XAML reach TapCommand.
            BindingContext = this;

            _fileName = fileName;
        }

        async void OnButtonClicked(object sender, EventArgs args)
        {
            // Clears earlier results so a failed lookup leaves no stale names.
            loc_label.Text = string.Empty;
            oper_label.Text = string.Empty;


            if (string.IsNullOrEmpty(loc_entry.Text))
            {
                await DisplayAlert(StringTable.bz(432486936), StringTable.bz(432484323), StringTable.bz(432487133));
            }
            else
            {
                // If parsing fails, key stays 0 and fails the range check below. For example,
                // "abc" gives 0 and the range alert, while "140500" goes on to the lookup.
                int.TryParse(loc_entry.Text, out int key);
                if (key >= 140000 && key <= 140998)
                {
                    RetrieveDB(key);
                }
                else
                {
                    await DisplayAlert(StringTable.bz(432486936), String.Format(StringTable.bz(432484287), 140000, 140998), StringTable.bz(432487133));
                }
            }
        }

        public ICommand TapCommand => new Command<string>(async (url) => await Launcher.OpenAsync(url));

        void RetrieveDB(int seriesNumber)
        {
            using (var conn = new SqliteConnection(ConnectionString(_fileName)))
            {
                conn.Open();
                using (var cmd = new SqliteCommand())
                {
                    cmd.Connection = conn;
                    // The query text is a string-table entry formatted with the series number.
                    cmd.CommandText = String.Format(StringTable.bz(432482926), seriesNumber);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // Only the first row is read; columns 1 and 2 are mapped to names.
                            reader.Read();
                            loc_label.Text = Circle.CircleName(reader.GetInt32(1));
                            oper_label.Text = Operator.OperatorName(reader.GetInt32(2));
                        }
                        else
                        {
                            // The alert is not awaited, so the method returns while it is still
                            // showing.
                            DisplayAlert(StringTable.bz(432486936), StringTable.bz(432483967), StringTable.bz(432487133));
                        }
                    }
                }
            }
        }

        string ConnectionString(string fileName)
        {
            // With sync and journal off, writes are not flushed and no rollback journal is kept.
            return new SqliteConnectionStringBuilder
            {
                DataSource = fileName,
                SyncMode = SynchronizationModes.Off,
                JournalMode = SQLiteJournalModeEnum.Off
            }.ToString();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled once this page has popped itself.
            Navigation.PopAsync();

            return true;
        }
    }
}
