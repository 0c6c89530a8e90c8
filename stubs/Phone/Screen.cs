// Stand-in for the phone and its OS: the screen as text. The current page (top of the modal
// stack, else of the navigation stack, through a master-detail page to its detail), then each
// visible control, numbered, with what a person sees, then the open popups and the notifications.
// Controls carry the names they have in app.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Platform.Android;
using TortezoPage = Tortezo.Mobile.Page;

namespace DrareTra.Phone
{
    /// <summary>
    /// One screen: its lines, and what each numbered control does when tapped, typed into or
    /// picked from.
    /// </summary>
    internal sealed class Screen
    {
        private readonly List<Shown> _shown = new List<Shown>();
        private readonly Dictionary<View, string> _names = new Dictionary<View, string>();
        private readonly PageTracker _pages;
        private static readonly ConditionalWeakTable<CollectionView, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<CollectionView, Dictionary<object, View>>();
        private static readonly ConditionalWeakTable<Tortezo.Mobile.GridView, Dictionary<object, View>> GridCells = new ConditionalWeakTable<Tortezo.Mobile.GridView, Dictionary<object, View>>();
        private static readonly ConditionalWeakTable<View, Tortezo.Mobile.IControlParent> CellNames = new ConditionalWeakTable<View, Tortezo.Mobile.IControlParent>();

        public List<string> Lines { get; } = new List<string>();

        /// <summary>
        /// A numbered control.
        /// </summary>
        public sealed class Shown
        {
            public string Kind;
            public System.Action Tap;
            public Action<string> Type;
            public Action<int> Pick;
            public int Rows;
            public Action<int, Position> Drag;
        }

        public Shown Control(int number)
        {
            return number >= 1 && number <= _shown.Count ? _shown[number - 1] : null;
        }

        public Screen(FormsAppCompatActivity activity, PageTracker pages, Action<int> openNotification)
        {
            _pages = pages;
            if (activity.IsFinishing)
                Lines.Add("(the app has left the screen)");
            var mainPage = Xamarin.Forms.Application.Current?.MainPage;
            if (mainPage == null)
            {
                Lines.Add("(nothing on the screen)");
                return;
            }

            var header = Lines.Count;
            Lines.Add("");
            var chain = new List<Page>();
            Page page = mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage;
            bool backArrow = false;
            while (true)
            {
                chain.Add(page);
                if (page is NavigationPage navigation && navigation.CurrentPage != null)
                {
                    backArrow |= navigation.Navigation.NavigationStack.Count > 1 && NavigationPage.GetHasBackButton(navigation.CurrentPage);
                    page = navigation.CurrentPage;
                }
                else if (page is MasterDetailPage masterDetail && masterDetail.Detail != null)
                {
                    var menu = masterDetail;
                    Add("menu", null, masterDetail.IsPresented ? "open (tap to close)" : "closed (tap to open)", () => menu.IsPresented = !menu.IsPresented);
                    if (masterDetail.IsPresented && masterDetail.Master != null)
                    {
                        chain.Add(masterDetail.Master);
                        MapNames(chain, pages);
                        Walk(PageContent(masterDetail.Master), null, null);
                    }
                    page = masterDetail.Detail;
                    if (masterDetail.IsPresented)
                    {
                        // The open menu covers the detail page: only its title shows.
                        while (page is NavigationPage inner && inner.CurrentPage != null)
                            page = inner.CurrentPage;
                        chain.Add(page);
                        break;
                    }
                }
                else if (page is TabbedPage tabs && tabs.CurrentPage != null)
                {
                    foreach (var child in tabs.Children)
                    {
                        var tab = child;
                        Add("tab", null, Quote(child.Title) + (child == tabs.CurrentPage ? " (selected)" : ""), () => tabs.CurrentPage = tab);
                    }
                    page = tabs.CurrentPage;
                }
                else
                {
                    MapNames(chain, pages);
                    // The page's toolbar items (the action bar and its overflow menu) sit in the
                    // title bar, before its controls.
                    foreach (var item in page.ToolbarItems.ToList())
                        Add("toolbar item", null, string.IsNullOrEmpty(item.Text) ? Source(item.IconImageSource) : Quote(item.Text), () => { if (item.IsEnabled) ((IMenuItemController)item).Activate(); });
                    Walk(PageContent(page), null, null);
                    break;
                }
            }

            var shownPage = chain.Last();
            var name = chain.Select(p => pages.Name(p)).LastOrDefault(n => n != null);
            var title = NavigationPage.GetHasNavigationBar(shownPage) && chain.Any(p => p is NavigationPage) ? Quote(shownPage.Title ?? "") : "(no title bar)";
            Lines[header] = "== " + title + (backArrow ? " (back arrow)" : "") + (name != null ? "  [" + name + "]" : "");

            foreach (var popup in activity.Popups)
            {
                Lines.Add("popup: " + Quote(popup.Title ?? "") + (string.IsNullOrEmpty(popup.Message) ? "" : " " + Quote(popup.Message)));
                Lines.Add("  buttons: " + string.Join(" ", popup.Buttons.Select(b => "[" + b + "]")) + "  (answer BUTTON)");
            }

            // The notification shade, pulled down over the screen.
            var shade = (Android.App.NotificationManager)activity.GetSystemService(Android.Content.Context.NotificationService);
            foreach (var shown in shade.Shown.ToList())
                Add("notification", null, Quote(shown.Value.Title) + " " + Quote(shown.Value.Text), () => openNotification(shown.Key));
        }

        private static Element PageContent(Page page)
        {
            return page is ContentPage content ? content.Content : page;
        }

        /// <summary>
        /// The app.json names of the controls of the pages shown, from the framework's pages.
        /// </summary>
        private void MapNames(IEnumerable<Page> chain, PageTracker pages)
        {
            foreach (var page in chain)
            {
                var parent = pages.Find(page);
                if (parent != null)
                    MapNames(parent);
            }
        }

        private void MapNames(Tortezo.Mobile.IControlParent parent)
        {
            foreach (var control in parent.Controls?.ToList() ?? new List<Tortezo.Mobile.Control>())
            {
                var view = control.GetView();
                if (view != null && control.ComponentsControl?.Name != null)
                    _names[view] = control.ComponentsControl.Name;
                if (control is Tortezo.Mobile.IControlParent inner)
                    MapNames(inner);
            }
        }

        #region Controls

        /// <summary>
        /// A row of a list being shown: its texts, and its number within the list.
        /// </summary>
        private sealed class Row
        {
            public int Number;
            public List<string> Texts = new List<string>();
        }

        private void Walk(Element element, string name, Row row)
        {
            // Only IsVisible and the below-the-page rule hide a control here, so a control with
            // Opacity 0, with zero size or clipped by its parent is still listed, though a person
            // would not see it on a device.
            if (element == null || (element is VisualElement visual && !visual.IsVisible) || (element is View placed && OutOfSight(placed)))
                return;
            if (element is View named && _names.TryGetValue(named, out string own))
                name = own;
            var view = element as View;
            var tap = TapOf(view);

            switch (element)
            {
                case Xamarin.Forms.Button button:
                    // Only Clicked is raised, not Pressed and Released, which a touch on a device
                    // raises as well.
                    Add("button", name, Quote(button.Text) + Disabled(button), () => { if (button.IsEnabled) button.SendClicked(); }, row);
                    return;
                case Tortezo.Mobile.ImageButtonView imageButton:
                    Add("image button", name, Source(imageButton.NormalImage) + Disabled(imageButton), () => { if (imageButton.IsEnabled) imageButton.Clicked?.Invoke(); }, row);
                    return;
                case Xamarin.Forms.ImageButton imageButton:
                    Add("image button", name, Source(imageButton.Source) + Disabled(imageButton), () => { if (imageButton.IsEnabled) imageButton.SendClicked(); }, row);
                    return;
                case Tortezo.Mobile.RoundedBoxView box when box.EnableClick:
                    Add("click box", name, box.IsEnabled ? "" : "(disabled)", () =>
                    {
                        box.InvokeTouched(new Tortezo.Mobile.RoundedBoxView.TouchEventArgs { Event = Tortezo.Mobile.RoundedBoxView.TouchEvent.Down });
                        box.InvokeTouched(new Tortezo.Mobile.RoundedBoxView.TouchEventArgs { Event = Tortezo.Mobile.RoundedBoxView.TouchEvent.Up });
                    }, row);
                    return;
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (tap != null || row == null && !string.IsNullOrEmpty(text))
                        Add("label", name, Quote(text), tap, row);
                    else if (!string.IsNullOrEmpty(text))
                        row?.Texts.Add(text);
                    return;
                case Entry entry:
                    Add("entry", name, Input(entry.Text, entry.Placeholder, entry.IsPassword) + Disabled(entry), tap, row, typed => TypeInto(entry, Entry.TextProperty, typed));
                    return;
                case Editor editor:
                    Add("editor", name, Input(editor.Text, editor.Placeholder, false) + Disabled(editor), tap, row, typed => TypeInto(editor, Editor.TextProperty, typed));
                    return;
                case SearchBar search:
                    Add("search bar", name, Input(search.Text, search.Placeholder, false), tap, row, typed => TypeInto(search, SearchBar.TextProperty, typed));
                    return;
                case Switch toggle:
                    Add("switch", name, (toggle.IsToggled ? "on" : "off") + Disabled(toggle), () => { if (toggle.IsEnabled) toggle.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled); }, row);
                    return;
                case CheckBox check:
                    Add("check box", name, (check.IsChecked ? "checked" : "not checked") + Disabled(check), () => { if (check.IsEnabled) check.SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked); }, row);
                    return;
                case Picker picker:
                    var items = picker.Items.ToList();
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? Quote(items[picker.SelectedIndex]) : "nothing selected" + (string.IsNullOrEmpty(picker.Title) ? "" : " " + Quote(picker.Title));
                    // The pick sets the index even when the picker is disabled, whereas on a
                    // device a disabled picker does not open its list.
                    Add("combo box", name, selected + " (" + items.Count + " items: " + string.Join(" | ", items) + ")" + Disabled(picker), null, row, null,
                        i => picker.SetValueFromRenderer(Picker.SelectedIndexProperty, i), items.Count);
                    return;
                case DatePicker date:
                    // A text not in yyyy-MM-dd form throws FormatException here, and the date is
                    // set even on a disabled picker, whereas the device's picker offers only valid
                    // dates and does not open when disabled.
                    Add("date picker", name, date.Date.ToString("yyyy-MM-dd") + "  (type N YYYY-MM-DD)" + Disabled(date), null, row,
                        typed => date.SetValueFromRenderer(DatePicker.DateProperty, DateTime.ParseExact(typed, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                    return;
                case TimePicker time:
                    // As with the date, a text not in HH:MM form throws, and a disabled picker
                    // still takes the time.
                    Add("time picker", name, time.Time.ToString(@"hh\:mm") + "  (type N HH:MM)" + Disabled(time), null, row,
                        typed => time.SetValueFromRenderer(TimePicker.TimeProperty, TimeSpan.ParseExact(typed, @"hh\:mm", CultureInfo.InvariantCulture)));
                    return;
                case Slider slider:
                    Add("slider", name, slider.Value.ToString(CultureInfo.InvariantCulture) + " (" + slider.Minimum.ToString(CultureInfo.InvariantCulture) + ".." + slider.Maximum.ToString(CultureInfo.InvariantCulture) + ", type N VALUE)", null, row,
                        typed => slider.SetValueFromRenderer(Slider.ValueProperty, double.Parse(typed, CultureInfo.InvariantCulture)));
                    return;
                case Image image:
                    if (tap != null || row == null)
                        Add("image", name, Source(image.Source), tap, row);
                    else
                        row.Texts.Add(Source(image.Source));
                    return;
                case WebView web:
                    Add("web view", name, WebText(web.Source), tap, row);
                    return;
                case Tortezo.Mobile.MediaPlayerView player:
                    Add("media player", name, string.IsNullOrEmpty(player.MediaUrl) ? "(no media)" : player.MediaUrl, tap, row);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Add("activity indicator", name, "spinning", tap, row);
                    return;
                case ListView list:
                    ListRows(list, name);
                    return;
                case Tortezo.Mobile.GridView grid:
                    GridRows(grid, name);
                    return;
                case Tortezo.Mobile.RatingXamView rating:
                    Add("rating", name, rating.Note + "/10" + Disabled(rating) + (rating.IsEnabled ? "  (type N 0..10)" : ""), null, row,
                        rating.IsEnabled ? typed => rating.Note = int.Parse(typed, CultureInfo.InvariantCulture) : (Action<string>)null);
                    return;
                case CollectionView collection:
                    CollectionRows(collection, name);
                    return;
                case Map map:
                    var pins = (map as Tortezo.Mobile.CustomMap)?.CustomPins?.ToList()
                        ?? (map as Tortezo.Mobile.V2MapView)?.Clusters.Where(c => c.CustomPin != null).Select(c => c.CustomPin).ToList()
                        ?? new List<Tortezo.Mobile.CustomPin>();
                    var centre = map.VisibleRegion != null ? "centred on " + Position(map.VisibleRegion.Center) + ", " : "";
                    var lines = (map as Tortezo.Mobile.CustomMap)?.LineStrings ?? (map as Tortezo.Mobile.V2MapView)?.LineStrings;
                    var drawn = lines != null && lines.Count > 0 ? ", " + lines.Count + (lines.Count == 1 ? " line of " : " lines of ") + lines.Sum(l => l.Coordinates?.Count ?? 0) + " points" : "";
                    var draggable = map is Tortezo.Mobile.V2MapView v2 && v2.PinDraggable ? v2 : null;
                    Add("map", name, centre + pins.Count + " pins" + drawn + (pins.Count > 0 ? " (pick N ROW" + (draggable != null ? ", drag N ROW LAT LON" : "") + ")" : ""), tap, row, null, i => pins[i].Clicked?.Invoke(), pins.Count);
                    if (draggable != null)
                        _shown.Last().Drag = (i, to) => draggable.UpdateCustomPinContextPositionDrag(pins[i], to.Latitude, to.Longitude);
                    for (int i = 0; i < pins.Count; i++)
                        Lines.Add("       pin " + (i + 1) + ": " + Quote(pins[i].Pin?.Label) + (pins[i].Pin != null ? " at " + Position(pins[i].Pin.Position) : ""));
                    return;
            }

            // A container: a tappable one is a control of its own, then its children follow.
            if (tap != null)
                Add("tap area", name, "", tap, row);
            foreach (var child in Children(element))
                Walk(child, child is View childView && _names.ContainsKey(childView) ? null : name, row);
        }

        /// <summary>
        /// A framework row's own controls (its clone of the cell page), for their names.
        /// </summary>
        private static readonly System.Reflection.FieldInfo CellTemplateField = typeof(Tortezo.Mobile.CellTemplate.TemplateViewCell).GetField("_cellTemplate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        /// <summary>
        /// A control the framework placed wholly below the bottom of its page (where a panel waits
        /// before it slides in) is out of sight. The content of a scroll view scrolls into sight.
        /// </summary>
        private bool OutOfSight(View view)
        {
            if (!(view.Parent is AbsoluteLayout))
                return false;
            double top = AbsoluteLayout.GetLayoutBounds(view).Y;
            for (var parent = view.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is ScrollView)
                    return false;
                if (parent is Page page)
                    return _pages.Find(page) is TortezoPage tortezoPage && top >= tortezoPage.Bounds.Height;
                if (parent is View placed && placed.Parent is AbsoluteLayout)
                    top += AbsoluteLayout.GetLayoutBounds(placed).Y;
            }
            return false;
        }

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ContentPage page:
                    return new[] { page.Content };
                case ScrollView scroll:
                    return new[] { scroll.Content };
                case ContentView content:
                    return new[] { content.Content };
                default:
                    return ((IElementController)element).LogicalChildren.ToList();
            }
        }

        private void ListRows(ListView list, string name)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var cells = new List<(int group, int index, Cell cell)>();
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    for (int i = 0; i < group.Count; i++)
                        cells.Add((g, i, group[i]));
                }
            }
            else
            {
                for (int i = 0; i < templated.Count; i++)
                    cells.Add((-1, i, templated[i]));
            }
            Add("list", name, cells.Count + " rows" + (cells.Count > 0 ? " (pick N ROW)" : ""), null, null, null, i =>
            {
                var (group, index, cell) = cells[i];
                if (group >= 0)
                    list.NotifyRowTapped(group, index, cell);
                else
                    list.NotifyRowTapped(index, cell);
            }, cells.Count);
            // Every cell of the list is walked, including those a device would have scrolled out
            // of view and not realized.
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i].cell;
                Rows(i + 1, row =>
                {
                    switch (cell)
                    {
                        case ViewCell viewCell:
                            if (viewCell is Tortezo.Mobile.CellTemplate.TemplateViewCell && CellTemplateField.GetValue(viewCell) is Tortezo.Mobile.IControlParent template)
                                MapNames(template);
                            Walk(viewCell.View, null, row);
                            break;
                        case TextCell textCell:
                            row.Texts.Add(textCell.Text);
                            if (!string.IsNullOrEmpty(textCell.Detail))
                                row.Texts.Add(textCell.Detail);
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// A collection view's items, each drawn from the item template as its renderer would.
        /// </summary>
        private void CollectionRows(CollectionView collection, string name)
        {
            var items = collection.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            Add("list", name, items.Count + " rows" + (items.Count > 0 ? " (pick N ROW)" : ""), null, null, null, i => collection.SelectedItem = items[i], items.Count);
            var views = ItemViews.GetOrCreateValue(collection);
            // Every item gets a view and is listed, not only the items a device would have on
            // screen; each view is created once per item and kept for later screens.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (!views.TryGetValue(item, out View itemView))
                {
                    var template = collection.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, collection) : collection.ItemTemplate;
                    itemView = template?.CreateContent() as View;
                    if (itemView != null)
                        itemView.BindingContext = item;
                    views[item] = itemView;
                }
                Rows(i + 1, row =>
                {
                    if (itemView != null)
                        Walk(itemView, null, row);
                    else
                        row.Texts.Add(item?.ToString());
                });
            }
        }

        /// <summary>
        /// The framework's grid: its items, each drawn from the cell page as its renderer does
        /// (Tortezo.Mobile.Droid GridViewRenderer); picking an item is the tap on its cell.
        /// </summary>
        private void GridRows(Tortezo.Mobile.GridView grid, string name)
        {
            var items = grid.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            Add("grid", name, items.Count + " items" + (items.Count > 0 ? " (pick N ROW)" : ""), null, null, null,
                i => grid.InvokeItemTapped(grid, new ItemTappedEventArgs(null, items[i])), items.Count);
            var cells = GridCells.GetOrCreateValue(grid);
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (!cells.TryGetValue(item, out View cellView) && grid.CellPageReference != null)
                {
                    var cellPage = grid.CellPageReference.GetPage();
                    var layout = new AbsoluteLayout();
                    var parent = new Tortezo.Mobile.Droid.CellControlParent(item, cellPage)
                    {
                        Bounds = new Rectangle(0, 0, grid.Width / Math.Max(1, grid.Columns), grid.RowHeight)
                    };
                    Tortezo.Mobile.TortezoMobile.Renderer.RenderComponentControlsToLayout(cellPage.Controls, parent, layout, item);
                    cells[item] = cellView = layout;
                    CellNames.Add(layout, parent);
                }
                if (cellView != null && CellNames.TryGetValue(cellView, out var cellParent))
                    MapNames(cellParent);
                Rows(i + 1, row =>
                {
                    if (cellView != null)
                        Walk(cellView, null, row);
                    else
                        row.Texts.Add(item?.ToString());
                });
            }
        }

        /// <summary>
        /// The row line, followed by the numbered controls inside the row.
        /// </summary>
        private void Rows(int number, Action<Row> walk)
        {
            var row = new Row { Number = number };
            int at = Lines.Count;
            Lines.Add("");
            walk(row);
            Lines[at] = "       row " + number + ": " + string.Join(" | ", row.Texts.Where(t => !string.IsNullOrEmpty(t)));
        }

        private void Add(string kind, string name, string what, System.Action tap, Row row = null, Action<string> type = null, Action<int> pick = null, int rows = 0)
        {
            _shown.Add(new Shown { Kind = kind, Tap = tap, Type = type, Pick = pick, Rows = rows });
            Lines.Add((row != null ? "  " : "") + _shown.Count.ToString().PadLeft(3) + ". " + (row != null ? "[row " + row.Number + "] " : "") + kind + (name != null ? " " + name : "") + (string.IsNullOrEmpty(what) ? "" : ": " + what));
        }

        #endregion

        #region What a person sees

        /// <summary>
        /// The tap of the view's tap gesture recognizers, as the platform sends it; null without
        /// one.
        /// </summary>
        private static System.Action TapOf(View view)
        {
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps == null || taps.Count == 0)
                return null;
            // One tap fires every tap recognizer of the view, whatever its NumberOfTapsRequired,
            // whereas on a device a recognizer that asks for two taps needs a double tap.
            return () =>
            {
                if (view.IsEnabled)
                    foreach (var tap in taps)
                        tap.SendTapped(view);
            };
        }

        /// <summary>
        /// Typing as the keyboard does it: the field takes the focus, its text becomes text, and
        /// the focus leaves.
        /// </summary>
        private static void TypeInto(InputView input, BindableProperty textProperty, string text)
        {
            if (!input.IsEnabled)
                return;
            // The whole text is set in one step, so TextChanged fires once with the final text,
            // whereas a keyboard changes the text key by key. Completed, which the keyboard's
            // return key raises, is never sent.
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            input.SetValueFromRenderer(textProperty, text);
            input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        private static string Input(string text, string placeholder, bool password)
        {
            text = text ?? "";
            return Quote(password ? new string('•', text.Length) : text) + (string.IsNullOrEmpty(placeholder) ? "" : " (placeholder " + Quote(placeholder) + ")") + (password ? " (password)" : "");
        }

        private static string Disabled(VisualElement element)
        {
            return element.IsEnabled ? "" : " (disabled)";
        }

        private static string Source(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return "(no image)";
                case FileImageSource file:
                    return Path.GetFileName(file.File);
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                default:
                    return "(" + source.GetType().Name + ")";
            }
        }

        private static string WebText(WebViewSource source)
        {
            switch (source)
            {
                case HtmlWebViewSource html:
                    // The HTML is reduced to its text, with tags dropped and entities decoded; no
                    // script runs and no style applies, unlike a device's web view.
                    var text = Regex.Replace(html.Html ?? "", "<(br|/p|/div|/li|/h[1-6])[^>]*>", " ", RegexOptions.IgnoreCase);
                    text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
                    return Quote(Regex.Replace(text, @"\s+", " ").Trim());
                case UrlWebViewSource url:
                    return url.Url;
                default:
                    return "(empty)";
            }
        }

        private static string Position(Position position)
        {
            return position.Latitude.ToString(CultureInfo.InvariantCulture) + " " + position.Longitude.ToString(CultureInfo.InvariantCulture);
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }

        #endregion
    }

    /// <summary>
    /// Remembers the framework page of each Xamarin.Forms page the app renders (a default page
    /// customizer, called for every page).
    /// </summary>
    internal sealed class PageTracker : Tortezo.Mobile.IPageCustomizer
    {
        private readonly ConditionalWeakTable<Page, Tortezo.Mobile.IControlParent> _pages = new ConditionalWeakTable<Page, Tortezo.Mobile.IControlParent>();

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, TortezoPage tortezoPage, Page xamarinPage)
        {
            _pages.AddOrUpdate(xamarinPage, tortezoPage);
        }

        /// <summary>
        /// The framework page (or the startup page itself) shown as page; null for another page.
        /// </summary>
        public Tortezo.Mobile.IControlParent Find(Page page)
        {
            if (page is Tortezo.Mobile.IControlParent startup)
                return startup;
            return _pages.TryGetValue(page, out var parent) ? parent : null;
        }

        /// <summary>
        /// The page's name in app.json ("startup" for the startup page); null for another page.
        /// </summary>
        public string Name(Page page)
        {
            if (page is Tortezo.Mobile.StartupPage)
                return "startup";
            return (Find(page) as TortezoPage)?.ComponentsPage?.Name;
        }
    }
}
