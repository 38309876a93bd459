// Stands in for the device's screen and touch (there is no Xamarin.Forms renderer for this machine):
// it shows the Application's MainPage and the modal pages pushed over it, makes them platform-enabled
// so their alerts and action sheets reach it, prints the page as text and carries out the user's
// touch commands on the named views. Everything here runs on the main thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xuni.Forms.Input;

namespace Launcher
{
    internal sealed class Screen : INavigation
    {
        static readonly FieldInfo scopeNames = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly string[] touchCommands = { "type", "tap", "pick", "check", "row", "page" };

        readonly LauncherHost host;
        readonly List<object> alerts = new List<object>();
        readonly List<Page> modals = new List<Page>();
        readonly HashSet<Page> watched = new HashSet<Page>();
        Xamarin.Forms.Application app;
        Page root;
        Activity activity;
        bool attached;
        bool dirty;

        public Screen(LauncherHost host)
        {
            this.host = host;
        }

        /// <summary>While true, changes are printed only at the command's end.</summary>
        public bool InCommand { get; set; }

        public string Last { get; private set; } = "";

        Page Top
        {
            get { return modals.LastOrDefault() ?? root; }
        }

        /// <summary>The Application loaded by an activity: its MainPage (and every page that replaces it) goes on this screen.</summary>
        public void Load(Xamarin.Forms.Application application)
        {
            app = application;
            app.NavigationProxy.Inner = this;
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
                    OnMain(() => SetRoot(app.MainPage));
            };
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => AddAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => AddAlert(args));
            root = app.MainPage;
            Enable(root);
        }

        /// <summary>The activity now in front (null: none). The app's pages are on the screen while its Forms activity is.</summary>
        public void Foreground(Activity front)
        {
            activity = front;
            bool show = app != null && front is FormsAppCompatActivity forms && forms.LoadedApplication == app;
            if (show && !attached)
            {
                attached = true;
                Enable(Top);
                Top?.SendAppearing();
            }
            else if (!show && attached)
            {
                attached = false;
                Top?.SendDisappearing();
            }
            MarkDirty();
        }

        void SetRoot(Page page)
        {
            if (page == root)
                return;
            Page old = Top;
            modals.Clear();
            root = page;
            Enable(root);
            if (attached)
            {
                old?.SendDisappearing();
                root?.SendAppearing();
            }
            MarkDirty();
        }

        /// <summary>Makes the page and its child pages platform-enabled, as their renderers would.</summary>
        void Enable(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            if (page is CarouselPage carousel && watched.Add(page))
                carousel.CurrentPageChanged += (s, e) => MarkDirty();
            if (page is TabbedPage tabs && watched.Add(page))
                tabs.CurrentPageChanged += (s, e) => MarkDirty();
            foreach (Page child in Children(page) ?? new List<Page>())
                Enable(child);
        }

        void AddAlert(object args)
        {
            lock (alerts)
                alerts.Add(args);
            MarkDirty();
        }

        static void OnMain(Action action)
        {
            if (MainThread.IsInvokeRequired)
                MainThread.Post(action);
            else
                action();
        }

        /// <summary>Something on the screen changed: it is printed once the main thread is free (or at the command's end).</summary>
        public void MarkDirty()
        {
            lock (alerts)
            {
                if (dirty)
                    return;
                dirty = true;
            }
            MainThread.Post(() =>
            {
                if (dirty && !InCommand)
                    Print();
            });
        }

        public void Print()
        {
            dirty = false;
            var lines = new List<string>();
            if (activity == null)
                lines.Add("== no activity (the app is in the background)");
            else if (!attached)
                lines.Add("== activity " + activity.GetType().Name);
            else
                lines.AddRange(Collect(true).Where(item => item.Line != null).Select(item => item.Line));
            lock (alerts)
                lines.AddRange(alerts.Select(AlertLine));
            Last = string.Join("\n", lines) + "\n";
            foreach (string line in lines)
                host.Write(line);
        }

        static string AlertLine(object args)
        {
            if (args is AlertArguments alert)
                return "! alert " + Q(alert.Title) + " " + Q(alert.Message) + Buttons(alert.Accept, alert.Cancel);
            var sheet = (ActionSheetArguments)args;
            return "! sheet " + Q(sheet.Title) + Buttons((sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Destruction, sheet.Cancel }).ToArray());
        }

        static string Buttons(params string[] buttons)
        {
            return string.Concat(buttons.Where(b => b != null).Select(b => " [" + b + "]"));
        }

        // ---- what is on the screen ----

        /// <summary>One printed line: the page, a named view, a ListView row, or (not printed) a row's context action.</summary>
        sealed class Item
        {
            public string Name;
            public string Line;
            public object Target;
            public bool Visible = true;
            public ListView List;
            public int Row = -1;
        }

        /// <summary>The page lines, then each named view of the page shown (for a carousel or tabs, of its current child) in tree order.</summary>
        List<Item> Collect(bool lines)
        {
            var items = new List<Item>();
            Page page = Top;
            if (page == null)
                return items;
            var names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            AddNames(page, names);
            items.Add(new Item { Line = "== page " + TypeName(page) + " " + Q(page.Title) + (modals.Count > 0 ? " modal" : "") });
            for (IList<Page> children = Children(page); children != null; children = Children(page))
            {
                Page current = Current(page);
                string Name(Page p) => names.TryGetValue(p, out string n) ? n : TypeName(p);
                items.Add(new Item { Line = "-- child " + children.IndexOf(current) + " " + (current == null ? "none" : Name(current) + " " + Q(current.Title)) + " of [" + string.Join(",", children.Select(Name)) + "]" });
                if (current == null)
                    return items;
                page = current;
                AddNames(page, names);
            }
            Walk(page, true, names, "", "  ", items, lines);
            return items;
        }

        static void AddNames(Element element, Dictionary<object, string> names)
        {
            for (Type t = element.GetType(); t != null && t.Assembly != typeof(Page).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Element).IsAssignableFrom(f.FieldType) && f.Name.IndexOf('<') < 0 && f.GetValue(element) is Element e)
                        names.TryAdd(e, f.Name);
                }
            }
            if (NameScope.GetNameScope(element) is NameScope scope && scopeNames?.GetValue(scope) is Dictionary<string, object> registered)
                foreach (KeyValuePair<string, object> pair in registered)
                    names.TryAdd(pair.Value, pair.Key);
        }

        /// <summary>
        /// The views under <paramref name="element"/>: those with a name (field, name scope, else
        /// StyleId) become items named prefix+name; a named ListView is followed by its rows.
        /// </summary>
        static void Walk(Element element, bool visible, Dictionary<object, string> names, string prefix, string indent, List<Item> items, bool lines)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                if (!(child is View view))
                    continue;
                bool shown = visible && view.IsVisible;
                string name = names.TryGetValue(view, out string n) ? n : view.StyleId;
                if (string.IsNullOrEmpty(name))
                    name = Unnamed(view, prefix, items);
                if (!string.IsNullOrEmpty(name))
                {
                    items.Add(new Item { Name = prefix + name, Target = view, Visible = shown, Line = lines ? indent + prefix + name + " " + Describe(view, shown) : null });
                    if (view is ListView list)
                        AddRows(list, prefix + name, shown, indent + "  ", items, lines);
                }
                if (!(view is ListView))
                    Walk(view, shown, names, prefix, indent, items, lines);
            }
        }

        /// <summary>
        /// A name for a view the XAML leaves unnamed but a finger can still use: a Button by its
        /// text (or image file), a view with a tap gesture by its image file or type, a Switch,
        /// Picker or check box by its type, in quotes ("OK", "arrowR.png", "Switch"); a second one
        /// of the same name on the page gets "#2".
        /// </summary>
        static string Unnamed(View view, string prefix, List<Item> items)
        {
            string label = null;
            if (view is Button button)
                label = string.IsNullOrEmpty(button.Text) ? FileName(button.ImageSource) : button.Text;
            else if (view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                label = view is Image image ? FileName(image.Source) : view.GetType().Name;
            else if (view is Switch || view is Picker || view is CheckBox)
                label = view.GetType().Name;
            if (string.IsNullOrEmpty(label))
                return null;
            string name = "\"" + label + "\"";
            for (int i = 2; items.Any(item => item.Name == prefix + name); i++)
                name = "\"" + label + "\"#" + i;
            return name;
        }

        static string FileName(ImageSource source)
        {
            return source is FileImageSource file && !string.IsNullOrEmpty(file.File) ? System.IO.Path.GetFileName(file.File.Trim('"')) : null;
        }

        /// <summary>The rows of a ListView, made from its ItemTemplate with the row's item as BindingContext (as the list's renderer asks for them).</summary>
        static void AddRows(ListView list, string listName, bool visible, string indent, List<Item> items, bool lines)
        {
            ITemplatedItemsList<Cell> cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                Cell cell = cells[i];
                string rowName = listName + "[" + i + "]";
                string actions = string.Concat(cell.ContextActions.Select(m => " {" + m.Text + "}"));
                items.Add(new Item { Name = rowName, Target = cell, Visible = visible, List = list, Row = i, Line = lines ? indent + "[" + i + "] " + RowText(cell) + actions : null });
                foreach (MenuItem action in cell.ContextActions)
                    items.Add(new Item { Name = rowName + "." + action.Text, Target = action, Visible = visible });
                var names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
                AddNames(cell, names);
                if (cell is ViewCell viewCell && viewCell.View != null)
                {
                    AddNames(viewCell.View, names);
                    Walk(viewCell, visible, names, rowName + ".", indent, items, lines);
                }
            }
        }

        static string RowText(Cell cell)
        {
            var texts = new List<string>();
            if (cell is TextCell textCell)
                texts.AddRange(new[] { textCell.Text, textCell.Detail });
            else if (cell is ViewCell viewCell && viewCell.View != null)
                CollectTexts(viewCell.View, texts);
            return string.Join(" | ", texts.Where(t => !string.IsNullOrEmpty(t)).Select(t => t.Replace("\n", " ")));
        }

        static void CollectTexts(View view, List<string> texts)
        {
            if (!view.IsVisible)
                return;
            if (view is Label label)
                texts.Add(label.Text);
            else if (view is InputView input)
                texts.Add(input.Text);
            foreach (Element child in ((IElementController)view).LogicalChildren)
                if (child is View v)
                    CollectTexts(v, texts);
        }

        static string Describe(View view, bool visible)
        {
            string state;
            switch (view)
            {
                case XuniComboBox combo:
                    state = "items=[" + string.Join(",", combo.DisplayItems) + "] selected=" + combo.SelectedIndex + " text=" + Q(combo.Text);
                    break;
                case Picker picker:
                    state = "items=[" + string.Join(",", picker.Items) + "] selected=" + picker.SelectedIndex;
                    break;
                case CheckBox check:
                    state = check.IsChecked ? "on" : "off";
                    break;
                case Switch toggle:
                    state = toggle.IsToggled ? "on" : "off";
                    break;
                case InputView input:
                    state = "text=" + Q(input.Text);
                    break;
                case Label label:
                    state = "text=" + Q(label.Text ?? label.FormattedText?.ToString());
                    break;
                case Button button:
                    state = "text=" + Q(button.Text);
                    break;
                case DatePicker date:
                    state = "date=" + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                case ActivityIndicator busy:
                    state = busy.IsRunning ? "running" : "stopped";
                    break;
                case ListView list:
                    state = "rows=" + ((ITemplatedItemsView<Cell>)list).TemplatedItems.Count + " selected=" + IndexOf(list.ItemsSource, list.SelectedItem);
                    break;
                default:
                    state = null;
                    break;
            }
            return TypeName(view) + (state == null ? "" : " " + state) + (view.IsEnabled ? "" : " disabled") + (visible ? "" : " hidden");
        }

        static int IndexOf(System.Collections.IEnumerable source, object item)
        {
            int i = 0;
            if (item != null && source != null)
                foreach (object o in source)
                {
                    if (Equals(o, item))
                        return i;
                    i++;
                }
            return -1;
        }

        static IList<Page> Children(Page page)
        {
            if (page is CarouselPage carousel)
                return carousel.Children.Cast<Page>().ToList();
            if (page is TabbedPage tabs)
                return tabs.Children.ToList();
            return null;
        }

        /// <summary>The child shown. A carousel's pager scrolls to CurrentPage's index, clamped: a CurrentPage that is no child shows the first child.</summary>
        static Page Current(Page page)
        {
            if (page is CarouselPage carousel)
                return carousel.Children.Contains(carousel.CurrentPage) ? carousel.CurrentPage : carousel.Children.FirstOrDefault();
            return (page as TabbedPage)?.CurrentPage;
        }

        static string TypeName(object o)
        {
            string name = o.GetType().Name;
            int tick = name.IndexOf('`');
            return tick < 0 ? name : name.Substring(0, tick);
        }

        static string Q(string s)
        {
            return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }

        // ---- commands ----

        public void Run(string line)
        {
            string text = line.Trim();
            int space = text.IndexOf(' ');
            string verb = space < 0 ? text : text.Substring(0, space);
            string rest = space < 0 ? "" : text.Substring(space + 1).Trim();
            if (verb.Length == 0 || verb == "show" || verb == "quit")
                return;
            bool alertOpen;
            lock (alerts)
                alertOpen = alerts.Count > 0;
            if (touchCommands.Contains(verb) && alertOpen)
            {
                Say("an alert is open: answer it first");
                return;
            }
            if (touchCommands.Contains(verb) && !attached)
            {
                Say("no page on the screen");
                return;
            }
            switch (verb)
            {
                case "type":
                    {
                        int cut = rest.IndexOf(' ');
                        Type(cut < 0 ? rest : rest.Substring(0, cut), cut < 0 ? "" : rest.Substring(cut + 1));
                        break;
                    }
                case "tap":
                    Tap(rest);
                    break;
                case "pick":
                case "check":
                case "row":
                    {
                        int cut = rest.LastIndexOf(' ');
                        if (cut < 0)
                            Say("usage: " + verb + " NAME " + (verb == "check" ? "on|off" : "INDEX"));
                        else if (verb == "check")
                            Check(rest.Substring(0, cut), rest.Substring(cut + 1));
                        else if (!int.TryParse(rest.Substring(cut + 1), out int index))
                            Say("not an index: " + rest.Substring(cut + 1));
                        else if (verb == "pick")
                            Pick(rest.Substring(0, cut), index);
                        else
                            Tap(rest.Substring(0, cut) + "[" + index + "]");
                        break;
                    }
                case "page":
                    ShowChild(rest);
                    break;
                case "back":
                    Back(alertOpen);
                    break;
                case "answer":
                    Answer(rest);
                    break;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    {
                        Say("usage: wait SECONDS");
                        break;
                    }
                    InCommand = false;
                    MainThread.RunUntil(() => host.Ended, TimeSpan.FromSeconds(seconds));
                    InCommand = true;
                    break;
                default:
                    Say("unknown command: " + verb);
                    break;
            }
        }

        void Say(string message)
        {
            host.Write("? " + message);
        }

        /// <summary>The named item the user can reach: shown and enabled.</summary>
        Item Find(string name)
        {
            Item item = Collect(false).FirstOrDefault(i => i.Name == name);
            if (item == null)
                Say("no view named " + name);
            else if (!item.Visible)
                Say(name + " is hidden");
            else if (item.Target is VisualElement element && !element.IsEnabled)
                Say(name + " is disabled");
            else if (item.List != null && !item.List.IsEnabled)
                Say("the list of " + name + " is disabled");
            else
                return item;
            return null;
        }

        /// <summary>Focus, the whole text at once (one TextChanged), the keyboard's Done (Completed), focus leaves.</summary>
        void Type(string name, string text)
        {
            Item item = Find(name);
            if (item == null)
                return;
            if (!(item.Target is InputView input))
            {
                Say(name + " does not take text");
                return;
            }
            input.SetValue(VisualElement.IsFocusedPropertyKey, true);
            input.Text = text;
            if (input is Entry entry)
                entry.SendCompleted();
            else if (input is Editor editor)
                editor.SendCompleted();
            input.SetValue(VisualElement.IsFocusedPropertyKey, false);
        }

        /// <summary>
        /// A button's click; a row's tap (selection, then ItemTapped); a row's context action; else
        /// the tap gestures of the view or of the nearest parent that has one.
        /// </summary>
        void Tap(string name)
        {
            Item item = Find(name);
            if (item == null)
                return;
            switch (item.Target)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case Cell cell:
                    if (cell.IsEnabled)
                        item.List.NotifyRowTapped(item.Row, cell);
                    else
                        Say(name + " is disabled");
                    return;
                case MenuItem action:
                    ((IMenuItemController)action).Activate();
                    return;
            }
            for (Element e = (Element)item.Target; e is View view; e = e.Parent)
            {
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps.Count > 0)
                {
                    foreach (TapGestureRecognizer tap in taps)
                        tap.SendTapped(view);
                    return;
                }
            }
            Say(name + " cannot be tapped");
        }

        void Pick(string name, int index)
        {
            Item item = Find(name);
            if (item == null)
                return;
            int count = item.Target is Picker p ? p.Items.Count : item.Target is XuniComboBox c ? c.DisplayItems.Count : -1;
            if (count < 0)
                Say(name + " has nothing to pick");
            else if (index < -1 || index >= count)
                Say("no item " + index + " in " + name);
            else if (item.Target is Picker picker)
                picker.SelectedIndex = index;
            else
                ((XuniComboBox)item.Target).SelectedIndex = index;
        }

        void Check(string name, string state)
        {
            Item item = Find(name);
            if (item == null)
                return;
            if (state != "on" && state != "off")
                Say("usage: check NAME on|off");
            else if (item.Target is CheckBox check)
                check.IsChecked = state == "on";
            else if (item.Target is Switch toggle)
                toggle.IsToggled = state == "on";
            else
                Say(name + " cannot be checked");
        }

        void ShowChild(string rest)
        {
            Page page = Top;
            while (Children(Current(page)) != null)
                page = Current(page);
            IList<Page> children = Children(page);
            if (children == null)
                Say("the page has no children");
            else if (!int.TryParse(rest, out int index) || index < 0 || index >= children.Count)
                Say("no child " + rest);
            else if (page is CarouselPage carousel)
                carousel.CurrentPage = (ContentPage)children[index];
            else
                ((TabbedPage)page).CurrentPage = children[index];
        }

        /// <summary>
        /// The back key: an open alert is dismissed (false; an action sheet gives null); else the page
        /// shown gets it (SendBackButtonPressed); if nothing takes it, the activity does.
        /// </summary>
        void Back(bool alertOpen)
        {
            if (alertOpen)
            {
                object args;
                lock (alerts)
                {
                    args = alerts[0];
                    alerts.RemoveAt(0);
                }
                if (args is AlertArguments alert)
                    alert.SetResult(false);
                else
                    ((ActionSheetArguments)args).SetResult(null);
                return;
            }
            if (activity == null)
            {
                Say("no activity");
                return;
            }
            if (attached && Top.SendBackButtonPressed())
                return;
            host.BackToActivity();
        }

        /// <summary>Presses a button of the oldest open alert or action sheet.</summary>
        void Answer(string button)
        {
            object args;
            lock (alerts)
                args = alerts.FirstOrDefault();
            if (args == null)
            {
                Say("no alert is open");
                return;
            }
            if (args is AlertArguments alert)
            {
                if (button != alert.Accept && button != alert.Cancel)
                {
                    Say("the alert has no button " + button);
                    return;
                }
                Close(args);
                alert.SetResult(button == alert.Accept);
                return;
            }
            var sheet = (ActionSheetArguments)args;
            if (!(sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Cancel, sheet.Destruction }).Contains(button))
            {
                Say("the action sheet has no button " + button);
                return;
            }
            Close(args);
            sheet.SetResult(button);
        }

        void Close(object args)
        {
            lock (alerts)
                alerts.Remove(args);
        }

        // ---- INavigation: the modal pages shown over the MainPage ----

        public IReadOnlyList<Page> ModalStack
        {
            get { return modals.ToList(); }
        }

        public IReadOnlyList<Page> NavigationStack
        {
            get { return new List<Page>(); }
        }

        public Task PushModalAsync(Page page)
        {
            return PushModalAsync(page, true);
        }

        /// <summary>
        /// The animated argument is ignored here, and the returned task is already complete even
        /// when the push has only been posted to the main thread and has not happened yet.
        /// Xamarin.Forms on Android animates the modal page when animated is true.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            OnMain(() =>
            {
                Page old = Top;
                modals.Add(page);
                Enable(page);
                if (attached)
                {
                    old?.SendDisappearing();
                    page.SendAppearing();
                }
                MarkDirty();
            });
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            return PopModalAsync(true);
        }

        /// <summary>
        /// The animated argument is ignored here, as in the push above. The task gives back the
        /// page at once, while its removal, its SendDisappearing and the new top page's
        /// SendAppearing may still be waiting on the main thread. Xamarin.Forms on Android animates
        /// the pop when animated is true.
        /// </summary>
        public Task<Page> PopModalAsync(bool animated)
        {
            Page page = modals.LastOrDefault();
            if (page == null)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            OnMain(() =>
            {
                modals.Remove(page);
                if (attached)
                {
                    page.SendDisappearing();
                    Top?.SendAppearing();
                }
                MarkDirty();
            });
            return Task.FromResult(page);
        }

        public void InsertPageBefore(Page page, Page before)
        {
            throw NoStack();
        }

        public Task<Page> PopAsync()
        {
            throw NoStack();
        }

        public Task<Page> PopAsync(bool animated)
        {
            throw NoStack();
        }

        public Task PopToRootAsync()
        {
            throw NoStack();
        }

        public Task PopToRootAsync(bool animated)
        {
            throw NoStack();
        }

        public Task PushAsync(Page page)
        {
            throw NoStack();
        }

        public Task PushAsync(Page page, bool animated)
        {
            throw NoStack();
        }

        public void RemovePage(Page page)
        {
            throw NoStack();
        }

        static Exception NoStack()
        {
            return new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }
    }
}
