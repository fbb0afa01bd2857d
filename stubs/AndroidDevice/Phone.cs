// Stand-in for an Android phone: launches the app's MainLauncher activity as Android does and
// drives it from the console, one command a line, printing the screen after each command.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidDevice
{
    /// <summary>
    /// The main thread: work posted to it runs on the thread that runs the device.
    /// </summary>
    public sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// Unlike SynchronizationContext's own Post, which queues work to the thread pool, work
        /// posted here waits until RunUntilIdle runs it on the device's thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => work.Add(() => d(state));

        /// <summary>
        /// Runs posted work until none comes for 300 ms.
        /// </summary>
        internal void RunUntilIdle()
        {
            while (Phone.Running && work.TryTake(out Action action, 300))
                action();
        }
    }

    public static class Phone
    {
        static readonly object alerts = new object();
        static TextReader input;
        static TextWriter output;
        static Activity activity;

        internal static MainLoop MainLoop;
        internal static bool Running;
        internal static bool Gps;
        internal static Location Fix;
        internal static HashSet<string> Grants;
        internal static List<Contact> AddressBook;

        /// <summary>
        /// The device folder: ANDROID_DEVICE_DIR, else "device" in the current folder.
        /// </summary>
        internal static string Folder => Path.GetFullPath(Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR") ?? "device");

        static Phone()
        {
            // Every alert is answered at once with false, the result of its cancel button, whereas
            // on a phone the user chooses.
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                Print($"[alert] {alert.Title} | {alert.Message} | {alert.Cancel}");
                alert.SetResult(false);
            });
        }

        public static void Main() => Run(Console.In, Console.Out);

        /// <summary>
        /// Starts the app on a new phone and runs the commands read from input until quit, the
        /// end of input, or the app's end.
        /// </summary>
        public static void Run(TextReader reader, TextWriter writer)
        {
            input = reader;
            output = writer;
            Running = true;
            Gps = true;
            Fix = null;
            Grants = new HashSet<string>();
            AddressBook = new List<Contact>();
            var previous = SynchronizationContext.Current;
            MainLoop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(MainLoop);
            try
            {
                Execute(() =>
                {
                    activity = (Activity)Activator.CreateInstance(FindLauncher());
                    activity.Create();
                });
                string line;
                while (Running && (line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "quit")
                        break;
                    if (line.Length > 0 && !line.StartsWith("#"))
                        Execute(() => Command(line));
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static Type FindLauncher()
        {
            string folder = Path.GetDirectoryName(typeof(Phone).Assembly.Location);
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                Type launcher = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                if (launcher != null)
                    return launcher;
            }
            throw new InvalidOperationException("No activity with MainLauncher = true in " + folder);
        }

        /// <summary>
        /// Runs a command and the work it posts, then prints the screen; an exception that
        /// escapes ends the app, as on a phone.
        /// </summary>
        static void Execute(Action command)
        {
            try
            {
                command();
                MainLoop.RunUntilIdle();
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Print($"[crash] {e.GetType().Name}: {e.Message}");
                Running = false;
            }
            if (Running)
                PrintScreen();
        }

        internal static void Post(Action action) => MainLoop.Post(_ => action(), null);

        internal static void Print(string line)
        {
            output.WriteLine(line);
            output.Flush();
        }

        /// <summary>
        /// Prints a prompt and reads its answer from the next line.
        /// </summary>
        internal static string Ask(string prompt)
        {
            Print(prompt);
            return input.ReadLine()?.Trim();
        }

        /// <summary>
        /// Shows the app's main page. A NavigationPage is drawn as Android's renderer draws it:
        /// a pop ends after the work under way, and each switch of page makes the old one
        /// disappear and the new one appear.
        /// </summary>
        internal static void Show(Page page)
        {
            if (page is NavigationPage navigation)
            {
                navigation.PopRequested += (sender, e) => e.Task = Drawn();
                navigation.Pushed += (sender, e) => Switch(navigation.Pages.Reverse().ElementAt(1), e.Page);
                navigation.Popped += (sender, e) => Switch(e.Page, navigation.CurrentPage);
                navigation.CurrentPage.IsPlatformEnabled = true;
            }
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        static async Task<bool> Drawn()
        {
            await Task.Yield();
            return true;
        }

        static void Switch(Page from, Page to)
        {
            from.SendDisappearing();
            to.IsPlatformEnabled = true;
            to.SendAppearing();
        }

        static Page CurrentPage()
        {
            Page page = Xamarin.Forms.Application.Current.MainPage;
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        static IEnumerable<Element> Elements(Element element) =>
            new[] { element }.Concat(element.LogicalChildren.SelectMany(Elements));

        /// <summary>
        /// The page's x:Name fields, by element.
        /// </summary>
        static Dictionary<Element, string> Names(Page page) =>
            page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => typeof(Element).IsAssignableFrom(f.FieldType) && f.GetValue(page) != null)
                .ToDictionary(f => (Element)f.GetValue(page), f => f.Name);

        static Element Named(Page page, string name) => Names(page).FirstOrDefault(p => p.Value == name).Key;

        static IEnumerable<Span> Links(Page page) =>
            Elements(page).OfType<Label>().Where(l => l.FormattedText != null).SelectMany(l => l.FormattedText.Spans)
                .Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any());

        static void PrintScreen()
        {
            Page page = CurrentPage();
            Dictionary<Element, string> names = Names(page);
            Print($"== {page.Title ?? page.GetType().Name} ==");
            foreach (Element element in Elements(page))
            {
                string name = names.TryGetValue(element, out string n) ? " " + n : string.Empty;
                switch (element)
                {
                    case Label label when label.FormattedText != null:
                        foreach (Span span in label.FormattedText.Spans)
                            foreach (TapGestureRecognizer tap in span.GestureRecognizers.OfType<TapGestureRecognizer>())
                                Print($"link \"{span.Text}\" -> {tap.CommandParameter}");
                        break;
                    case Label label when name.Length > 0 || !string.IsNullOrEmpty(label.Text):
                        Print($"label{name}: {label.Text}");
                        break;
                    case Button button:
                        Print($"button{name} \"{button.Text}\"" + (button.IsEnabled ? string.Empty : " (disabled)"));
                        break;
                    case Entry entry:
                        Print($"entry{name}: \"{entry.Text}\"");
                        break;
                    case Picker picker:
                        string item = picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : string.Empty;
                        Print($"picker{name}: {item} ({picker.Items.Count} items)");
                        break;
                    case ActivityIndicator indicator when indicator.IsRunning:
                        Print("busy");
                        break;
                }
            }
        }

        static void Command(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arguments = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            int nameEnd = arguments.IndexOf(' ');
            string name = nameEnd < 0 ? arguments : arguments.Substring(0, nameEnd);
            string text = nameEnd < 0 ? string.Empty : arguments.Substring(nameEnd + 1).Trim();
            Page page = CurrentPage();
            Element named = Named(page, name);

            switch (verb)
            {
                case "tap":
                    Tap(page, arguments);
                    break;
                case "type" when named is Entry entry:
                    entry.Text = text;
                    break;
                case "pick" when named is Picker picker:
                    picker.SelectedIndex = picker.Items.IndexOf(text);
                    break;
                case "back":
                    activity.OnBackPressed();
                    break;
                case "contact":
                    string[] fields = (arguments + "||").Split('|');
                    AddressBook.Add(new Contact
                    {
                        DisplayName = fields[0].Trim(),
                        Phones = List(fields[1]).Select(p => new ContactPhone(p)).ToList(),
                        Emails = List(fields[2]).Select(e => new ContactEmail(e)).ToList()
                    });
                    break;
                case "gps":
                    Gps = arguments == "on";
                    break;
                case "geo":
                    double[] fix = arguments.Split(' ').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                    Fix = new Location(fix[0], fix[1], fix[2]);
                    break;
                default:
                    Print("? " + line);
                    break;
            }
        }

        static IEnumerable<string> List(string commaSeparated) =>
            commaSeparated.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);

        /// <summary>
        /// Taps a button (by x:Name or text), a picker (lists its items) or a link (by text or
        /// URL).
        /// </summary>
        static void Tap(Page page, string target)
        {
            Element named = Named(page, target);
            if (named is Picker picker)
            {
                Print("items: " + string.Join(", ", picker.Items));
                return;
            }
            Button button = named as Button ?? Elements(page).OfType<Button>().FirstOrDefault(b => b.Text == target);
            if (button != null)
            {
                if (button.IsEnabled)
                    button.SendClicked();
                return;
            }
            Span link = Links(page).FirstOrDefault(s => s.Text == target
                || s.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => Equals(t.CommandParameter, target)));
            if (link == null)
            {
                Print("? " + target);
                return;
            }
            foreach (TapGestureRecognizer tap in link.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.Command?.Execute(tap.CommandParameter);
        }
    }
}
