// Stand-in for Mono.Android's Android.Widget namespace: text views, buttons, layouts, list views with their
// adapters (rows come from the app's GetView), tab hosts, toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string _text = "";
        IInputFilter[] _filters = Array.Empty<IInputFilter>();
        internal ImeAction ImeOptions = ImeAction.Done;
        public TextView(Context context) : base(context) { }
        public string Text
        {
            get => _text;
            set
            {
                CheckThread();
                var t = value ?? "";
                foreach (var f in _filters.OfType<InputFilterLengthFilter>()) if (t.Length > f.Max) t = t.Substring(0, f.Max);
                var before = _text.Length;
                _text = t;
                TextChanged?.Invoke(this, new TextChangedEventArgs(t, 0, before, t.Length));
            }
        }
        public string Hint { get; set; }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public Android.Graphics.Paint Paint { get; } = new Android.Graphics.Paint();
        /// <summary>
        /// The line height here is always the text size times 1.2, unlike Android, where it comes
        /// from the font's metrics and the line spacing settings.
        /// </summary>
        public float LineHeight => Paint.TextSize * 1.2f;
        public Android.Graphics.Typeface Typeface { get; private set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        /// <summary>
        /// This overload has an empty body, so the text color never changes in this stub, unlike
        /// Android, where it sets the color used to draw the text.
        /// </summary>
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetTextColor(int color) { }
        /// <summary>
        /// The style argument is ignored and only the typeface is stored, unlike Android, which
        /// applies the bold or italic style to the typeface.
        /// </summary>
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { Typeface = tf; }
        /// <summary>
        /// Every unit other than Px is scaled by display density as if it were dp, unlike Android,
        /// which scales Sp by the font scale and converts Pt, In and Mm by their own factors.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) => Paint.TextSize = unit == Android.Util.ComplexUnitType.Px ? size : size * Android.Content.Res.Resources.System.DisplayMetrics.Density;
        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? Array.Empty<IInputFilter>();
        internal bool HasEditorAction => EditorAction != null;
        internal bool RaiseEditorAction(ImeAction action)
        {
            var e = new EditorActionEventArgs(true, action, null);
            EditorAction?.Invoke(this, e);
            return e.Handled;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        internal override bool Focusable => true;
        /// <summary>
        /// The body is empty, so the cursor never moves and no range check is made, unlike Android,
        /// which moves the cursor and throws for an index outside the text.
        /// </summary>
        public void SetSelection(int index) { }
        public void SetSelectAllOnFocus(bool selectAllOnFocus) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool _checked;
        public CompoundButton(Context context) : base(context) { }
        public virtual bool Checked
        {
            get => _checked;
            set { CheckThread(); if (_checked == value) return; _checked = value; OnChecked(); CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        internal virtual void OnChecked() { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal override void OnTapped() { Checked = !Checked; PerformClick(); }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        internal override void OnTapped() { Checked = true; PerformClick(); }
        internal override void OnChecked() { if (Checked && ParentGroup is RadioGroup g) g.Checked(this); }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>
        /// The body is empty, so no drawable is ever shown, unlike Android, which loads the
        /// resource and displays it.
        /// </summary>
        public void SetImageResource(int resId) { }
    }
    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public int Max { get; set; } = 100;
        /// <summary>
        /// The stored value is not clamped to the range from 0 to Max, unlike Android, whose setter
        /// clamps it.
        /// </summary>
        public int Progress { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        internal override ViewGroup.LayoutParams GenerateLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        public new class LayoutParams : MarginLayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        internal override ViewGroup.LayoutParams GenerateLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignTop = 6, AlignParentBottom = 12, CenterHorizontal = 14 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        internal override ViewGroup.LayoutParams GenerateLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public new class LayoutParams : MarginLayoutParams
        {
            internal readonly Dictionary<LayoutRules, int> Rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public void AddRule(LayoutRules verb) => Rules[verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => Rules[verb] = subject;
            public void RemoveRule(LayoutRules verb) => Rules.Remove(verb);
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public int CheckedRadioButtonId => Descendants().OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Id ?? -1;
        internal void Checked(RadioButton on) { foreach (var r in Descendants().OfType<RadioButton>()) if (r != on) r.Checked = false; }
    }

    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }
    public class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } }
    public class Toolbar : ViewGroup { public Toolbar(Context context) : base(context) { } }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        /// <summary>
        /// Year, month and day stay 0 until UpdateDate is called, unlike Android, where a new
        /// picker starts at the current date.
        /// </summary>
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
    }

    // Adapters

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool HasStableIds => false;
        internal Action Observers;
        public void NotifyDataSetChanged() => Observers?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        bool HasStableIds { get; }
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract bool HasStableIds { get; }
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        internal Action Observers;
        public void NotifyDataSetChanged() => Observers?.Invoke();
    }

    /// <summary>A view whose children are rows built from an adapter at each layout pass.</summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        internal bool Dirty = true;
        internal void Invalidate() => Dirty = true;
        internal override void OnLayout() { if (Dirty) { Dirty = false; LayoutRows(); } }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        internal abstract void LayoutRows();
        internal abstract int RowCount { get; }
        internal virtual long ItemId(int position) => position;
        internal virtual void ClickRow(string row)
        {
            int p = int.Parse(row);
            if (p < 0 || p >= Kids.Count) throw new ArgumentException($"no row {row}");
            var v = Kids[p];
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, v, p, ItemId(p)));
            else v.PerformClick();
        }
        internal virtual IEnumerable<(string label, View row)> Rows() => Kids.Select((v, i) => (i.ToString(), v));
        internal virtual int FlatPosition(string row) => int.Parse(row);
        internal void HoldRow(string row)
        {
            int p = FlatPosition(row);
            if (p < 0 || p >= Kids.Count) throw new ArgumentException($"no row {row} shown");
            ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(true, this, Kids[p], p, p));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        public bool FastScrollEnabled { get; set; }
        /// <summary>
        /// The body is empty, so no scrolling happens, unlike Android, which scrolls the list to
        /// bring the position into view.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
    }

    public class ListView : AbsListView
    {
        IListAdapter _adapter;
        public ListView(Context context) : base(context) { }
        public virtual IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter o) o.Observers -= Invalidate;
                _adapter = value; RemoveAllViews(); Dirty = true;
                if (value is BaseAdapter b) b.Observers += Invalidate;
            }
        }
        internal override int RowCount => _adapter?.Count ?? 0;
        internal override long ItemId(int position) => _adapter.GetItemId(position);
        internal override void LayoutRows()
        {
            var old = Kids.ToList();
            Kids.Clear();
            for (int i = 0; i < RowCount; i++)
            {
                var v = _adapter.GetView(i, i < old.Count ? old[i] : null, this);
                if (v != null) AddView(v);
            }
        }
    }

    public class ExpandableListView : ListView
    {
        IExpandableListAdapter _adapter;
        readonly HashSet<int> _expanded = new HashSet<int>();
        readonly List<(int g, int c)> _positions = new List<(int, int)>();
        readonly Dictionary<(int, int), View> _views = new Dictionary<(int, int), View>();
        public ExpandableListView(Context context) : base(context) { }
        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (_adapter is BaseExpandableListAdapter o) o.Observers -= Invalidate;
            _adapter = adapter; _expanded.Clear(); _views.Clear(); RemoveAllViews(); Dirty = true;
            if (adapter is BaseExpandableListAdapter b) b.Observers += Invalidate;
        }
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public bool ExpandGroup(int groupPos) { Dirty = true; return _expanded.Add(groupPos); }
        public bool CollapseGroup(int groupPos) { Dirty = true; return _expanded.Remove(groupPos); }
        public void SmoothScrollToPositionFromTop(int position, int offset, int duration) { }
        internal override int RowCount => _adapter?.GroupCount ?? 0;
        internal override void LayoutRows()
        {
            Kids.Clear();
            _positions.Clear();
            if (_adapter == null) return;
            for (int g = 0; g < _adapter.GroupCount; g++)
            {
                bool open = _expanded.Contains(g);
                Add(g, -1, _adapter.GetGroupView(g, open, Cached(g, -1), this));
                if (!open) continue;
                int n = _adapter.GetChildrenCount(g);
                for (int c = 0; c < n; c++) Add(g, c, _adapter.GetChildView(g, c, c == n - 1, Cached(g, c), this));
            }
        }
        View Cached(int g, int c) => _views.TryGetValue((g, c), out var v) ? v : null;
        void Add(int g, int c, View v) { if (v == null) return; _views[(g, c)] = v; _positions.Add((g, c)); AddView(v); }
        internal override IEnumerable<(string label, View row)> Rows() => Kids.Select((v, i) => (_positions[i].c < 0 ? $"{_positions[i].g}" : $"  {_positions[i].g}/{_positions[i].c}", v));
        internal override int FlatPosition(string row)
        {
            var parts = row.Split('/');
            return _positions.IndexOf((int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : -1));
        }
        internal override void ClickRow(string row)
        {
            var parts = row.Split('/');
            int g = int.Parse(parts[0]);
            if (g < 0 || g >= RowCount) throw new ArgumentException($"no group {g}");
            if (parts.Length == 1)
            {
                if (!_expanded.Remove(g)) _expanded.Add(g);
                Dirty = true;
                return;
            }
            int c = int.Parse(parts[1]);
            if (!_expanded.Contains(g) || c < 0 || c >= _adapter.GetChildrenCount(g)) throw new ArgumentException($"no child {row} shown");
            ChildClick?.Invoke(this, new ChildClickEventArgs(true, this, Cached(g, c), g, c, _adapter.GetChildId(g, c)));
        }

        public long GetExpandableListPosition(int flatListPosition)
        {
            if (flatListPosition < 0 || flatListPosition >= _positions.Count) return PackedPositionValueNull;
            var (g, c) = _positions[flatListPosition];
            return c < 0 ? ((long)g & 0x7FFFFFFF) << 32 : (1L << 63) | (((long)g & 0x7FFFFFFF) << 32) | (uint)c;
        }
        public const long PackedPositionValueNull = 0x00000000FFFFFFFFL;
        public static int GetPackedPositionGroup(long packedPosition) => packedPosition == PackedPositionValueNull ? -1 : (int)((packedPosition & 0x7FFFFFFF00000000L) >> 32);
        public static int GetPackedPositionChild(long packedPosition) => packedPosition == PackedPositionValueNull || packedPosition >= 0 ? -1 : (int)(packedPosition & 0xFFFFFFFFL);

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }
    }

    // Tabs

    public class TabWidget : LinearLayout { public TabWidget(Context context) : base(context) { } }

    /// <summary>Tabs whose content is an activity run by the LocalActivityManager given to Setup.</summary>
    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> _tabs = new List<TabSpec>();
        LocalActivityManager _manager;
        FrameLayout _content;
        int _current = -1;
        public TabHost(Context context) : base(context) { }
        public TabWidget TabWidget { get; private set; }
        public event EventHandler<TabChangeEventArgs> TabChanged;
        public void Setup()
        {
            TabWidget = (TabWidget)FindViewById(Android.Resource.Id.Tabs) ?? throw new Java.Lang.Exception("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
            _content = (FrameLayout)FindViewById(Android.Resource.Id.Tabcontent) ?? throw new Java.Lang.Exception("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
        }
        public void Setup(LocalActivityManager activityGroup) { Setup(); _manager = activityGroup; }
        public TabSpec NewTabSpec(string tag) => new TabSpec(this, tag);
        public void AddTab(TabSpec spec)
        {
            var indicator = new LinearLayout(Context);
            indicator.AddView(new ImageView(Context));
            indicator.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = spec.Label ?? "" });
            int index = _tabs.Count;
            indicator.InternalClick = () => CurrentTab = index;
            TabWidget.AddView(indicator);
            _tabs.Add(spec);
            if (_current == -1) CurrentTab = 0;
        }
        public void ClearAllTabs() { TabWidget.RemoveAllViews(); _content.RemoveAllViews(); _tabs.Clear(); _current = -1; }
        public int CurrentTab
        {
            get => _current;
            set
            {
                if (value < 0 || value >= _tabs.Count || value == _current) return;
                _current = value;
                var spec = _tabs[value];
                foreach (var c in _content.Kids) c.Visibility = ViewStates.Gone;
                if (spec.Content == null && spec.Intent != null)
                {
                    var w = _manager.StartActivity(spec.Tag, spec.Intent);
                    spec.Content = w.Decor;
                    _content.AddView(w.Decor);
                }
                else if (spec.Intent != null) _manager.StartActivity(spec.Tag, spec.Intent);
                if (spec.Content != null) spec.Content.Visibility = ViewStates.Visible;
                TabChanged?.Invoke(this, new TabChangeEventArgs(spec.Tag));
            }
        }
        public string CurrentTabTag => _current < 0 ? null : _tabs[_current].Tag;
        public void SetCurrentTabByTag(string tag) { int i = _tabs.FindIndex(t => t.Tag == tag); if (i >= 0) CurrentTab = i; }
        internal IEnumerable<string> Tags => _tabs.Select(t => t.Tag);

        public class TabSpec : Java.Lang.Object
        {
            readonly TabHost _host;
            internal TabSpec(TabHost host, string tag) { _host = host; Tag = tag; }
            public string Tag { get; }
            internal string Label;
            internal Intent Intent;
            internal View Content;
            public TabSpec SetIndicator(string label) { Label = label; return this; }
            public TabSpec SetContent(Intent intent) { Intent = intent; return this; }
        }
        public class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId) { TabId = tabId; }
            public string TabId { get; }
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;
        Toast(string text) { _text = text; }
        /// <summary>
        /// The context and duration are ignored and only the text is kept, unlike Android, which
        /// uses both to build a popup shown for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>
        /// The text is handed to Droid.Note instead of being shown on screen, unlike Android, which
        /// displays a transient popup.
        /// </summary>
        public void Show() => Droid.Note("toast", _text);
    }
}
