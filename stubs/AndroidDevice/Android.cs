// Stand-in for Mono.Android: the few Android and Java types that the app calls, run on the
// console device (Phone) instead of a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidDevice;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Content.Context
    {
        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Content.PM.Permission[] grantResults) { }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// This clears Phone.Running and so ends the whole console run, whereas Android's Finish
        /// closes only this activity.
        /// </summary>
        public void Finish() => Phone.Running = false;

        internal void Create() => OnCreate(null);

        /// <summary>
        /// The create-document picker: asks for the file's name on the console, then hands a
        /// Uri of Documents/ in the device folder, or Canceled, to OnActivityResult.
        /// </summary>
        public void StartActivityForResult(Content.Intent intent, int requestCode)
        {
            // The intent's action, category and type are never examined: every call acts as the
            // create-document picker, unlike Android, which starts the activity that matches the
            // intent.
            Phone.Post(() =>
            {
                string title = intent.Extras[Content.Intent.ExtraTitle];
                string answer = Phone.Ask($"[save] \"{title}\": Enter, a name or cancel");
                if (answer == null || answer == "cancel")
                {
                    OnActivityResult(requestCode, Result.Canceled, null);
                    return;
                }
                string name = answer == string.Empty ? title : answer;
                name = string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ':' ? '_' : c));
                string folder = Directory.CreateDirectory(Path.Combine(Phone.Folder, "Documents")).FullName;
                OnActivityResult(requestCode, Result.Ok, new Content.Intent(null) { Data = new Net.Uri(Path.Combine(folder, name)) });
            });
        }

        /// <summary>
        /// The permission prompt: answered y on the console, it grants them all and keeps the
        /// grant.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Phone.Post(() =>
            {
                bool granted = Phone.Ask($"[permission] allow {string.Join(", ", permissions)}? (y/n)") == "y";
                if (granted)
                    Phone.Grants.UnionWith(permissions);
                OnRequestPermissionsResult(requestCode, permissions,
                    permissions.Select(p => granted ? Content.PM.Permission.Granted : Content.PM.Permission.Denied).ToArray());
            });
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string LocationService = "location";

        public Res.AssetManager Assets => new Res.AssetManager(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Assets"));

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>
        /// The type argument is ignored and every type gets the same files folder, unlike Android,
        /// which returns a subfolder for a non-null type.
        /// </summary>
        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(Directory.CreateDirectory(Path.Combine(Phone.Folder, "files")).FullName);

        public object GetSystemService(string name) => name == LocationService ? new Locations.LocationManager() : null;
    }

    public class Intent
    {
        public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(string action) => Action = action;

        public string Action { get; }
        public Net.Uri Data { get; set; }
        internal Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public Intent AddCategory(string category) => this;
        public Intent SetType(string type) => this;

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class ContentResolver
    {
        /// <summary>
        /// The mode is ignored and the file at the Uri's path is always created anew, unlike
        /// Android, which opens it as the mode asks.
        /// </summary>
        public OS.ParcelFileDescriptor OpenFileDescriptor(Net.Uri uri, string mode) => new OS.ParcelFileDescriptor(uri.Path);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        readonly string folder;

        internal AssetManager(string folder) => this.folder = folder;

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(folder, fileName));
    }
}

namespace Android.Locations
{
    public class LocationManager
    {
        public const string GpsProvider = "gps";

        public bool IsProviderEnabled(string provider) => provider == GpsProvider && Phone.Gps;
    }
}

namespace Android.Net
{
    public class Uri
    {
        internal Uri(string path) => Path = path;

        public string Path { get; }

        public override string ToString() => "content://device" + Path;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    /// <summary>
    /// An open file; Dispose closes it and prints where it was saved.
    /// </summary>
    public class ParcelFileDescriptor : IDisposable
    {
        readonly string path;

        internal ParcelFileDescriptor(string path)
        {
            this.path = path;
            FileDescriptor = new Java.IO.FileDescriptor(File.Create(path));
        }

        public Java.IO.FileDescriptor FileDescriptor { get; }

        public void Dispose()
        {
            FileDescriptor.Stream.Dispose();
            Phone.Print("[saved] " + path);
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) => AbsolutePath = path;

        public string AbsolutePath { get; }
    }

    public class FileDescriptor
    {
        internal FileDescriptor(Stream stream) => Stream = stream;

        internal Stream Stream { get; }
    }

    public class FileOutputStream : IDisposable
    {
        readonly FileDescriptor descriptor;

        public FileOutputStream(FileDescriptor descriptor) => this.descriptor = descriptor;

        public void Write(byte[] buffer) => descriptor.Stream.Write(buffer, 0, buffer.Length);

        /// <summary>
        /// This only flushes; the stream is closed by ParcelFileDescriptor.Dispose, whereas closing
        /// a Java FileOutputStream closes its descriptor.
        /// </summary>
        public void Dispose() => descriptor.Stream.Flush();
    }
}
