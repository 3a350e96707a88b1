// The phone's part for the app, in text: creates MainApplication and MainActivity as Android does,
// waits until the app is idle, prints the screen and turns commands into touches.
using System.Collections;
using System.Diagnostics.Metrics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Android.App;
using Android.Runtime;
using fentaTo;
using Firebase.Messaging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Prism.Navigation;
using ZXing.Net.Maui.Controls;

namespace Host;

/// <summary>
/// Numbers and field names in a command always mean the screen last rendered, since Render rebuilds
/// shown and names, and Find, Pick and Tap read them. Push and open run on the calling thread;
/// every other command runs on the main thread.
/// </summary>
public sealed class Phone
{
    /// <summary>
    /// inFlight is the running sum of the meter's +1 and -1 changes, so it counts open requests.
    /// lastHttp is the tick of the last start or end.
    /// </summary>
    static long inFlight, lastHttp;
    static readonly MeterListener http = new();
    static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);

    // HTTP calls in flight, process-wide, counted from the client's own active-requests meter.
    static Phone()
    {
        http.InstrumentPublished = (instrument, listener) =>
        {
            if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                listener.EnableMeasurementEvents(instrument);
        };
        http.SetMeasurementEventCallback<long>((_, change, _, _) =>
        {
            Interlocked.Add(ref inFlight, change);
            // Every change, up or down, restamps the time, so network quiet is counted from the
            // last request start or end.
            Interlocked.Exchange(ref lastHttp, Environment.TickCount64);
        });
        http.Start();
    }

    /// <summary>
    /// View is what a command acts on. List and Index give the enclosing list and item index (null
    /// and -1 outside a list). Item is the list item or map pin, else null.
    /// </summary>
    sealed record Shown(Element View, Element List, int Index, object Item);

    readonly List<Shown> shown = new();
    /// <summary>
    /// Maps an element to the name of the field holding it, compared by reference so that
    /// equal-looking elements keep separate names.
    /// </summary>
    readonly Dictionary<object, string> names = new(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// For each list, the item contents added as its logical children at the last render. Weak keys
    /// let a list that has left the screen be collected.
    /// </summary>
    readonly ConditionalWeakTable<Element, List<Element>> drawn = new();
    VisualElement focused;

    public MainApplication App { get; }
    public MainActivity Activity { get; }
    public Window Window => (Window)Activity.Window;

    /// <summary>The page the window opened on, and the screen then, before the app went on.</summary>
    public Page FirstPage { get; private set; }
    public string FirstScreen { get; private set; }

    /// <summary>What the user sees: the top modal page or the window's page, through its flyout and navigation pages.</summary>
    public Page Page => Instrumentation.RunOnMainSync(() => Current(Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page));

    Phone()
    {
        App = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        Instrumentation.CallApplicationOnCreate(App);
        Activity = new MainActivity();
        Instrumentation.RunOnMainSync(() =>
        {
            Instrumentation.CallActivityOnCreate(Activity, null);
            FirstPage = Page;
            FirstScreen = Render();
        });
    }

    public static Phone Start() => new();

    /// <summary>
    /// Until the main thread, the network and the thread pool have been quiet for quietMs (at most a minute). The pool
    /// is quiet while it runs no more work items than the fewest seen in this wait: the app's work off the main thread
    /// adds to those, which the runtime and a test runner keep.
    /// </summary>
    public void WaitIdle(int quietMs = 200)
    {
        // After a minute it gives up without an error, and the caller renders whatever is there.
        var end = Environment.TickCount64 + 60000;
        var (fewest, poolWork) = (int.MaxValue, 0L);
        while (Environment.TickCount64 < end)
        {
            var busy = PoolThreadsBusy();
            // Only a change after the first sample marks pool work. Example: samples 3, 3, 4, 3
            // stamp poolWork at the 4 and fewest stays 3; a later 2 also stamps and lowers fewest
            // to 2.
            if (busy != fewest && fewest != int.MaxValue)
                poolWork = Environment.TickCount64;
            fewest = Math.Min(fewest, busy);
            // The main-thread wait comes last, so it is tried only once the network and the pool
            // are already quiet.
            if (Interlocked.Read(ref inFlight) == 0 && Environment.TickCount64 - Interlocked.Read(ref lastHttp) >= quietMs
                && Environment.TickCount64 - poolWork >= quietMs && Instrumentation.WaitForIdleSync(quietMs, 0))
                return;
            Thread.Sleep(10);
        }
    }

    static int PoolThreadsBusy()
    {
        ThreadPool.GetMaxThreads(out var max, out _);
        ThreadPool.GetAvailableThreads(out var available, out _);
        return max - available;
    }

    public string Screen()
    {
        WaitIdle();
        return Instrumentation.RunOnMainSync(Render);
    }

    /// <summary>Runs one command; answers with the screen after it, or with one line when it cannot be done.</summary>
    public string Do(string command)
    {
        // At most three words, so the rest of the line stays whole: "type note hello world" gives
        // type, note and "hello world".
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var error = words.Length == 0 ? "no command"
            : words[0] == "push" ? Push(string.Join(' ', words[1..]))
            : words[0] == "open" ? Open(words.ElementAtOrDefault(1))
            : Instrumentation.RunOnMainSync(() => Act(words));
        // A null error means the command was done, and the answer is the screen once the app is
        // idle.
        return error ?? Screen();
    }

    string Act(string[] words)
    {
        // Rendering first refreshes shown and names, so a number or name in the command refers to
        // the screen as it is now.
        Render();
        string rest = words.Length > 1 ? string.Join(' ', words[1..]) : "";
        switch (words[0])
        {
            case "show":
                return null;
            case "network" when rest is "on" or "off":
                Stubs.Phone.NetworkOn = rest == "on";
                return null;
            case "scan":
                var camera = shown.Select(s => s.View).OfType<CameraBarcodeReaderView>().FirstOrDefault();
                return camera == null ? "no camera on the screen" : camera.Scan(rest) ? null : "the camera is not reading codes";
            case "back":
                Back();
                return null;
            case "menu":
                // Only the top page itself counts, so a flyout nested under a navigation page
                // gives no menu.
                if ((Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page) is not FlyoutPage flyout)
                    return "no menu on this page";
                flyout.IsPresented = true;
                return null;
            case "type" or "tap" or "swipe" or "check" or "pick" or "date" or "scroll" or "drag" when words.Length > 1:
                var target = Find(words[1]);
                if (target == null)
                    return $"no element {words[1]} on the screen";
                // Checked before Focus, so a disabled element never takes the focus.
                if (target.View is VisualElement { IsEnabled: false })
                    return $"{words[1]} is disabled";
                // Every targeted command moves the focus, so tapping a button takes it off the
                // entry that was being typed in.
                Focus(target.View);
                var ok = words[0] switch
                {
                    "type" => Type(target.View, words.Length > 2 ? words[2] : ""),
                    "tap" => Tap(target),
                    "swipe" => Swipe(target.View),
                    "check" => Check(target.View),
                    "scroll" => Scroll(target.View),
                    "pick" => int.TryParse(words.ElementAtOrDefault(2), out var index) && Pick(target.View, index),
                    "drag" => Drag(target, words.ElementAtOrDefault(2)),
                    _ => DateTime.TryParseExact(words.ElementAtOrDefault(2), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) && SetDate(target.View, date),
                };
                // Trailing separators are trimmed when there are no arguments, so a failed "tap 5"
                // reads "cannot tap 5".
                return ok ? null : $"cannot {words[0]} {words[1]}: {string.Join(' ', words[2..])}".TrimEnd(' ', ':');
            default:
                return "unknown command: " + string.Join(' ', words);
        }
    }

    /// <summary>As on a phone, the entry touched takes the focus and the one before loses it.</summary>
    void Focus(Element view)
    {
        if (view == focused)
            return;
        if (focused != null)
            ((IView)focused).IsFocused = false;
        focused = view as InputView;
        if (focused != null)
            ((IView)focused).IsFocused = true;
    }

    /// <summary>A data message (KEY=VALUE ..., a word without '=' goes on with the value before) for the app's messaging service, as Firebase hands it over.</summary>
    string Push(string text)
    {
        var data = new Dictionary<string, string>();
        string key = null;
        // Example: "title=Hi there body=x" gives title "Hi there" and body "x". A repeated key
        // replaces its earlier value, and a word that starts with '=' is a continuation, not a
        // key.
        foreach (var word in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            if (word.IndexOf('=') is > 0 and var i)
                data[key = word[..i]] = word[(i + 1)..];
            else if (key != null)
                data[key] += " " + word;
            else
                return "push takes KEY=VALUE ...";
        if (data.Count == 0)
            return "push takes KEY=VALUE ...";
        // This call runs on the calling thread, not the main thread, because Do calls Push outside
        // RunOnMainSync.
        FirebaseMessagingService.Create(typeof(MainApplication).Assembly).OnMessageReceived(new RemoteMessage(data));
        return null;
    }

    /// <summary>The tap on a notification (the latest, or the one of that id): Android hands its intent to the running activity.</summary>
    string Open(string id)
    {
        // A non-numeric id counts as no id, so "open x" opens the latest notification.
        var notification = NotificationManager.Tap(int.TryParse(id, out var n) ? n : null);
        if (notification?.ContentIntent == null)
            return ("no notification " + id).TrimEnd();
        Instrumentation.CallActivityOnNewIntent(Activity, notification.ContentIntent.Intent);
        return null;
    }

    /// <summary>
    /// Numbers are 1-based screen numbers, so 0 or a number past the end finds nothing. Anything
    /// else is looked up as a field name, and the first match in screen order wins.
    /// </summary>
    Shown Find(string n) => int.TryParse(n, out var number)
        ? shown.ElementAtOrDefault(number - 1)
        : shown.FirstOrDefault(s => names.TryGetValue(s.View, out var name) && name == n);

    static bool Type(Element view, string text)
    {
        if (view is not InputView { IsReadOnly: false } input)
            return false;
        input.Text = text;
        return true;
    }

    static bool Check(Element view)
    {
        switch (view)
        {
            case CheckBox box: box.IsChecked = !box.IsChecked; return true;
            case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return true;
            case RadioButton radio: radio.IsChecked = true; return true;
            default: return false;
        }
    }

    /// <summary>A list scrolled down until its last item shows: as on a phone, the scrolled event comes at each index on the way.</summary>
    static bool Scroll(Element view)
    {
        if (view is not ItemsView list)
            return false;
        var count = list.ItemsSource?.Cast<object>().Count() ?? 0;
        for (var last = 0; last < count; last++)
            list.SendScrolled(new ItemsViewScrolledEventArgs { VerticalDelta = 1, LastVisibleItemIndex = last });
        return true;
    }

    static bool SetDate(Element view, DateTime date)
    {
        if (view is not DatePicker picker)
            return false;
        picker.Date = date;
        return true;
    }

    bool Pick(Element view, int index)
    {
        if (view is Picker picker)
        {
            if (index < 0 || index >= picker.Items.Count)
                return false;
            picker.SelectedIndex = index;
            return true;
        }
        // Outside a Picker, the target must be a list or map that has a rendered entry at that
        // index. Pins match too, because their entries hold the map as both view and list.
        var item = shown.FirstOrDefault(s => s.List == view && s.Index == index && s.Item != null);
        return item != null && Select(item);
    }

    /// <summary>A button clicks, a check box toggles; otherwise the nearest tap gesture up to the list item, else the item's list selects it.</summary>
    bool Tap(Shown target)
    {
        switch (target.View)
        {
            case Button button: button.SendClicked(); return true;
            case ImageButton button: button.SendClicked(); return true;
            case CheckBox or Switch or RadioButton: return Check(target.View);
        }
        // The walk goes up from the target and stops at its list or at a page. The first level
        // with tap gestures fires all of them, with that level as sender. Example: a label inside
        // a tappable grid fires the grid's gesture.
        for (var view = target.View; view != null && view != target.List && view is not Microsoft.Maui.Controls.Page; view = view.Parent)
        {
            var taps = Taps(view).ToList();
            foreach (var tap in taps)
                sendTapped.Invoke(tap, [view, null]);
            if (taps.Count > 0)
                return true;
        }
        // The first entry with this list and index is the item's own row, added before its
        // children. A pin also lands here: its view is its list, so the walk never runs and its
        // info window is clicked.
        return target.List != null && Select(shown.First(s => s.List == target.List && s.Index == target.Index));
    }

    /// <summary>A pin of the map dragged to "lat,lng".</summary>
    static bool Drag(Shown target, string to)
    {
        var at = (to ?? "").Split(',');
        // Only a map pin entry can be dragged. The position is "lat,lng" in the invariant culture,
        // such as 52.5,13.4.
        return target is { View: Maui.GoogleMaps.Map map, Item: Maui.GoogleMaps.Pin pin } && at.Length == 2
            && double.TryParse(at[0], CultureInfo.InvariantCulture, out var lat) && double.TryParse(at[1], CultureInfo.InvariantCulture, out var lng)
            && map.DragPin(pin, new(lat, lng));
    }

    /// <summary>A swipe on the element or the nearest parent that takes one, in its direction.</summary>
    static bool Swipe(Element element)
    {
        // The walk stops at the first parent that is not a View, such as a page. The first swipe
        // recognizer found fires in its own Direction.
        for (var view = element as View; view != null; view = view.Parent as View)
            foreach (var swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>())
            {
                swipe.SendSwiped(view, swipe.Direction);
                return true;
            }
        return false;
    }

    static bool Select(Shown item)
    {
        switch (item.List)
        {
            case ListView list: list.NotifyRowTapped(item.Index, null); return true;
            case SelectableItemsView { SelectionMode: not SelectionMode.None } list: list.SelectedItem = item.Item; return true;
            case Maui.GoogleMaps.Map map: map.ClickInfoWindow((Maui.GoogleMaps.Pin)item.Item); return true;
            default: return false;
        }
    }

    /// <summary>The top popup's back button, else the page's; unhandled, Prism goes back from the page.</summary>
    void Back()
    {
        // Back is tried in order: the top popup, then an open flyout, which only closes, then the
        // page's handler, then the view model's navigation, then the navigation page.
        var popup = MopupService.Instance.PopupStack.LastOrDefault();
        if (popup != null)
        {
            popup.SendBackButtonPressed();
            return;
        }
        var top = Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page;
        if (top is FlyoutPage { IsPresented: true } flyout)
        {
            flyout.IsPresented = false;
            return;
        }
        var page = Current(top);
        if (page.SendBackButtonPressed())
            return;
        // Reflection finds the first view-model property, public or not, whose declared type is
        // exactly INavigationService; a property of any other type is not matched.
        var navigation = page.BindingContext?.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(p => p.PropertyType == typeof(INavigationService))?.GetValue(page.BindingContext) as INavigationService;
        if (navigation != null)
            navigation.GoBackAsync();
        else if (page.Parent is NavigationPage { Navigation.NavigationStack.Count: > 1 } stack)
            stack.PopAsync(false);
    }

    static Page Current(Page page) => page switch
    {
        FlyoutPage flyout => Current(flyout.IsPresented ? flyout.Flyout : flyout.Detail),
        NavigationPage stack => Current(stack.CurrentPage),
        _ => page,
    };

    static IEnumerable<TapGestureRecognizer> Taps(Element view) =>
        view is View v ? v.GestureRecognizers.OfType<TapGestureRecognizer>() : [];

    string Render()
    {
        // Numbering starts from 1 again on every render, so a number from an older screen may now
        // name another element.
        shown.Clear();
        names.Clear();
        var text = new StringBuilder();
        // Reversed, so the last popup in the stack prints first, and all popups print before the
        // page.
        foreach (var popup in MopupService.Instance.PopupStack.Reverse())
        {
            text.AppendLine("popup " + popup.GetType().Name);
            Walk(popup, null, -1, "  ", text);
        }
        var page = Current(Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page);
        text.AppendLine($"page {page.GetType().Name} {Quote(page.Title)}".TrimEnd());
        Walk(page, null, -1, "  ", text);
        return text.ToString().TrimEnd();
    }

    void Walk(Element view, Element list, int index, string indent, StringBuilder text)
    {
        if (view is VisualElement { IsVisible: false })
            return;
        // Field names come only from the element's own classes, walking base types down to the
        // MAUI controls assembly. TryAdd keeps the first name, and since a page is walked before
        // its descendants, its fields name them before they print.
        for (var type = view.GetType(); type.Assembly != typeof(View).Assembly; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(view) is { } named)
                    names.TryAdd(named, field.Name);
        var value = Describe(view);
        // An element gets a number when it has a description, a field name or a tap gesture; pages
        // never do.
        if (view is not Microsoft.Maui.Controls.Page && (value != null || names.ContainsKey(view) || Taps(view).Any()))
        {
            shown.Add(new Shown(view, list, index, null));
            var name = names.TryGetValue(view, out var n) ? n + " " : "";
            var state = view is VisualElement { IsEnabled: false } ? " (disabled)" : "";
            // Example: 3 loginButton Button "Sign in", with (disabled) added when the element is
            // disabled.
            text.AppendLine($"{indent}{shown.Count} {name}{view.GetType().Name} {value}{state}".TrimEnd());
        }
        // Lists print their items instead of their children, and maps print their pins. A
        // described element is a leaf whose children are not walked.
        if (view is ListView or ItemsView)
            Items(view, indent + "  ", text);
        else if (view is Maui.GoogleMaps.Map map)
            foreach (var (pin, i) in map.Pins.Select((pin, i) => (pin, i)))
            {
                shown.Add(new Shown(map, map, i, pin));
                var at = string.Create(CultureInfo.InvariantCulture, $"at {pin.Position.Latitude},{pin.Position.Longitude}{(pin.IsDraggable ? " (draggable)" : "")}");
                text.AppendLine(string.Join(' ', new[] { $"{indent}  {shown.Count} pin {i}", Quote(pin.Label), Quote(pin.Address), at }.Where(part => part != "")));
            }
        else if (value == null)
            foreach (var child in ((IVisualTreeElement)view).GetVisualChildren().OfType<Element>())
                Walk(child, list, index, indent, text);
    }

    /// <summary>
    /// Each item of a list drawn through its item template, numbered as the list's item; the items drawn are the list's
    /// children until it is drawn again, as a phone's realized items are (so radio buttons in them form one group).
    /// </summary>
    void Items(Element list, string indent, StringBuilder text)
    {
        var (source, template) = list is ListView listView ? (listView.ItemsSource, listView.ItemTemplate) : (((ItemsView)list).ItemsSource, ((ItemsView)list).ItemTemplate);
        // The last render's item contents are removed from the list first, so that repeated
        // renders do not pile up children.
        foreach (var old in drawn.GetOrCreateValue(list))
            list.RemoveLogicalChild(old);
        drawn.AddOrUpdate(list, new List<Element>());
        var index = 0;
        foreach (var item in source ?? Array.Empty<object>())
        {
            // A selector picks a template for each item. With no template there is no content, and
            // the item prints as text.
            var content = (template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template)?.CreateContent() as Element;
            if (content != null)
            {
                // The item is set as the content's own binding context, so its bindings read the
                // item.
                content.BindingContext = item;
                list.AddLogicalChild(content);
                drawn.GetOrCreateValue(list).Add(content);
            }
            var row = content is ViewCell cell ? cell.View : content as View;
            // Without a row, the entry's view is the list itself, so tapping that item selects it.
            shown.Add(new Shown(row ?? list, list, index, item));
            text.AppendLine($"{indent}{shown.Count} item {index} {(row == null ? Quote((content as TextCell)?.Text ?? item?.ToString()) : "")}".TrimEnd());
            if (row != null)
                Walk(row, list, index, indent + "  ", text);
            index++;
        }
    }

    /// <summary>
    /// Null means the element is not described, gets a number only when named or tappable, and has
    /// its children walked. Example: a picker prints "Red" of 0 Red | 1 Blue.
    /// </summary>
    static string Describe(Element view) => view switch
    {
        Label label => Quote(label.FormattedText?.ToString() ?? label.Text),
        Button button => Quote(button.Text),
        ImageButton button => Image(button.Source),
        Entry { IsPassword: true, Text.Length: > 0 } entry => Quote(new string('*', entry.Text.Length)),
        InputView input => string.IsNullOrEmpty(input.Text) ? $"[{input.Placeholder}]" : Quote(input.Text),
        CheckBox box => box.IsChecked ? "[x]" : "[ ]",
        Switch toggle => toggle.IsToggled ? "on" : "off",
        RadioButton radio => (radio.IsChecked ? "(o) " : "( ) ") + Quote(radio.Content?.ToString()),
        Picker picker => (picker.SelectedIndex >= 0 ? Quote(picker.Items[picker.SelectedIndex]) : $"[{picker.Title}]")
            + " of " + string.Join(" | ", picker.Items.Select((choice, i) => $"{i} {choice}")),
        DatePicker picker => picker.Date?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "[no date]",
        TimePicker picker => picker.Time?.ToString(),
        Image image => Image(image.Source),
        ActivityIndicator spinner => spinner.IsRunning ? "running" : "stopped",
        ProgressBar bar => bar.Progress.ToString(CultureInfo.InvariantCulture),
        CameraBarcodeReaderView camera => camera.IsDetecting ? "reading codes" : "paused",
        WebView web => (web.Source as UrlWebViewSource)?.Url ?? "",
        ListView or ItemsView => "list",
        _ => null,
    };

    static string Image(ImageSource source) => source switch
    {
        FileImageSource file => file.File,
        UriImageSource uri => uri.Uri?.ToString(),
        _ => "image",
    };

    /// <summary>
    /// Newlines are escaped so each element stays on one printed line; null or empty text gives no
    /// quotes at all.
    /// </summary>
    static string Quote(string text) => string.IsNullOrEmpty(text) ? "" : '"' + text.Replace("\n", "\\n") + '"';
}
