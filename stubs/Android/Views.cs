// Stand-in for Mono.Android's Android.Views, Android.Widget, Android.Webkit and Android.Text: the views GallaZa
// uses, their inflation from layout files, and how they show on the stand-in phone's screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum WindowManagerFlags { KeepScreenOn = 128 }

	public class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }
		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
	}

	/// <summary>The attributes of one layout element, by their names without the android: prefix.</summary>
	class AttributeSet : IAttributeSet
	{
		readonly XElement _element;
		public AttributeSet(XElement element) { _element = element; }
		public string GetAttributeValue(string name) => _element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
	}

	public class View : Java.Lang.Object
	{
		public View(Context context, IAttributeSet attrs = null)
		{
			Context = context;
			if (attrs == null)
				return;
			var id = attrs.GetAttributeValue("id");
			if (id != null)
				Id = Phone.Current.Resources.IdOf(id);
			Visibility = attrs.GetAttributeValue("visibility") switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
			Enabled = attrs.GetAttributeValue("enabled") != "false";
		}

		public Context Context { get; }
		public int Id { get; set; } = -1;
		public Java.Lang.Object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public ViewGroup Parent { get; internal set; }
		/// <summary>
		/// Always null here, even when attached; Android returns the window's token while the view
		/// is attached to a window.
		/// </summary>
		public IBinder WindowToken => null;
		public event EventHandler Click;
		internal bool Attached;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		/// <summary>
		/// Always reports success; Android returns false when the view cannot take focus, for
		/// instance when it is not focusable or not visible.
		/// </summary>
		public bool RequestFocus() => true;
		public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
		/// <summary>
		/// A view whose Id is still -1 is found by FindViewById(-1) here, while Android's
		/// findViewById returns null for NO_ID (-1).
		/// </summary>
		public virtual View FindViewById(int id) => Id == id ? this : null;
		protected virtual void OnFinishInflate() { }
		internal void FinishInflate() => OnFinishInflate();
		protected virtual void OnAttachedToWindow() { }
		protected virtual void OnDetachedFromWindow() { }
		internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();

		internal void DispatchAttached(bool attached)
		{
			if (Attached == attached)
				return;
			Attached = attached;
			if (attached) OnAttachedToWindow(); else OnDetachedFromWindow();
			foreach (var child in Children.ToList())
				child.DispatchAttached(attached);
		}

		/// <summary>The views shown on screen, this one first, skipping hidden ones; all of them, or only those
		/// that show themselves (not the rows of a list, which the list shows).</summary>
		internal IEnumerable<View> Shown(bool all)
		{
			if (Visibility != ViewStates.Visible)
				yield break;
			yield return this;
			if (!all && RendersChildren)
				yield break;
			foreach (var child in Children.ToList())
				foreach (var v in child.Shown(all))
					yield return v;
		}

		internal virtual bool RendersChildren => false;

		internal string Label => Phone.Current.Resources.NameOf(Id) ?? GetType().Name;

		/// <summary>What this view itself shows, one line, or null.</summary>
		internal virtual string Describe() => null;

		internal virtual IEnumerable<string> Render()
		{
			var line = Describe();
			if (line != null)
				yield return line;
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();
		public ViewGroup(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		internal override IEnumerable<View> Children => _children;

		public void AddView(View child)
		{
			// A child that already has a parent is moved silently, where Android throws
			// IllegalStateException and asks for removeView on the old parent first.
			child.Parent?.RemoveView(child);
			_children.Add(child);
			child.Parent = this;
			if (Attached) child.DispatchAttached(true);
		}

		public void RemoveView(View child)
		{
			if (!_children.Remove(child)) return;
			child.Parent = null;
			child.DispatchAttached(false);
		}

		public void RemoveAllViews()
		{
			foreach (var child in _children.ToList()) RemoveView(child);
		}

		public override View FindViewById(int id)
		{
			if (Id == id) return this;
			foreach (var child in _children.ToList())
			{
				var found = child.FindViewById(id);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context _context;
		readonly FragmentManager _fragments;

		public LayoutInflater(Context context, FragmentManager fragments) { _context = context; _fragments = fragments; }

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = BuiltIn(resource) ?? Create(Phone.Current.Resources.Load(resource, "layout").Root);
			if (root == null || !attachToRoot) return view;
			root.AddView(view);
			return root;
		}

		/// <summary>The phone's own layouts.</summary>
		View BuiltIn(int resource)
		{
			if (resource == Android.Resource.Layout.SimpleDropDownItem1Line)
				return new TextView(_context) { Id = Android.Resource.Id.Text1 };
			if (resource != Android.Resource.Layout.TwoLineListItem && resource != Android.Resource.Layout.SimpleListItem2)
				return null;
			// simple_list_item_2's root is a TwoLineListItem; two_line_list_item's is a plain LinearLayout.
			ViewGroup item = resource == Android.Resource.Layout.SimpleListItem2 ? new TwoLineListItem(_context) : new LinearLayout(_context);
			item.AddView(new TextView(_context) { Id = Android.Resource.Id.Text1 });
			item.AddView(new TextView(_context) { Id = Android.Resource.Id.Text2 });
			item.FinishInflate();
			return item;
		}

		View Create(XElement element)
		{
			var attrs = new AttributeSet(element);
			if (element.Name.LocalName == "fragment")
			{
				var type = Phone.Current.TypeOf(attrs.GetAttributeValue("class") ?? attrs.GetAttributeValue("name"));
				return _fragments.InflateFragment(type, Phone.Current.Resources.IdOf(attrs.GetAttributeValue("id")));
			}
			var view = (View)Activator.CreateInstance(Phone.Current.ViewType(element.Name.LocalName), _context, attrs);
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Create(child));
			view.FinishInflate();
			return view;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ShowFlags { Implicit = 1, Forced = 2 }
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }

	/// <summary>The soft keyboard: the stand-in phone types through commands, so this changes nothing on screen.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public bool ShowSoftInput(Views.View view, ShowFlags flags) => true;
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}
}

namespace Android.Webkit
{
	public class WebViewClient : Java.Lang.Object { }
	public class WebSettings : Java.Lang.Object { public bool JavaScriptEnabled { get; set; } }

	public class WebView : Views.View
	{
		public WebView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public WebSettings Settings { get; } = new WebSettings();
		public string Data { get; private set; }
		/// <summary>
		/// The client is dropped, so it never receives any callbacks, unlike Android's WebView.
		/// </summary>
		public void SetWebViewClient(WebViewClient client) { }
		/// <summary>
		/// Only the data is kept, for Describe; nothing is loaded, and the base URL, MIME type,
		/// encoding and history URL are ignored.
		/// </summary>
		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Data = data;
		internal override string Describe() => Data == null ? null
			: Label + ": " + Regex.Replace(Regex.Replace(Regex.Replace(Data, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " "), "\\s+", " ").Trim();
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

	public interface ICheckable
	{
		bool Checked { get; set; }
		void Toggle();
	}

	public class LinearLayout : ViewGroup { public LinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { } }
	public class FrameLayout : ViewGroup { public FrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { } }
	public class RelativeLayout : ViewGroup { public RelativeLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { } }
	public class TabWidget : LinearLayout { public TabWidget(Context context, IAttributeSet attrs = null) : base(context, attrs) { } }

	public class TextView : View
	{
		string _text = string.Empty;

		public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			_text = Phone.Current.Resources.Text(attrs?.GetAttributeValue("text")) ?? string.Empty;
			Hint = Phone.Current.Resources.Text(attrs?.GetAttributeValue("hint"));
		}

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
		public string Hint { get; set; }
		public Color TextColor { get; private set; }

		public string Text
		{
			get { return _text; }
			set
			{
				var before = _text.Length;
				_text = value ?? string.Empty;
				TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(_text, 0, before, _text.Length));
			}
		}

		public void SetTextColor(Color color) => TextColor = color;
		/// <summary>
		/// Ignored: the typeface and style change nothing here, unlike Android's TextView.
		/// </summary>
		public void SetTypeface(Typeface typeface, TypefaceStyle style) { }

		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
		{
			// The drawables are only fetched from the resources and then discarded, neither kept
			// nor shown; Android draws them beside the text.
			foreach (var id in new[] { left, top, right, bottom }.Where(id => id != 0))
				Context.Resources.GetDrawable(id);
		}

		internal override string Describe() => Text.Length == 0 ? null : Label + ": " + Text + (Enabled ? "" : " (disabled)");
	}

	public class Button : TextView
	{
		public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		internal override string Describe() => Label + ": [" + Text + "]" + (Enabled ? "" : " (disabled)");
	}

	public class EditText : TextView
	{
		public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		internal override string Describe() => Label + ": \"" + Text + "\"" + (Text.Length == 0 && Hint != null ? " (" + Hint + ")" : "");
	}

	public class AutoCompleteTextView : EditText
	{
		IListAdapter _adapter;
		public AutoCompleteTextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		internal bool DropDownShown;

		public IListAdapter Adapter
		{
			get { return _adapter; }
			// The drop-down counts as shown as soon as a non-empty adapter is set; Android shows
			// it only once filtering on typed text, past the threshold, yields results.
			set { _adapter = value; DropDownShown = value != null && value.Count > 0; }
		}

		/// <summary>Picking a suggestion: its text replaces the typed text, then the click is reported.</summary>
		internal void Pick(int position)
		{
			Text = Adapter.GetItem(position)?.ToString();
			DropDownShown = false;
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
		}

		internal override IEnumerable<string> Render()
		{
			yield return Describe();
			if (!DropDownShown) yield break;
			for (var i = 0; i < Adapter.Count; i++)
				yield return "  " + i + ": " + Adapter.GetItem(i);
		}
	}

	public class CompoundButton : Button, ICheckable
	{
		bool _checked;

		public CompoundButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			_checked = attrs?.GetAttributeValue("checked") == "true";
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value) return;
				_checked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public virtual void Toggle() => Checked = !Checked;
		internal override string Describe() => Label + ": " + (Checked ? "[x]" : "[ ]") + (Text.Length > 0 ? " " + Text : "") + (Enabled ? "" : " (disabled)");

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton { public CheckBox(Context context, IAttributeSet attrs = null) : base(context, attrs) { } }

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public override void Toggle() { if (!Checked) base.Toggle(); }
	}

	public class TwoLineListItem : RelativeLayout
	{
		public TwoLineListItem(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public TextView Text1 { get; private set; }
		public TextView Text2 { get; private set; }

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			Text1 = FindViewById<TextView>(Android.Resource.Id.Text1);
			Text2 = FindViewById<TextView>(Android.Resource.Id.Text2);
		}

		internal override bool RendersChildren => true;
		internal override string Describe() => Label + ": " + Phone.Row(this);
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Max = int.TryParse(attrs?.GetAttributeValue("max"), out var max) ? max : 100;
		}

		public int Max { get; set; }
		/// <summary>
		/// Not clamped here: any value is kept, even below 0 or above Max, while Android's
		/// ProgressBar clamps progress to the range 0 to max.
		/// </summary>
		public virtual int Progress { get; set; }
		internal override string Describe() => Label + ": " + Progress + " of " + Max;
	}

	public class SeekBar : ProgressBar
	{
		int _progress;
		public SeekBar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		public override int Progress
		{
			get { return _progress; }
			set
			{
				value = Math.Max(0, Math.Min(Max, value));
				if (value == _progress) return;
				_progress = value;
				// fromUser is always true, even when code sets Progress; Android passes false for
				// changes made through setProgress.
				ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, true));
			}
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}

	public interface IListAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		bool IsEnabled(int position);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual bool IsEnabled(int position) => true;
		public void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
	}

	public class ArrayAdapter : BaseAdapter
	{
		readonly Context _context;
		readonly int _resource;
		readonly IList _objects;

		public ArrayAdapter(Context context, int resource) : this(context, resource, new List<object>()) { }
		public ArrayAdapter(Context context, int resource, IList objects) { _context = context; _resource = resource; _objects = objects; }
		public override int Count => _objects.Count;
		/// <summary>
		/// Items that are not Java.Lang.Object, such as plain .NET strings, come back as null,
		/// where the bound ArrayAdapter returns a Java object for every item.
		/// </summary>
		public override Java.Lang.Object GetItem(int position) => _objects[position] as Java.Lang.Object;
		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A row that is not itself a TextView is searched for the text1 field; Android's
			// ArrayAdapter, given only a layout id, requires the whole row to be a TextView and
			// throws otherwise.
			var view = convertView ?? _context.LayoutInflater.Inflate(_resource, parent, false);
			var text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
			text.Text = _objects[position]?.ToString();
			return view;
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public class ListView : AdapterView
	{
		IListAdapter _adapter;
		readonly HashSet<int> _checked = new HashSet<int>();
		internal List<View> Rows = new List<View>();

		public ListView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public ChoiceMode ChoiceMode { get; set; }
		internal override IEnumerable<View> Children => Rows;
		internal override bool RendersChildren => true;

		public IListAdapter Adapter
		{
			get { return _adapter; }
			set
			{
				if (_adapter is BaseAdapter old) old.Changed -= Layout;
				_adapter = value;
				if (value is BaseAdapter adapter) adapter.Changed += Layout;
				_checked.Clear();
				Layout();
			}
		}

		/// <summary>Makes every row anew from the adapter, as a layout pass does, and shows the checked rows.</summary>
		void Layout()
		{
			// Every row is built anew with no recycled view, so GetView always gets a null
			// convertView here, unlike Android's ListView, which reuses scrapped rows.
			foreach (var row in Rows) { row.Parent = null; row.DispatchAttached(false); }
			Rows = new List<View>();
			for (var i = 0; _adapter != null && i < _adapter.Count; i++)
			{
				var row = _adapter.GetView(i, null, this);
				row.Parent = this;
				Rows.Add(row);
				if (Attached) row.DispatchAttached(true);
			}
			ShowChecked();
		}

		void ShowChecked()
		{
			if (ChoiceMode == ChoiceMode.None) return;
			for (var i = 0; i < Rows.Count; i++)
				if (Rows[i] is ICheckable checkable) checkable.Checked = _checked.Contains(i);
		}

		public void SetItemChecked(int position, bool value)
		{
			if (ChoiceMode == ChoiceMode.None) return;
			if (ChoiceMode == ChoiceMode.Single) _checked.Clear();
			if (value) _checked.Add(position); else _checked.Remove(position);
			ShowChecked();
		}

		public long[] GetCheckItemIds() => _adapter == null || ChoiceMode == ChoiceMode.None ? new long[0] : _checked.OrderBy(p => p).Select(p => _adapter.GetItemId(p)).ToArray();

		/// <summary>A tap on a row: the choice mode updates the checked rows, then the click is reported.</summary>
		internal void PerformItemClick(int position)
		{
			if (!_adapter.IsEnabled(position)) return;
			if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked(position, !_checked.Contains(position));
			else if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, Rows[position], position, _adapter.GetItemId(position)));
		}

		internal override IEnumerable<string> Render()
		{
			yield return Label + ":";
			for (var i = 0; i < Rows.Count; i++)
				yield return "  " + i + ": " + Phone.Row(Rows[i]) + (_checked.Contains(i) ? " (checked)" : "");
		}
	}

	public class TabHost : FrameLayout
	{
		readonly List<TabSpec> _tabs = new List<TabSpec>();
		FrameLayout _content;
		int _current = -1;

		public TabHost(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
		public event EventHandler<TabChangeEventArgs> TabChanged;
		public string CurrentTabTag => _current < 0 ? null : _tabs[_current].Tag;
		internal IEnumerable<string> Tags => _tabs.Select(t => t.Tag);
		public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

		public void Setup()
		{
			if (FindViewById(Android.Resource.Id.Tabs) == null)
				throw new InvalidOperationException("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
			_content = FindViewById<FrameLayout>(Android.Resource.Id.TabContent)
				?? throw new InvalidOperationException("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
		}

		public void AddTab(TabSpec spec)
		{
			_tabs.Add(spec);
			var content = spec.ContentId == 0 ? null : _content.FindViewById(spec.ContentId);
			if (content != null) content.Visibility = ViewStates.Gone;
			if (_current == -1) SetCurrentTab(0);
		}

		public void SetCurrentTabByTag(string tag)
		{
			var index = _tabs.FindIndex(t => t.Tag == tag);
			if (index >= 0) SetCurrentTab(index);
		}

		public void SetCurrentTab(int index)
		{
			if (index == _current || index < 0 || index >= _tabs.Count) return;
			Show(_current, false);
			_current = index;
			Show(_current, true);
			OnTabChanged(CurrentTabTag);
			TabChanged?.Invoke(this, new TabChangeEventArgs(CurrentTabTag));
		}

		void Show(int index, bool shown)
		{
			var id = index < 0 ? 0 : _tabs[index].ContentId;
			var content = id == 0 ? null : _content.FindViewById(id);
			if (content != null) content.Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
		}

		internal virtual void OnTabChanged(string tag) { }

		internal override string Describe() => "tabs: " + string.Join(" ", _tabs.Select((t, i) => i == _current ? "[" + t.Tag + "]" : t.Tag));

		public class TabSpec : Java.Lang.Object
		{
			public TabSpec(string tag) { Tag = tag; }
			public string Tag { get; }
			public string Label { get; private set; }
			internal int ContentId;
			/// <summary>
			/// Only the label is kept; the icon is ignored and no indicator view is added to the
			/// TabWidget, which Android creates for each tab.
			/// </summary>
			public TabSpec SetIndicator(string label, Android.Graphics.Drawables.Drawable icon) { Label = label; return this; }
			public TabSpec SetContent(int viewId) { ContentId = viewId; return this; }
		}

		public class TabChangeEventArgs : EventArgs
		{
			public TabChangeEventArgs(string tabId) { TabId = tabId; }
			public string TabId { get; }
		}
	}
}
