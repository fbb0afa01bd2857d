using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;

namespace GetContactList.Tests
{
    /// <summary>
    /// Runs the app on the console device, as its start command does, in a new device folder.
    /// </summary>
    static class Phone
    {
        public static string Folder;

        public static string Run(params string[] lines) => Run(new StringReader(string.Join("\n", lines) + "\n"));

        public static string Run(TextReader input, bool sameFolder = false)
        {
            if (!sameFolder)
            {
                Folder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid());
                Environment.SetEnvironmentVariable("ANDROID_DEVICE_DIR", Folder);
            }
            var output = new StringWriter();
            AndroidDevice.Phone.Run(input, output);
            return output.ToString();
        }

        public static Page CurrentPage => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        /// <summary>
        /// The screen printed last.
        /// </summary>
        public static string LastScreen(string output) => output.Substring(output.LastIndexOf("== "));
    }

    /// <summary>
    /// Script input that runs an action on the main thread right after the given command, before
    /// the work that command starts goes on.
    /// </summary>
    class After : StringReader
    {
        readonly string command;
        readonly Action action;

        public After(string command, Action action, params string[] lines) : base(string.Join("\n", lines))
        {
            this.command = command;
            this.action = action;
        }

        public override string ReadLine()
        {
            string line = base.ReadLine();
            if (line == command)
                SynchronizationContext.Current.Post(_ => action(), null);
            return line;
        }
    }
}
