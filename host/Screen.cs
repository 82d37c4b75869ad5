using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MivaRio.Host
{
    /// <summary>
    /// The user's hands on the stand-in phone: finds what the visible page shows by its x:Name or its
    /// text, and taps, types and picks on it. Every call runs on the main thread.
    /// </summary>
    public class Screen
    {
        readonly FormsPlatform platform;
        /// <summary>
        /// Built item views are keyed weakly by their data item, so each walk over an ItemsView
        /// returns the same view for an item (text typed into it stays visible to later finds), and
        /// an entry lasts only as long as its item.
        /// </summary>
        static readonly ConditionalWeakTable<object, View> itemViews = new ConditionalWeakTable<object, View>();

        public Screen(FormsPlatform platform) { this.platform = platform; }

        /// <summary>The page the user sees: a popup, else the top modal page, else the main page's current page.</summary>
        public Page Page => platform.Invoke(() => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Inner(platform.Top));

        /// <summary>
        /// Descends through Shell, TabbedPage and NavigationPage to the leaf page; a Shell or
        /// TabbedPage with no current page is returned itself.
        /// </summary>
        static Page Inner(Page page)
        {
            switch (page)
            {
                case Shell shell: return shell.CurrentPage == null ? shell : Inner(shell.CurrentPage);
                case TabbedPage tabs: return tabs.CurrentPage == null ? tabs : Inner(tabs.CurrentPage);
                case NavigationPage navigation: return Inner(navigation.CurrentPage);
                default: return page;
            }
        }

        /// <summary>What the page holds, the items of its lists included, as a renderer would build them.</summary>
        static IEnumerable<Element> Elements(Element element)
        {
            yield return element;
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            // A ListView's children are replaced by the views of its ViewCells (other cell types
            // are left out); an ItemsView gets one template view per item, and without a source or
            // template it keeps its logical children.
            if (element is ListView list)
                children = list.TemplatedItems.OfType<ViewCell>().Select(cell => (Element)cell.View);
            else if (element is ItemsView items && items.ItemsSource != null && items.ItemTemplate != null)
                children = items.ItemsSource.Cast<object>().Select(item => (Element)itemViews.GetValue(item, _ =>
                {
                    var view = (View)items.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    view.Parent = items;
                    return view;
                }));
            // Children are snapshotted and null ones dropped (a ViewCell may have no View) before
            // recursing depth-first.
            foreach (var child in children.Where(c => c != null).ToList())
                foreach (var descendant in Elements(child))
                    yield return descendant;
        }

        /// <summary>
        /// Gives the text a user would read on the element; for example, a Button with empty Text
        /// and a FileImageSource "plus.png" reads as "plus.png", and an empty Entry reads as its
        /// placeholder.
        /// </summary>
        static string TextOf(Element element)
        {
            switch (element)
            {
                case Button button: return string.IsNullOrEmpty(button.Text) ? FileOf(button.ImageSource) : button.Text;
                case Image image: return FileOf(image.Source);
                case ImageButton image: return FileOf(image.Source);
                case Label label: return label.Text;
                case Entry entry: return string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                case Editor editor: return string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text;
                case Picker picker: return picker.SelectedItem?.ToString() ?? picker.Title;
                case RadioButton radio: return radio.Content?.ToString();
                case WebView web: return (web.Source as UrlWebViewSource)?.Url;
                default: return null;
            }
        }

        static string FileOf(ImageSource source) => (source as FileImageSource)?.File;

        /// <summary>
        /// Non-visual elements count as visible; a visual one must be visible along its parent
        /// chain, which stops at the first ancestor that is not a VisualElement.
        /// </summary>
        static bool Visible(Element element) =>
            !(element is VisualElement visual) || (visual.IsVisible && (element.Parent == null || Visible(element.Parent)));

        /// <summary>The visible elements of type T named or showing the key, the exact text first.</summary>
        public List<T> FindAll<T>(string key) where T : Element => platform.Invoke(() =>
        {
            var page = Page;
            var all = Elements(page).OfType<T>().Where(Visible).ToList();
            // Matching goes in three tiers, and only the first tier with results is returned:
            // StyleId, then exact text or placeholder, then a case-sensitive substring. For
            // example, with labels "Hantar" and "Hantar semula", key "Hantar" returns only the
            // first.
            var named = all.Where(e => e.StyleId == key).ToList();
            if (named.Count > 0) return named;
            var exact = all.Where(e => TextOf(e) == key || (e as InputView)?.Placeholder == key).ToList();
            return exact.Count > 0 ? exact : all.Where(e => TextOf(e)?.Contains(key) == true).ToList();
        });

        public T Find<T>(string key) where T : Element =>
            FindAll<T>(key).FirstOrDefault() ?? throw new InvalidOperationException($"no {typeof(T).Name} \"{key}\" on {Show()}");

        static bool Tappable(Element e) => e is Button || e is ImageButton || e is CheckBox || e is RadioButton
            || (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any());

        /// <summary>Taps what shows the key: the tap goes to it, or to the nearest element holding it that takes taps.</summary>
        public void Tap(string key, int index = 0)
        {
            // Climbs from the match to the first ancestor that takes taps, so a Label inside a
            // Frame with a TapGestureRecognizer taps the Frame. Distinct makes several matches
            // inside one target count once, and index counts distinct targets: with "Lihat" shown
            // in two rows, index 1 taps the second row.
            Element TapTarget(Element e) => e == null || Tappable(e) ? e : TapTarget(e.Parent);
            var element = FindAll<Element>(key).Select(TapTarget).Where(e => e != null).Distinct().Skip(index).FirstOrDefault()
                ?? throw new InvalidOperationException($"{Page?.GetType().Name} shows nothing to tap as \"{key}\"");
            // Every Tappable kind is a VisualElement, so the cast holds; a disabled target throws
            // to the caller before any tap is queued.
            platform.Invoke(() => Enabled((VisualElement)element, key));
            platform.Later(() =>
            {
                switch (element)
                {
                    case Button button: button.SendClicked(); break;
                    case ImageButton image: image.SendClicked(); break;
                    case CheckBox box: box.IsChecked = !box.IsChecked; break;
                    case RadioButton radio: radio.IsChecked = true; break;
                    // The recognizers are copied before firing, and each TapGestureRecognizer on
                    // the view receives the tap.
                    case View view: foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view); break;
                }
            });
        }

        public void Type(string key, string text)
        {
            // Only Entry, Editor and other InputViews match. The lookup and the text change run in
            // separate main-thread calls.
            var element = Find<InputView>(key);
            platform.Invoke(() => { Enabled(element, key); element.Text = text; });
        }

        /// <summary>A disabled control takes no tap, text or pick from the user.</summary>
        static void Enabled(VisualElement element, string key)
        {
            if (!element.IsEnabled) throw new InvalidOperationException($"\"{key}\" is disabled");
        }

        public void Pick(string key, string item)
        {
            var picker = Find<Picker>(key);
            platform.Invoke(() =>
            {
                Enabled(picker, key);
                // The item must equal a picker entry exactly; otherwise the error lists every
                // offered entry.
                var index = picker.Items.IndexOf(item);
                if (index < 0) throw new InvalidOperationException($"{key} offers no \"{item}\" but {string.Join(", ", picker.Items)}");
                picker.SelectedIndex = index;
            });
        }

        public void Date(string key, DateTime date)
        {
            var picker = Find<DatePicker>(key);
            platform.Invoke(() => picker.Date = date);
        }

        /// <summary>A tap on the tab with the title or icon: one of the page's own tabs, else one of the Shell's.</summary>
        public void TapTab(string title)
        {
            platform.Invoke(() =>
            {
                // Only the visible page's direct parent is checked for a TabbedPage, with tabs
                // matched by title or icon file. Shell tabs are searched only within the current
                // ShellItem, by title.
                if (Page.Parent is TabbedPage tabs && tabs.Children.FirstOrDefault(t => t.Title == title || FileOf(t.IconImageSource) == title) is Page page)
                    platform.Later(() => tabs.CurrentPage = page);
                else if (platform.Top is Shell shell && shell.CurrentItem.Items.FirstOrDefault(t => t.Title == title) is ShellSection section)
                    platform.Later(() => shell.CurrentItem.CurrentItem = section);
                else throw new InvalidOperationException($"no tab \"{title}\"");
            });
        }

        /// <summary>A tap on the map at the position.</summary>
        public void TapMap(string key, double latitude, double longitude)
        {
            var map = Find<Map>(key);
            platform.Later(() => map.SendMapClicked(new Position(latitude, longitude)));
        }

        /// <summary>The page's name and what it shows.</summary>
        public string Show() => platform.Invoke(() =>
        {
            var page = Page;
            // Each visible element becomes "StyleId: text" or just its text; blank lines and named
            // elements without text (ending in ": ") are dropped.
            var texts = Elements(page).Where(Visible).Select(e => (e.StyleId != null ? e.StyleId + ": " : "") + TextOf(e))
                .Where(t => !string.IsNullOrWhiteSpace(t) && !t.EndsWith(": "));
            return page?.GetType().Name + "\n  " + string.Join("\n  ", texts);
        });

        /// <summary>Waits until the condition, checked on the main thread, holds.</summary>
        public void WaitFor(Func<bool> condition, string what, int seconds = 20)
        {
            // Uses the wall clock and re-checks the condition on the main thread every 20 ms; on
            // timeout the message includes the current screen from Show.
            var until = DateTime.Now.AddSeconds(seconds);
            while (!platform.Invoke(condition))
            {
                if (DateTime.Now > until) throw new TimeoutException($"waited {seconds} s for {what}; the phone shows {Show()}");
                Thread.Sleep(20);
            }
        }

        /// <summary>Waits until a dialog containing the text has been shown.</summary>
        public void WaitForDialog(string text, int seconds = 20) =>
            WaitFor(() => { lock (User.Seen) return User.Seen.Any(s => s.Contains(text)); }, "a dialog with \"" + text + "\"", seconds);

        /// <summary>Waits until the page of type T is the one shown.</summary>
        public T WaitForPage<T>(int seconds = 20) where T : Page
        {
            WaitFor(() => Page is T, "page " + typeof(T).Name, seconds);
            return (T)Page;
        }

        /// <summary>Runs one command of the start's console: tap, type, pick, date, map, show.</summary>
        public string Command(string line)
        {
            // Splitting into at most three words keeps spaces in the last value: "type txtNama Ali
            // bin Abu" types "Ali bin Abu" into txtNama. "tap" and "tab" instead take everything
            // after their first four characters. Too few words throws IndexOutOfRangeException.
            var words = line.Trim().Split(new[] { ' ' }, 3);
            switch (words[0])
            {
                case "tap": Tap(line.Trim().Substring(4)); break;
                case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
                case "pick": Pick(words[1], words[2]); break;
                // Dates must be exactly yyyy-MM-dd, and map positions are parsed with invariant
                // culture, such as "map mapView 3.139,101.687".
                case "date": Date(words[1], DateTime.ParseExact(words[2], "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                case "map":
                    var at = words[2].Split(',');
                    TapMap(words[1], double.Parse(at[0], CultureInfo.InvariantCulture), double.Parse(at[1], CultureInfo.InvariantCulture));
                    break;
                case "tab": TapTab(line.Trim().Substring(4)); break;
                case "show": return Show();
                default: return "commands: tab TITLE, tap NAME|TEXT, type NAME|TEXT VALUE, pick NAME ITEM, date NAME yyyy-MM-dd, map NAME LAT,LNG, show, quit";
            }
            // Null tells the console that the command ran and there is nothing to print.
            return null;
        }
    }
}
