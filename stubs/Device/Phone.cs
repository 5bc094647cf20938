/*
 * Stand-in phone: starts the app's launcher activity as Android does, runs the app's main thread
 * and shows the screen as text after each command read from standard input: "tap N" or
 * "tap TEXT", "type N TEXT" ("\n" in TEXT is a line break), "tab TITLE", "back" and "show".
 * The screen lists the page title, the tabs, the toolbar items, then the labels, entries,
 * editors and buttons in order, each control numbered. End of input ends it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Xamarin.Forms;

namespace Device
{
    public class Phone
    {
        readonly MainLoop loop = new MainLoop();
        readonly List<Element> controls = new List<Element>();

        public static void Main()
        {
            Phone phone = Start();
            string command;
            while ((command = Console.ReadLine()) != null)
                phone.Do(command);
        }

        public static Phone Start()
        {
            Phone phone = new Phone();
            SynchronizationContext.SetSynchronizationContext(phone.loop);
            Type launcher = Assembly.Load("RALVEBEX.Android").GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ((Activity)Activator.CreateInstance(launcher)).PerformCreate(null);
            phone.loop.RunUntilIdle();
            Console.Write(phone.Screen());
            return phone;
        }

        /// <summary>
        /// The page on top: the last pushed page, or the current tab's own page.
        /// </summary>
        public Page Page
        {
            get
            {
                ShellSection section = Shell.Current.CurrentItem.CurrentItem;
                if (section.Stack.Count > 1)
                    return section.Stack[section.Stack.Count - 1];
                return ((IShellContentController)section.CurrentItem).GetOrCreateContent();
            }
        }

        public void Do(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tap":
                    Tap(Find(rest));
                    break;
                case "type":
                    string[] parts = rest.Split(new[] { ' ' }, 2);
                    if (Find(parts[0]) is InputView input)
                        input.Text = parts.Length > 1 ? parts[1].Replace("\\n", "\n") : "";
                    break;
                case "tab":
                    ShellItem tabs = Shell.Current.CurrentItem;
                    ShellSection tab = tabs.Items.FirstOrDefault(s => s.Title == rest);
                    if (tab == null)
                        Console.WriteLine("no tab " + rest);
                    else
                        tabs.CurrentItem = tab;
                    break;
                case "back":
                    if (!Shell.Current.SendBackButtonPressed())
                        Console.WriteLine("back: nothing to go back to");
                    break;
                case "show":
                    break;
                default:
                    Console.WriteLine("commands: tap N|TEXT, type N TEXT, tab TITLE, back, show");
                    break;
            }
            loop.RunUntilIdle();
            Console.Write(Screen());
        }

        public string Screen()
        {
            StringBuilder screen = new StringBuilder();
            Page page = Page;
            controls.Clear();
            screen.AppendLine($"==== {page.Title} ====");
            ShellItem tabs = Shell.Current.CurrentItem;
            if (tabs.Items.Count > 1)
                screen.AppendLine("tabs: " + string.Join(" | ", tabs.Items.Select(s => s == tabs.CurrentItem ? $"[{s.Title}]" : s.Title)));
            foreach (ToolbarItem item in page.ToolbarItems)
                Add(screen, item, "toolbar: " + Name(item));
            Show(screen, page);
            return screen.ToString();
        }

        void Show(StringBuilder screen, Element element)
        {
            switch (element)
            {
                case Label label:
                    screen.AppendLine("  " + label.Text);
                    break;
                case Entry entry:
                    Add(screen, entry, $"entry: {entry.Text} ({entry.Placeholder})");
                    break;
                case Editor editor:
                    Add(screen, editor, $"editor: {editor.Text?.Replace("\n", "\\n")} ({editor.Placeholder})");
                    break;
                case Button button:
                    Add(screen, button, "button: " + Name(button) + (button.IsEnabled ? "" : " (disabled)"));
                    break;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Show(screen, child);
        }

        void Add(StringBuilder screen, Element control, string text)
        {
            controls.Add(control);
            screen.AppendLine($"  [{controls.Count}] {text}");
        }

        static string Name(Element control)
        {
            if (control is ToolbarItem item)
                return item.Text ?? (item.IconImageSource as FileImageSource)?.File;
            return ((Button)control).Text;
        }

        Element Find(string key)
        {
            Element control = int.TryParse(key, out int number) && number >= 1 && number <= controls.Count
                ? controls[number - 1]
                : controls.FirstOrDefault(c => (c is Button || c is ToolbarItem) && Name(c) == key);
            if (control == null)
                Console.WriteLine("nothing numbered or named " + key);
            return control;
        }

        static void Tap(Element control)
        {
            if (control is Button button && button.IsEnabled)
                ((IButtonController)button).SendClicked();
            else if (control is ToolbarItem item)
                ((IMenuItemController)item).Activate();
        }

        /// <summary>
        /// The app's main thread: runs what is posted to it until no async work of the app is left
        /// (or none has come for ten seconds).
        /// </summary>
        sealed class MainLoop : SynchronizationContext
        {
            readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            int operations;

            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

            public override void OperationStarted() => Interlocked.Increment(ref operations);

            public override void OperationCompleted() => Interlocked.Decrement(ref operations);

            public override SynchronizationContext CreateCopy() => this;

            /// <summary>
            /// Unlike Android's main looper, which keeps waiting for as long as the app lives, this
            /// returns once the queue is empty and no async operation is counted, or once ten
            /// seconds pass with nothing posted while one is.
            /// </summary>
            public void RunUntilIdle()
            {
                while (queue.TryTake(out Action work, operations > 0 ? 10000 : 0))
                    work();
            }
        }
    }
}
