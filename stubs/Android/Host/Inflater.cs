// Part of the Android stand-in: the app's resources (ids from its Resource class, values, layouts and menus under
// Resources/) and the inflation of layouts into views and of menus into menu items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>Resource ids found by reflection on the app's Resource class (nested classes Layout, Id, String, ...).</summary>
    internal sealed class ResourceTable
    {
        internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        readonly Dictionary<string, Dictionary<string, int>> _ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<int, string>> _names = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        readonly Dictionary<string, string> _colors = new Dictionary<string, string>();
        internal readonly string Dir;
        int _nextId = 0x7F7F0000;

        internal ResourceTable(Assembly app, string dir)
        {
            Dir = dir;
            var res = app.GetTypes().Where(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).OrderByDescending(t => t.GetNestedTypes().Length).FirstOrDefault();
            foreach (var kind in res?.GetNestedTypes() ?? Type.EmptyTypes)
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    Register(kind.Name, f.Name, (int)f.GetValue(null));
            foreach (var file in Directory.Exists(Path.Combine(dir, "values")) ? Directory.GetFiles(Path.Combine(dir, "values"), "*.xml") : Array.Empty<string>())
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    if (e.Name.LocalName == "string") _strings[name] = Unescape(e.Value);
                    else if (e.Name.LocalName == "color") _colors[name] = e.Value.Trim();
                }
        }

        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Trim('"');

        void Register(string kind, string name, int value)
        {
            if (!_ids.TryGetValue(kind, out var ids)) { _ids[kind] = ids = new Dictionary<string, int>(); _names[kind] = new Dictionary<int, string>(); }
            ids[name] = value;
            _names[kind].TryAdd(value, name);
        }

        internal int? Id(string kind, string name) => _ids.TryGetValue(kind, out var d) && d.TryGetValue(name, out var v) ? v : null;
        internal string Name(string kind, int id) => _names.TryGetValue(kind, out var d) && d.TryGetValue(id, out var n) ? n : null;

        /// <summary>The id a layout's "@+id/x" names: the app's Resource.Id.x, or a new one if the app has none.</summary>
        internal int ViewId(string reference)
        {
            var (pkg, kind, name) = Parse(reference);
            if (pkg == "android") return FrameworkId(name);
            if (Id("Id", name) is int v) return v;
            // An "@+id/x" that the Resource class lacks gets a new id at run time, counting up
            // from 0x7F7F0001. The id is registered, so later uses of the same name get the same
            // id. On Android such ids are assigned at build time instead.
            Register("Id", name, ++_nextId);
            return _nextId;
        }

        /// <summary>
        /// An unknown framework name gives -1 here instead of failing. Underscores are dropped and
        /// case is ignored, so "text1" matches Resource.Id.Text1.
        /// </summary>
        internal static int FrameworkId(string name)
            => (int?)typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => f.Name.Equals(name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))?.GetRawConstantValue() ?? -1;

        internal string IdName(int id)
        {
            if (id == -1) return null;
            var n = Name("Id", id);
            if (n != null) return n;
            var f = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => (int)f.GetRawConstantValue() == id);
            return f != null ? "android:" + f.Name.ToLowerInvariant() : null;
        }

        static (string pkg, string kind, string name) Parse(string reference)
        {
            var r = reference.TrimStart('@', '+');
            string pkg = null;
            int colon = r.IndexOf(':');
            if (colon >= 0) { pkg = r.Substring(0, colon); r = r.Substring(colon + 1); }
            int slash = r.IndexOf('/');
            return slash < 0 ? (pkg, null, r) : (pkg, r.Substring(0, slash), r.Substring(slash + 1));
        }

        /// <summary>A text attribute: a literal or a "@string/x" reference.</summary>
        internal string Value(string attr)
        {
            if (attr == null || !attr.StartsWith("@") || attr.StartsWith("@@")) return attr?.TrimStart('\\');
            var (pkg, kind, name) = Parse(attr);
            if (kind == "string" && pkg == null && _strings.TryGetValue(name, out var s)) return s;
            return attr;
        }

        internal int Color(int id)
        {
            var n = Name("Color", id);
            string v = null;
            for (int i = 0; n != null && _colors.TryGetValue(n, out v) && v.StartsWith("@color/") && i < 10; i++) n = v.Substring(7);
            if (v == null || !v.StartsWith("#")) throw new Android.Content.Res.Resources.NotFoundException($"Color resource ID #0x{id:x}");
            var hex = v.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            return unchecked((int)Convert.ToUInt32(hex, 16));
        }

        internal XElement Xml(string kind, int id)
        {
            var name = Name(kind, id) ?? throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}");
            var file = Path.Combine(Dir, kind.ToLowerInvariant(), name + ".xml");
            if (!File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException($"{kind.ToLowerInvariant()}/{name}.xml not in {Dir}");
            return XDocument.Load(file).Root;
        }

        internal XElement Layout(string reference)
        {
            var (_, _, name) = Parse(reference);
            return Id("Layout", name) is int id ? Xml("Layout", id) : XDocument.Load(Path.Combine(Dir, "layout", name + ".xml")).Root;
        }
    }

    /// <summary>Builds views from layout XML: the classes it names, ids from Resource.Id, texts, visibility and layout parameters.</summary>
    internal static class Inflater
    {
        static Dictionary<string, Type> _types;
        static readonly Dictionary<int, string> _framework = new Dictionary<int, string>
        {
            [Android.Resource.Layout.SimpleListItem1] = "<TextView xmlns:android='http://schemas.android.com/apk/res/android' android:id='@android:id/text1'/>",
            [Android.Resource.Layout.SimpleListItem2] = "<RelativeLayout xmlns:android='http://schemas.android.com/apk/res/android'><TextView android:id='@android:id/text1'/><TextView android:id='@android:id/text2'/></RelativeLayout>",
            [Android.Resource.Layout.SimpleSpinnerDropDownItem] = "<TextView xmlns:android='http://schemas.android.com/apk/res/android' android:id='@android:id/text1'/>",
        };

        static Type ViewType(string name)
        {
            _types ??= typeof(View).Assembly.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && t.IsPublic && !t.IsAbstract)
                .SelectMany(t => new[] { (t.FullName.ToLowerInvariant(), t), (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" ? t.Name.ToLowerInvariant() : null, t) })
                .Where(p => p.Item1 != null).GroupBy(p => p.Item1).ToDictionary(g => g.Key, g => g.First().t);
            return _types.TryGetValue(name.ToLowerInvariant(), out var t) ? t : null;
        }

        internal static View Inflate(Context context, int layout, ViewGroup root, bool attach)
        {
            var xml = _framework.TryGetValue(layout, out var fw) ? XElement.Parse(fw) : Droid.Res.Xml("Layout", layout);
            var fragments = new List<(Android.Support.V4.App.Fragment, int, string)>();
            View result;
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attach) throw new Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var e in xml.Elements()) Add(context, e, root, fragments);
                result = root;
            }
            else
            {
                var v = Build(context, xml, root, fragments);
                if (root != null && attach) { root.AddView(v); result = root; } else result = v;
            }
            // Fragments are added only after the whole tree is built, and only when the context is
            // a support FragmentActivity; in any other context they are dropped. Android instead
            // adds each fragment as its tag is inflated.
            foreach (var (f, id, tag) in fragments)
                (context as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.Add(f, id, tag);
            return result;
        }

        static void Add(Context context, XElement e, ViewGroup parent, List<(Android.Support.V4.App.Fragment, int, string)> fragments)
        {
            if (e.Name.LocalName == "requestFocus") return;
            var v = Build(context, e, parent, fragments);
            if (v != null) parent.AddView(v);
        }

        static View Build(Context context, XElement e, ViewGroup parent, List<(Android.Support.V4.App.Fragment, int, string)> fragments)
        {
            var name = e.Name.LocalName;
            string Attr(string n) => (string)e.Attribute(ResourceTable.A + n);
            View v;
            if (name == "include")
            {
                var inc = Droid.Res.Layout((string)e.Attribute("layout"));
                if (inc.Name.LocalName == "merge")
                {
                    foreach (var c in inc.Elements()) Add(context, c, parent, fragments);
                    return null;
                }
                v = Build(context, inc, parent, fragments);
            }
            else if (name == "fragment")
            {
                var cls = Attr("name") ?? (string)e.Attribute("class");
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cls, false, true)).FirstOrDefault(t => t != null)
                    ?? throw new Views.InflateException($"fragment class {cls} not found");
                v = new FrameLayout(context) { Id = Attr("id") != null ? Droid.Res.ViewId(Attr("id")) : Droid.Res.ViewId("@+id/fragment_" + fragments.Count) };
                fragments.Add(((Android.Support.V4.App.Fragment)Activator.CreateInstance(type), v.Id, Attr("tag")));
            }
            else
            {
                var type = ViewType(name == "view" ? (string)e.Attribute("class") : name);
                // Android throws InflateException for a view class it cannot load. This stub logs
                // a note instead and substitutes a FrameLayout if the element has children, or a
                // plain View if it has none.
                if (type == null) { Droid.Note("layout", $"unknown view class {name}"); type = e.HasElements ? typeof(FrameLayout) : typeof(View); }
                v = (View)Activator.CreateInstance(type, context);
            }
            Apply(v, e, parent);
            if (e.Elements().Any(c => c.Name.LocalName == "requestFocus")) v.WantsFocus = true;
            if (name != "include" && v is ViewGroup g)
                foreach (var c in e.Elements()) Add(context, c, g, fragments);
            return v;
        }

        static void Apply(View v, XElement e, ViewGroup parent)
        {
            string Attr(string n) => (string)e.Attribute(ResourceTable.A + n);
            if (Attr("id") is string id) v.Id = Droid.Res.ViewId(id);
            if (Attr("visibility") is string vis) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Attr("enabled") == "false") v.Enabled = false;
            if (Attr("tag") is string tag) v.Tag = new Java.Lang.String(Droid.Res.Value(tag));
            if (v is TextView t)
            {
                if (Attr("text") is string text) t.Text = Droid.Res.Value(text);
                if (Attr("hint") is string hint) t.Hint = Droid.Res.Value(hint);
                // Only input types containing number or phone are mapped, and both map to
                // ClassNumber. Any other inputType leaves the view's default in place.
                if (Attr("inputType") is string it && (it.Contains("number") || it.Contains("phone"))) t.InputType = Android.Text.InputTypes.ClassNumber;
                if (Attr("imeOptions") is string ime && Enum.TryParse<Views.InputMethods.ImeAction>(ime.Replace("action", ""), true, out var a)) t.ImeOptions = a;
                if (Attr("maxLength") is string ml && int.TryParse(ml, out var max)) t.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(max) });
            }
            if (v is CompoundButton cb && Attr("checked") == "true") cb.Checked = true;
            var lp = parent?.GenerateLayoutParams() ?? new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            lp.Width = Size(Attr("layout_width"), lp.Width);
            lp.Height = Size(Attr("layout_height"), lp.Height);
            if (lp is ViewGroup.MarginLayoutParams mp)
            {
                int all = Size(Attr("layout_margin"), 0);
                mp.SetMargins(Size(Attr("layout_marginLeft") ?? Attr("layout_marginStart"), all), Size(Attr("layout_marginTop"), all),
                    Size(Attr("layout_marginRight") ?? Attr("layout_marginEnd"), all), Size(Attr("layout_marginBottom"), all));
            }
            // Only these five relative rules and alignParentBottom are read; every other
            // RelativeLayout attribute is ignored.
            if (lp is RelativeLayout.LayoutParams rp)
                foreach (var (attr, rule) in new[] { ("layout_below", LayoutRules.Below), ("layout_above", LayoutRules.Above), ("layout_toRightOf", LayoutRules.RightOf), ("layout_toLeftOf", LayoutRules.LeftOf), ("layout_alignTop", LayoutRules.AlignTop) })
                    if (Attr(attr) is string r) rp.AddRule(rule, Droid.Res.ViewId(r));
            if (lp is RelativeLayout.LayoutParams rp2 && Attr("layout_alignParentBottom") == "true") rp2.AddRule(LayoutRules.AlignParentBottom);
            v.LayoutParameters = lp;
            int pad = Size(Attr("padding"), 0);
            v.SetPadding(Size(Attr("paddingLeft") ?? Attr("paddingStart"), pad), Size(Attr("paddingTop"), pad), Size(Attr("paddingRight") ?? Attr("paddingEnd"), pad), Size(Attr("paddingBottom"), pad));
        }

        static int Size(string s, int dflt)
        {
            if (s == null) return dflt;
            if (s == "match_parent" || s == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            if (s == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            var num = new string(s.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            // Every unit except px, including sp, is scaled by Density, whereas Android scales sp
            // by the scaled density. For example, "12dp" at Density 2 gives 24, while "1.5px"
            // gives 1.
            return float.TryParse(num, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f)
                ? (int)(s.EndsWith("px") ? f : f * Android.Content.Res.Resources.System.DisplayMetrics.Density) : dflt;
        }

        internal static void InflateMenu(int menuRes, Menu menu)
        {
            // Items inside groups and submenus are flattened into one list, and only id, title and
            // visibility are read. Android builds real submenus and also reads attributes such as
            // the icon and showAsAction.
            foreach (var item in Droid.Res.Xml("Menu", menuRes).Descendants().Where(x => x.Name.LocalName == "item"))
            {
                string Attr(string n) => (string)item.Attribute(ResourceTable.A + n);
                menu.Items.Add(new MenuItem
                {
                    ItemId = Attr("id") != null ? Droid.Res.ViewId(Attr("id")) : 0,
                    TitleFormatted = Droid.Res.Value(Attr("title")),
                    IsVisible = Attr("visible") != "false",
                });
            }
        }
    }
}
