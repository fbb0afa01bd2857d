/*
 * Runs the shared Forms app and registers this activity as the platform service behind three
 * interfaces the shared code calls: saving text through the system file picker, preparing a
 * bundled SQLite database, and checking GPS. Saving takes two steps. SaveFile stores the content
 * and callback in fields and opens the create-document picker, and OnActivityResult later writes
 * that stored content to the chosen location and reports the outcome. Setup copies the database
 * asset to external storage, copies it again when its stored user_version differs from the
 * requested one, and returns the file path.
 */
using System;
using System.IO;
using System.Text;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Content.PM;
using Android.Locations;

using Java.IO;

using Mono.Data.Sqlite;

using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

using GetContactList.Portable;
using System.Data.Common;

namespace GetContactList.Android
{
    [Activity (Label = "Mobile Codes - India", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity, ISave, IDatabase, ILocation
    {
        /// <summary>
        /// Tags the create-document request so that OnActivityResult acts only on the result of
        /// that request.
        /// </summary>
        const int SaveRequestCode = 1;
        /// <summary>
        /// Holds the pending save between SaveFile and OnActivityResult. Only one save is kept, so
        /// a second SaveFile before the first result overwrites both the content and the callback.
        /// </summary>
        string saveContent;
        Action<bool> savingResult;
        
        protected override void OnCreate (Bundle savedInstanceState)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate (savedInstanceState);

            // Forms and Essentials are initialised before LoadApplication so the shared app can
            // use them while it is being built.
            Xamarin.Forms.Forms.Init (this, savedInstanceState);
            Xamarin.Essentials.Platform.Init (this, savedInstanceState);

            LoadApplication (new Portable.App ());

            // Registering this instance as a singleton means the shared code's DependencyService
            // lookups for these interfaces return this activity.
            Xamarin.Forms.DependencyService.RegisterSingleton<ISave> (this);
            Xamarin.Forms.DependencyService.RegisterSingleton<IDatabase> (this);
            Xamarin.Forms.DependencyService.RegisterSingleton<ILocation> (this);

            // getExternalFilesDir creates the app's external files directory if it is missing, so
            // its parent folder, where Setup places the database, exists.
            GetExternalFilesDir(null);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Essentials permission requests only complete when their results are forwarded here.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == SaveRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The URI chosen in the picker is opened for writing and receives the content
                    // as UTF-8. The callback gets true only after the write returns, and an
                    // exception from opening or writing skips the callback.
                    using (ParcelFileDescriptor fileDescriptor = ContentResolver.OpenFileDescriptor(data.Data, "w"))
                    {
                        using (FileOutputStream fileOutputStream = new FileOutputStream(fileDescriptor.FileDescriptor))
                        {
                            fileOutputStream.Write(Encoding.UTF8.GetBytes(saveContent));
                            savingResult(true);
                        }
                    }
                }
                else
                {
                    // Cancelling the picker reports false.
                    savingResult(false);
                }
            }
        }

        public void SaveFile(string fileName, string content, Action<bool> resultCallback)
        {
            saveContent = content;
            savingResult = resultCallback;

            // The user picks the location, and fileName is only the suggested title.
            Intent intent = new Intent(Intent.ActionCreateDocument)
                .AddCategory(Intent.CategoryOpenable)
                .SetType("text/*")
                .PutExtra(Intent.ExtraTitle, fileName);

            StartActivityForResult(intent, SaveRequestCode);
        }

        public string Setup(string assetName, int version)
        {
            string databasePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(GetExternalFilesDir(null).AbsolutePath), assetName);

            if(!System.IO.File.Exists(databasePath))
            {
                Copy(assetName, databasePath);
            }
            else
            {
                // For example, if version 3 is requested and the file's user_version is 2, the
                // file is deleted and recopied. If the versions match, the existing file and any
                // changes to it stay.
                if (version != Version(databasePath))
                {
                    System.IO.File.Delete(databasePath);
                    Copy(assetName, databasePath);
                }
            }

            return databasePath;
        }

        int Version(string path)
        {
            using (SqliteConnection databaseConnection = new SqliteConnection(GetConnectionString(path)))
            {
                databaseConnection.Open();

                using (SqliteCommand command = new SqliteCommand())
                {
                    command.Connection = databaseConnection;
                    command.CommandText = "PRAGMA user_version";

                    return (int)(long)command.ExecuteScalar();
                }
            }
        }

        void Copy(string assetName, string path)
        {
            try
            {
                using (Stream inputStream = Xamarin.Essentials.Platform.AppContext.Assets.Open(assetName))
                {
                    // OpenOrCreate does not truncate, but Setup only calls Copy when the file is
                    // missing or has just been deleted.
                    using (Stream outputStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate))
                    {
                        byte[] buffer = new byte[8192];
                        int count;

                        // Copies in 8 KB chunks until Read returns 0 at the end of the asset.
                        while ((count = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outputStream.Write(buffer, 0, count);
                        }

                        outputStream.Flush();
                    }
                }
            }
            catch
            {
                // A failed copy leaves no partial database behind and is not taken for a
                // ready one: the next Setup copies again.
                System.IO.File.Delete(path);
                throw;
            }
        }

        string GetConnectionString(string path)
        {
            // Only Version uses this connection string. Sync and journal are turned off, so no
            // journal file is written beside the database.
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder()
            {
                DataSource = path,
                SyncMode = SynchronizationModes.Off,
                JournalMode = SQLiteJournalModeEnum.Off
            };

            return builder.ToString();
        }

        public bool IsGpsEnable()
        {
            LocationManager locationManager = (LocationManager)GetSystemService (Context.LocationService);
            // Only the GPS provider is checked, and network-based location does not count.
            return locationManager.IsProviderEnabled (LocationManager.GpsProvider);
        }
    }
}
