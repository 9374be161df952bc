// Stand-in for the Android support libraries (Android.Support.V4.App/View, V7.App/Widget, Design.Widget) as the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager => SupportFragments ??= new FragmentManager(this, null);
    }

    /// <summary>Support fragments: created, given a view in their container, started and resumed with their host.</summary>
    public class Fragment : Java.Lang.Object
    {
        internal int Level;
        internal string Tag;
        internal int ContainerId;
        internal FragmentManager Manager;
        FragmentManager _child;

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        /// <summary>
        /// Only stored: nothing here reads it, whereas Android keeps a retained fragment across
        /// activity re-creation.
        /// </summary>
        public bool RetainInstance { get; set; }
        public Android.Views.View View { get; private set; }
        public FragmentManager ChildFragmentManager => _child ??= new FragmentManager(Activity, this);

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        internal void MoveTo(int target)
        {
            while (Level < target)
            {
                switch (++Level)
                {
                    case 1:
                        Activity = Manager.Activity;
                        // The saved-state bundle is always null, even after OnSaveInstanceState
                        // ran, because saved state is never handed back as Android does.
                        OnCreate(null);
                        var container = ContainerId == 0 ? null : Manager.Container(ContainerId);
                        View = OnCreateView(Activity.LayoutInflater, container, null);
                        if (View != null && container != null) container.AddView(View);
                        break;
                    case 2: OnStart(); break;
                    case 3: OnResume(); break;
                }
                _child?.Dispatch();
            }
            while (Level > target)
            {
                switch (Level--)
                {
                    case 3: _child?.Dispatch(); OnPause(); break;
                    case 2: _child?.Dispatch(); if (!Activity.Finishing) OnSaveInstanceState(new Bundle()); OnStop(); break;
                    case 1:
                        _child?.Dispatch();
                        View?.ParentGroup?.RemoveView(View);
                        View = null;
                        OnDestroy();
                        Activity = null;
                        break;
                }
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity Activity;
        readonly Fragment _parent;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<Action> _pending = new List<Action>();
        internal FragmentManager(FragmentActivity activity, Fragment parent) { Activity = activity; _parent = parent; }
        public IList<Fragment> Fragments => _added.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => _added.FirstOrDefault(f => f.Tag == tag);

        internal int HostLevel => _parent != null ? _parent.Level : Activity.FragmentLevel;
        internal ViewGroup Container(int id) => (_parent != null ? _parent.View?.FindViewById(id) : Activity.FindViewById(id)) as ViewGroup;
        internal void Enqueue(List<Action> ops) { lock (_pending) _pending.AddRange(ops); Droid.Ui.Post(Exec); }
        internal void Exec()
        {
            List<Action> ops;
            lock (_pending) { ops = _pending.ToList(); _pending.Clear(); }
            ops.ForEach(o => o());
        }
        internal void Dispatch() { Exec(); foreach (var f in _added.ToList()) f.MoveTo(HostLevel); }
        internal void Add(Fragment f, int containerId, string tag)
        {
            f.Manager = this; f.ContainerId = containerId; f.Tag = tag;
            _added.Add(f);
            f.MoveTo(HostLevel);
        }
        internal void Remove(Fragment f) { if (_added.Remove(f)) { f.MoveTo(0); f.Manager = null; } }
        internal void RemoveIn(int containerId) { foreach (var f in _added.Where(f => f.ContainerId == containerId).ToList()) Remove(f); }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<Action> _ops = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { _ops.Add(() => _manager.Add(fragment, containerViewId, tag)); return this; }
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(() => { _manager.RemoveIn(containerViewId); _manager.Add(fragment, containerViewId, tag); });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { _ops.Add(() => _manager.Remove(fragment)); return this; }
        /// <summary>
        /// Returns 0, while Android returns a negative number when the transaction was not added to
        /// the back stack.
        /// </summary>
        public int Commit() { _manager.Enqueue(_ops.ToList()); return 0; }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        internal readonly FragmentManager Manager;
        protected FragmentPagerAdapter(FragmentManager fm) { Manager = fm; }
        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
    }

    /// <summary>Shows one page at a time: the adapter's fragment for the current item, made when first shown.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter _adapter;
        int _current;
        readonly Dictionary<int, Android.Support.V4.App.Fragment> _pages = new Dictionary<int, Android.Support.V4.App.Fragment>();
        public ViewPager(Context context) : base(context) { }
        public PagerAdapter Adapter { get => _adapter; set { _adapter = value; _pages.Clear(); Show(0); } }
        public int CurrentItem { get => _current; set => Show(value); }
        void Show(int item)
        {
            // An out-of-range item is ignored, where Android clamps it to the first or last page.
            if (_adapter == null || item < 0 || item >= _adapter.Count) return;
            _current = item;
            if (!_pages.ContainsKey(item) && _adapter is Android.Support.V4.App.FragmentPagerAdapter fpa)
            {
                var f = fpa.GetItem(item);
                _pages[item] = f;
                if (f != null) fpa.Manager.BeginTransaction().Add(Id, f, $"android:switcher:{Id}:{item}").Commit();
            }
        }
        internal override void OnLayout()
        {
            foreach (var p in _pages) if (p.Value?.View != null) p.Value.View.Visibility = p.Key == _current ? ViewStates.Visible : ViewStates.Gone;
        }
        internal IEnumerable<string> Titles => Enumerable.Range(0, _adapter?.Count ?? 0).Select(i => _adapter.GetPageTitleFormatted(i)?.ToString() ?? "");
    }
}

namespace Android.Support.V4.Widget
{
    internal static class Namespace { }
}

namespace Android.Support.Design.Widget
{
    public class TabLayout : HorizontalScrollView
    {
        internal Android.Support.V4.View.ViewPager Pager;
        public TabLayout(Context context) : base(context) { }
        /// <summary>
        /// Only records the pager; Android also builds a tab for each page title and keeps tab and
        /// page selection in step.
        /// </summary>
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager) => Pager = viewPager;
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// Does nothing here; Android makes the toolbar the activity's action bar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class AppCompatDialog : Android.App.AlertDialog
    {
        public AppCompatDialog(Context context) : base(context) { }
    }

    public class AlertDialog : AppCompatDialog
    {
        public AlertDialog(Context context) : base(context) { }
        public new class Builder : Java.Lang.Object
        {
            readonly Android.App.AlertDialog.Builder _b;
            readonly Context _context;
            public Builder(Context context) { _context = context; _b = new Android.App.AlertDialog.Builder(context); }
            public Builder SetTitle(string title) { _b.SetTitle(title); return this; }
            public Builder SetMessage(string message) { _b.SetMessage(message); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _b.SetPositiveButton(text, handler); return this; }
            public AlertDialog Create() => _b.Configure(new AlertDialog(_context));
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup { public Toolbar(Context context) : base(context) { } }

    public class TooltipCompat : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing here, where Android attaches the tooltip to the view.
        /// </summary>
        public static void SetTooltipText(Android.Views.View view, string tooltipText) { }
    }

    /// <summary>Rows are view holders the adapter makes and binds; it binds again after a change notice.</summary>
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        bool _dirty;
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        public RecyclerView(Context context) : base(context) { }
        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null) _adapter.Observers -= Invalidate;
            _adapter = adapter; _holders.Clear(); RemoveAllViews(); _dirty = true;
            if (adapter != null) adapter.Observers += Invalidate;
        }
        /// <summary>
        /// The layout manager is ignored, and rows are laid out even without one, which Android
        /// would skip.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }
        void Invalidate() => _dirty = true;
        internal override void OnLayout()
        {
            if (!_dirty || _adapter == null) return;
            _dirty = false;
            int n = _adapter.ItemCount;
            while (_holders.Count > n) { RemoveView(_holders[^1].ItemView); _holders.RemoveAt(_holders.Count - 1); }
            for (int i = 0; i < n; i++)
            {
                // A holder is made only for a new row, and existing holders are rebound whatever
                // GetItemViewType now returns, unlike Android, which matches holders by view type.
                // Every row is bound, not only the visible ones.
                if (i == _holders.Count) { var h = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i)); _holders.Add(h); AddView(h.ItemView); }
                _holders[i].AdapterPosition = i;
                _adapter.OnBindViewHolder(_holders[i], i);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal Action Observers;
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public void NotifyDataSetChanged() => Observers?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView) { ItemView = itemView; }
            public Android.Views.View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }
}
