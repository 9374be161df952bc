// Stand-in for Mono.Android's Android.Views namespaces: views that keep their state and fire their events,
// view groups, windows with focus, layout and menu inflation, key and touch events, the input method manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper { }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum SoftInput { StateHidden = 2, AdjustResize = 16, AdjustPan = 32 }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, ShowWhenLocked = 524288, TurnScreenOn = 2097152 }
    [Flags] public enum GravityFlags { CenterHorizontal = 1, Bottom = 80 }
    public enum Keycode { Back = 4, Enter = 66 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; }
    }

    internal sealed class CalledFromWrongThreadException : Java.Lang.Exception
    {
        internal CalledFromWrongThreadException(string message) : base(message) { }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message) { }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;
        internal void Layout() => GlobalLayout?.Invoke(this, EventArgs.Empty);
    }

    public class View : Java.Lang.Object
    {
        internal ViewGroup ParentGroup;
        internal Window OwnerWindow;
        internal Action InternalClick;
        internal bool WantsFocus;
        ViewTreeObserver _observer;

        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        ViewStates _visibility;
        bool _enabled = true;
        public ViewStates Visibility { get => _visibility; set { CheckThread(); _visibility = value; } }
        public bool Enabled { get => _enabled; set { CheckThread(); _enabled = value; } }

        /// <summary>As on Android, a view shown in a window may be changed only on the UI thread.</summary>
        internal void CheckThread()
        {
            if (Droid.Ui != null && !Droid.Ui.IsUiThread && Window != null)
                throw new CalledFromWrongThreadException("Only the original thread that created a view hierarchy can touch its views.");
        }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingRight { get; private set; }
        /// <summary>
        /// Always the screen width from the system resources, not the view's measured width as on
        /// Android.
        /// </summary>
        public int Width => Resources.DisplayMetrics.WidthPixels;
        public bool Pressed { get; set; }
        Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewById(int id) => Descendants().FirstOrDefault(v => v.Id == id && id != -1);
        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();
        internal IEnumerable<View> Descendants() { yield return this; foreach (var c in Children.ToList()) foreach (var d in c.Descendants()) yield return d; }

        internal Window Window { get { for (View v = this; v != null; v = v.ParentGroup) if (v.OwnerWindow != null) return v.OwnerWindow; return null; } }
        internal bool Shown { get { View v = this; for (; v.ParentGroup != null; v = v.ParentGroup) if (v.Visibility != ViewStates.Visible) return false; return v.OwnerWindow != null && v.Visibility == ViewStates.Visible; } }
        /// <summary>
        /// Visible whenever the view is attached to a window, without regard to the window's own
        /// visibility as Android reports it.
        /// </summary>
        public ViewStates WindowVisibility => Window != null ? ViewStates.Visible : ViewStates.Gone;
        public IBinder WindowToken => Window?.Token;
        public IBinder ApplicationWindowToken => Window?.Token;
        public ViewTreeObserver ViewTreeObserver => _observer ??= new ViewTreeObserver();
        internal virtual void OnLayout() { }
        internal void LayoutTree() { if (Visibility == ViewStates.Gone) return; OnLayout(); foreach (var c in Children.ToList()) c.LayoutTree(); }
        internal void DispatchLayout() { _observer?.Layout(); foreach (var c in Children.ToList()) c.DispatchLayout(); }

        public bool IsFocused => Window?.Focused == this;
        public bool HasFocus { get { var f = Window?.Focused; for (var v = f; v != null; v = v.ParentGroup) if (v == this) return true; return false; } }
        internal virtual bool Focusable => false;
        public bool RequestFocus()
        {
            var w = Window;
            if (w == null || !Shown || !Enabled || !Focusable) return false;
            w.SetFocus(this);
            return true;
        }
        internal void OnFocusChanged(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

        public bool PerformClick()
        {
            if (Click != null) { Click(this, EventArgs.Empty); return true; }
            if (InternalClick != null) { InternalClick(); return true; }
            return false;
        }
        public void CallOnClick() => PerformClick();
        internal bool HasClick => Click != null || InternalClick != null;

        /// <summary>A tap: touch down and up through the touch listener, then the click if the touch was not consumed.</summary>
        internal void Tap()
        {
            if (!Enabled) return;
            foreach (var a in new[] { MotionEventActions.Down, MotionEventActions.Up })
            {
                if (Touch != null)
                {
                    var e = new TouchEventArgs(true, new MotionEvent(a));
                    Touch(this, e);
                    if (e.Handled) continue;
                }
                if (a == MotionEventActions.Up) OnTapped();
            }
        }
        internal virtual void OnTapped() => PerformClick();

        /// <summary>A key press: down and up through the key listener; returns whether it consumed them.</summary>
        internal bool Key(Keycode code)
        {
            bool handled = true;
            foreach (var a in new[] { KeyEventActions.Down, KeyEventActions.Up })
            {
                if (KeyPress == null) return false;
                var e = new KeyEventArgs(true, code, new KeyEvent(a, code));
                KeyPress(this, e);
                handled &= e.Handled;
            }
            return handled;
        }

        /// <summary>
        /// Background and minimum width are dropped, SetPadding keeps only the left and right
        /// values, and GetLocationOnScreen reports the left padding and 0 rather than the view's
        /// on-screen position as Android does.
        /// </summary>
        public void SetBackgroundResource(int resid) { }
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingRight = right; }
        public void SetMinimumWidth(int minWidth) { }
        public void GetLocationOnScreen(int[] location) { location[0] = PaddingLeft; location[1] = 0; }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Kids = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        internal override IEnumerable<View> Children => Kids;
        public int ChildCount => Kids.Count;
        public View GetChildAt(int index) => index >= 0 && index < Kids.Count ? Kids[index] : null;
        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, int index)
        {
            // A child that already has a parent is moved silently, where Android throws until the
            // child is removed first. An index past the end appends instead of throwing.
            child.ParentGroup?.RemoveView(child);
            child.ParentGroup = this;
            child.LayoutParameters ??= GenerateLayoutParams();
            if (index < 0 || index > Kids.Count) Kids.Add(child); else Kids.Insert(index, child);
        }
        public void AddView(View child, LayoutParams lp) { child.LayoutParameters = lp; AddView(child); }
        public void RemoveView(View child)
        {
            if (!Kids.Remove(child)) return;
            var w = Window;
            if (w?.Focused != null && child.Descendants().Contains(w.Focused)) w.SetFocus(null);
            child.ParentGroup = null;
        }
        public void RemoveAllViews() { foreach (var c in Kids.ToList()) RemoveView(c); }
        /// <summary>
        /// Android's base ViewGroup defaults to plain wrap-content LayoutParams; this stub gives
        /// MarginLayoutParams to every group that does not override it.
        /// </summary>
        internal virtual LayoutParams GenerateLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) { }
        public GravityFlags Gravity { get; set; }
    }

    /// <summary>A window: the decor view with its content frame, and the view that has the focus.</summary>
    public class Window : Java.Lang.Object
    {
        internal readonly Widget.FrameLayout Decor, Content;
        internal readonly IBinder Token = new Binder();
        internal View Focused;
        internal WindowManagerFlags Flags;
        internal Window(Context context)
        {
            Decor = new Widget.FrameLayout(context) { OwnerWindow = this };
            Content = new Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            Decor.AddView(Content);
        }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        /// <summary>
        /// Flags are only recorded; keeping the screen on or showing over the lock screen has no
        /// effect here.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        internal void SetFocus(View v)
        {
            if (Focused == v) return;
            var old = Focused;
            Focused = v;
            old?.OnFocusChanged(false);
            v?.OnFocusChanged(true);
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context _context;
        internal LayoutInflater(Context context) { _context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Inflater.Inflate(_context, resource, root, attachToRoot);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        IMenuItem SetVisible(bool visible);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        internal Menu(Context context) { }
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; internal set; }
        public string TitleFormatted { get; internal set; }
        public bool IsVisible { get; internal set; } = true;
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context _context;
        internal MenuInflater(Context context) { _context = context; }
        public void Inflate(int menuRes, IMenu menu) => Inflater.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    public enum ImeAction { ImeNull = 0, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}
