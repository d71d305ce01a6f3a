// The stand-in phone: one UI thread with its looper, the app's resources, the activity stack, the phone's data
// (location fix, contacts, preferences) and the typed commands that stand for a user's touches. Not part of
// Android's API; it plays the part of the system around the app, for running GallaZa on this machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using Activity = Android.App.Activity;

namespace Android
{
	/// <summary>The phone's own resource ids.</summary>
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 0x01020002, Edit = 0x01020003, List = 0x0102000a, TabContent = 0x01020011, TabHost = 0x01020012, Tabs = 0x01020013, Text1 = 0x01020014, Text2 = 0x01020015;
		}

		public static class Layout
		{
			public const int SimpleListItem2 = 0x01090004, TwoLineListItem = 0x01090009, SimpleDropDownItem1Line = 0x0109000a;
		}

		public static class String
		{
			public const int Cancel = 0x01040000, Ok = 0x0104000a;
		}
	}

	public sealed class Phone
	{
		class Data { public Locations.Location Fix; public List<Xamarin.Contacts.Contact> Contacts = new List<Xamarin.Contacts.Contact>(); }

		class UiContext : SynchronizationContext
		{
			readonly Phone _phone;
			public UiContext(Phone phone) { _phone = phone; }
			public override void Post(SendOrPostCallback d, object state) => _phone.Post(() => d(state));
			public override void Send(SendOrPostCallback d, object state) => _phone.RunOnUi(() => d(state));
			public override void OperationStarted() => Interlocked.Increment(ref _phone._operations);
			public override void OperationCompleted() => Interlocked.Decrement(ref _phone._operations);
			public override SynchronizationContext CreateCopy() => this;
		}

		readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
		readonly Thread _ui;
		readonly List<Activity> _activities = new List<Activity>();
		readonly Dictionary<Activity, IMenu> _menus = new Dictionary<Activity, IMenu>();
		readonly ConcurrentQueue<string> _log = new ConcurrentQueue<string>();
		readonly Data _data;
		volatile bool _busy;
		long _lastWork;
		int _operations;

		public static Phone Current { get; private set; }
		public Assembly App { get; }
		public string Home { get; }
		public bool Tablet { get; }
		public bool Landscape { get; private set; }
		public bool Ended { get; private set; }
		public string PackageName { get; }
		public string VersionName { get; }
		public int VersionCode { get; }
		public string Label { get; }
		public Resources Resources { get; }
		internal ISharedPreferences Preferences { get; }
		internal Dictionary<string, Func<IBinder>> Services { get; } = new Dictionary<string, Func<IBinder>>();
		internal Locations.Location Fix => _data.Fix;
		internal List<Xamarin.Contacts.Contact> Contacts => _data.Contacts;
		public bool OnUiThread => Thread.CurrentThread == _ui;
		Activity Top => _activities.LastOrDefault();

		/// <summary>A phone (or a tablet) whose data is kept in home, with the app whose assembly is given installed.</summary>
		public Phone(Assembly app, string home, bool tablet)
		{
			Current = this;
			App = app;
			Home = home;
			Tablet = tablet;
			Directory.CreateDirectory(home);
			var manifest = XDocument.Load(app.GetManifestResourceStream("AndroidManifest.xml")).Root;
			XNamespace android = "http://schemas.android.com/apk/res/android";
			PackageName = (string)manifest.Attribute("package");
			VersionCode = (int)manifest.Attribute(android + "versionCode");
			VersionName = (string)manifest.Attribute(android + "versionName");
			Label = (string)manifest.Element("application").Attribute(android + "label");
			Resources = new Resources(app.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null), this);
			_data = File.Exists(DataPath) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(DataPath)) : new Data();
			Preferences = new Android.Preferences.SharedPreferences(Path.Combine(home, "shared_prefs.json"));
			// Enough workers that the app's database and network work never waits for one to be made.
			ThreadPool.SetMinThreads(32, 32);
			_ui = new Thread(Loop) { IsBackground = true, Name = "main" };
			_ui.Start();
		}

		string DataPath => Path.Combine(Home, "phone.json");

		/// <summary>A service the phone has, bound by the action of the intent that asks for it.</summary>
		public void RegisterService(string action, Func<IBinder> bind) => Services[action] = bind;

		/// <summary>A line on the phone's output, from the phone or from a stand-in.</summary>
		public void Log(string line) => _log.Enqueue(line);

		/// <summary>Starts the launcher activity and gives the screen.</summary>
		public string Boot()
		{
			var launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			RunOnUi(() => Launch(new Intent { Action = "android.intent.action.MAIN", Component = launcher }));
			Settle();
			return Output() + Screen();
		}

		void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(new UiContext(this));
			foreach (var action in _queue.GetConsumingEnumerable())
			{
				_busy = true;
				// An exception thrown by posted work is only logged under the E/AndroidRuntime tag
				// and the loop goes on; on Android an uncaught exception on the main thread ends
				// the app's process.
				try { action(); }
				catch (Exception e) { Log("E/AndroidRuntime: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
				finally { _busy = false; Interlocked.Exchange(ref _lastWork, Stopwatch.GetTimestamp()); }
			}
		}

		internal void Post(Action action)
		{
			try { _queue.Add(action); }
			catch (InvalidOperationException) { }
		}

		/// <summary>Switches the phone off: its UI thread ends and posted work is dropped.</summary>
		public void Stop() => _queue.CompleteAdding();

		internal void RunOnUi(Action action) => RunOnUi(() => { action(); return 0; });

		internal T RunOnUi<T>(Func<T> func)
		{
			if (OnUiThread) return func();
			T result = default;
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim())
			{
				Post(() => { try { result = func(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } });
				done.Wait();
			}
			error?.Throw();
			return result;
		}

		/// <summary>Lets posted work run until the app has been quiet for a while (longer while async work is pending).</summary>
		void Settle()
		{
			var clock = Stopwatch.StartNew();
			while (clock.ElapsedMilliseconds < 10000)
			{
				var quiet = Stopwatch.GetElapsedTime(Interlocked.Read(ref _lastWork)).TotalMilliseconds;
				if (_queue.Count == 0 && !_busy && ThreadPool.PendingWorkItemCount == 0 && quiet >= (_operations > 0 ? 300 : 80)) return;
				Thread.Sleep(5);
			}
		}

		string Output()
		{
			var lines = new List<string>();
			while (_log.TryDequeue(out var line)) lines.Add(line);
			return lines.Count == 0 ? "" : string.Join(System.Environment.NewLine, lines) + System.Environment.NewLine;
		}

		void SaveData() => File.WriteAllText(DataPath, JsonConvert.SerializeObject(_data));

		internal Type TypeOf(string name) => App.GetType(name) ?? throw new InvalidOperationException("ClassNotFoundException: " + name);

		internal Type ViewType(string name)
		{
			var own = typeof(Phone).Assembly;
			var type = name.Contains('.')
				? App.GetType(name) ?? own.GetType(string.Join(".", name.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1))))
				: new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => own.GetType(ns + name)).FirstOrDefault(t => t != null);
			return type ?? throw new InvalidOperationException("InflateException: Error inflating class " + name);
		}

		internal void Launch(Intent intent)
		{
			var previous = Top;
			previous?.PerformPause();
			// Always a new instance of the intent's component: launch modes and intent flags are
			// not consulted here, as they would be on Android.
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			activity.Landscape = Landscape;
			_activities.Add(activity);
			Log("[start " + activity.GetType().Name + "]");
			activity.PerformCreate(null);
			activity.PerformStart();
			activity.PerformResume();
			if (previous == null) return;
			previous.PerformStop();
			if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Destroy(previous);
		}

		void Destroy(Activity activity)
		{
			_activities.Remove(activity);
			_menus.Remove(activity);
			activity.PerformDestroy();
		}

		internal void FinishActivity(Activity activity)
		{
			if (!_activities.Contains(activity) || activity.Finishing) return;
			activity.Finishing = true;
			var wasTop = activity == Top;
			if (activity.State == 4) activity.PerformPause();
			_activities.Remove(activity);
			if (wasTop && Top != null)
			{
				if (Top.Landscape != Landscape) Recreate(Top);
				else { Top.PerformRestart(); Top.PerformResume(); }
			}
			if (activity.State >= 3) activity.PerformStop();
			_menus.Remove(activity);
			activity.PerformDestroy();
			Log("[finish " + activity.GetType().Name + "]");
			if (_activities.Count > 0) return;
			// Android would show the home screen here; this stub marks the whole device as ended,
			// and Execute then refuses further touch commands.
			Ended = true;
			Log("[the last activity ended: the device stops]");
		}

		/// <summary>A configuration change: the activity is made anew, with its fragments and retained object.</summary>
		void Recreate(Activity old)
		{
			if (old.State == 4) old.PerformPause();
			var fragmentActivity = old as FragmentActivity;
			var saved = fragmentActivity?.SupportFragmentManager.Save();
			if (old.State >= 3) old.PerformStop();
			var retained = fragmentActivity?.OnRetainCustomNonConfigurationInstance();
			var index = _activities.IndexOf(old);
			Destroy(old);
			var activity = (Activity)Activator.CreateInstance(old.GetType());
			activity.Intent = old.Intent;
			activity.Landscape = Landscape;
			if (activity is FragmentActivity f) { f.LastCustomNonConfigurationInstance = retained; f.SavedFragments = saved; }
			_activities.Insert(index, activity);
			// The new activity gets a fresh empty Bundle, not the state saved by the old one as on
			// Android; only the fragment state and the retained object are carried over.
			activity.PerformCreate(new Bundle());
			activity.PerformStart();
			activity.PerformResume();
		}

		internal void InvalidateMenu(Activity activity) => _menus.Remove(activity);

		IMenu Menu(Activity activity)
		{
			if (!(activity is SherlockFragmentActivity sherlock)) return null;
			if (!_menus.TryGetValue(activity, out var menu)) _menus[activity] = menu = OptionsMenu.Build(sherlock);
			return menu;
		}

		Dialog TopDialog => Top?.Dialogs.LastOrDefault();

		/// <summary>What the user can touch: the top dialog, else the expanded action view and the activity's views.</summary>
		IEnumerable<View> Touchable()
		{
			if (TopDialog != null) return TopDialog.ContentView?.Shown(true) ?? Enumerable.Empty<View>();
			var expanded = OptionsMenu.Expanded(Menu(Top))?.ActionView;
			return (expanded?.Shown(true) ?? Enumerable.Empty<View>()).Concat(Top.Content.Shown(true));
		}

		View Find(string name)
		{
			var own = name.StartsWith("android:") ? name.Substring(8) : name;
			var id = own == name && Resources.HasId(name) ? Resources.IdOf("@id/" + name) : Resources.IdOf("@android:id/" + own.ToLowerInvariant());
			return Touchable().FirstOrDefault(v => v.Id == id) ?? throw new InvalidOperationException("no view " + name + " on screen");
		}

		ListView List(string name) => name.Length > 0 ? (ListView)Find(name)
			: Touchable().OfType<ListView>().FirstOrDefault() ?? throw new InvalidOperationException("no list on screen");

		/// <summary>Carries out one typed command and gives what the phone printed.</summary>
		public string Execute(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 2);
			var command = parts[0];
			var rest = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (command)
				{
					case "": case "screen": break;
					case "wait": Thread.Sleep(int.Parse(rest)); break;
					case "quit": Ended = true; break;
					case "geo":
						var geo = rest.Split(' ').Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
						_data.Fix = new Locations.Location { Latitude = geo[0], Longitude = geo[1], Accuracy = geo.Length > 2 ? (float)geo[2] : 10 };
						SaveData();
						break;
					case "contact":
						var fields = rest.Split(';').Select(s => s.Trim()).ToArray();
						var address = new Xamarin.Contacts.Address { Type = Xamarin.Contacts.AddressType.Home, StreetAddress = fields.ElementAtOrDefault(1), City = fields.ElementAtOrDefault(2), Region = fields.ElementAtOrDefault(3), PostalCode = fields.ElementAtOrDefault(4), Country = fields.ElementAtOrDefault(5) };
						lock (_data) _data.Contacts.Add(new Xamarin.Contacts.Contact { DisplayName = fields[0], Addresses = { address } });
						SaveData();
						break;
					default:
						if (Ended) throw new InvalidOperationException("the device has stopped");
						RunOnUi(() => Touch(command, rest));
						break;
				}
			}
			catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Log("error: " + e.Message);
			}
			Settle();
			return Output() + (command == "screen" ? Screen() : "");
		}

		void Touch(string command, string rest)
		{
			var args = rest.Split(new[] { ' ' }, 2);
			switch (command)
			{
				case "tap":
					var view = Find(rest);
					if (!view.Enabled) throw new InvalidOperationException(rest + " is disabled");
					if (view is CompoundButton button) button.Toggle();
					view.PerformClick();
					break;
				case "type":
					var field = Find(args[0]);
					var text = args.Length > 1 ? args[1] : "";
					if (field is SeekBar seekBar) seekBar.Progress = int.Parse(text);
					else ((EditText)field).Text = text;
					break;
				case "row":
					var position = int.Parse(args[0]);
					var target = args.Length > 1 ? Find(args[1]) : List("");
					if (target is AutoCompleteTextView auto)
					{
						if (!auto.DropDownShown || position < 0 || position >= auto.Adapter.Count) throw new InvalidOperationException("no suggestion " + position);
						auto.Pick(position);
					}
					else
					{
						var list = (ListView)target;
						if (position < 0 || position >= list.Rows.Count) throw new InvalidOperationException("no row " + position);
						list.PerformItemClick(position);
					}
					break;
				case "check":
					var rows = List(args.Length > 1 ? args[1] : "").Rows;
					var index = int.Parse(args[0]);
					if (index < 0 || index >= rows.Count) throw new InvalidOperationException("no row " + index);
					var box = rows[index].Shown(true).OfType<CompoundButton>().FirstOrDefault() ?? throw new InvalidOperationException("row " + index + " has nothing to check");
					box.Toggle();
					break;
				case "menu":
					var menu = Menu(Top) ?? throw new InvalidOperationException("no options menu");
					var item = menu.FindItem(Resources.IdOf("@id/" + rest)) ?? throw new InvalidOperationException("no menu item " + rest);
					if (!item.ExpandActionView()) OptionsMenu.Select((SherlockFragmentActivity)Top, item);
					break;
				case "tab":
					var host = Touchable().OfType<TabHost>().Reverse().FirstOrDefault(t => t.Tags.Contains(rest)) ?? throw new InvalidOperationException("no tab " + rest);
					host.SetCurrentTabByTag(rest);
					break;
				case "dialog":
					(TopDialog ?? throw new InvalidOperationException("no dialog")).Press(rest);
					break;
				case "pref":
					var preference = (Top as Android.Preferences.PreferenceActivity)?.FindPreference(rest) ?? throw new InvalidOperationException("no preference " + rest);
					preference.Click();
					break;
				case "back":
					var expanded = OptionsMenu.Expanded(Menu(Top));
					if (expanded != null) expanded.CollapseActionView();
					else if (TopDialog != null) { if (TopDialog.Cancelable) TopDialog.Cancel(); }
					else Top.OnBackPressed();
					break;
				case "rotate":
					Landscape = !Landscape;
					Log("[rotate to " + (Landscape ? "landscape" : "portrait") + "]");
					Recreate(Top);
					break;
				default: throw new InvalidOperationException("unknown command " + command);
			}
		}

		/// <summary>The screen as text: the activity, its menu, its views, and the dialog on top.</summary>
		public string Screen() => RunOnUi(() =>
		{
			var top = Top;
			if (top == null) return "(no activity)" + System.Environment.NewLine;
			var lines = new List<string> { "== " + top.GetType().Name + " (" + (Landscape ? "landscape" : "portrait") + ") ==" };
			var menu = Menu(top);
			var items = menu == null ? new List<string>() : OptionsMenu.Render(menu).ToList();
			if (items.Count > 0) lines.Add("menu: " + string.Join(", ", items));
			var expanded = OptionsMenu.Expanded(menu);
			if (expanded != null) lines.AddRange(expanded.ActionView.Shown(false).SelectMany(v => v.Render()).Select(l => "action view: " + l));
			if (top is Android.Preferences.PreferenceActivity preferences) lines.AddRange(preferences.Render());
			lines.AddRange(top.Content.Shown(false).SelectMany(v => v.Render()));
			foreach (var dialog in top.Dialogs.ToList())
			{
				lines.Add("-- dialog --");
				lines.AddRange(dialog.Render());
			}
			return string.Join(System.Environment.NewLine, lines) + System.Environment.NewLine;
		});

		/// <summary>A list row as text: its texts and check boxes, in order.</summary>
		internal static string Row(View row) => string.Join(" | ", row.Shown(true)
			.Select(v => v is CompoundButton c ? (c.Checked ? "[x]" : "[ ]") : v is TextView t && t.Text.Length > 0 ? t.Text : null)
			.Where(s => s != null));
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		readonly Assembly _app;
		readonly Phone _phone;
		readonly Dictionary<int, Tuple<string, string>> _names = new Dictionary<int, Tuple<string, string>>();
		readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
		readonly Dictionary<string, string> _strings;

		internal Resources(Type appResource, Phone phone)
		{
			_app = appResource.Assembly;
			_phone = phone;
			Add(typeof(Android.Resource), "android:");
			Add(appResource, "");
			// Only the backslash escapes for apostrophe, quote and newline are undone here;
			// Android's resource compiler handles more, such as tab and unicode escapes, and also
			// collapses runs of whitespace.
			_strings = XDocument.Load(_app.GetManifestResourceStream("Resources/values/strings.xml")).Root.Elements("string")
				.ToDictionary(e => e.Attribute("name").Value, e => e.Value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n"));
			// Only these two framework strings have text in this stub; any other @android:string
			// id makes GetString throw NotFoundException.
			_strings["android:ok"] = "OK";
			_strings["android:cancel"] = "Cancel";
		}

		void Add(Type resource, string prefix)
		{
			foreach (var nested in resource.GetNestedTypes().Where(t => t.Name != "Styleable"))
			{
				var kind = prefix + (nested.Name == "Animation" ? "anim" : nested.Name.ToLowerInvariant());
				foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					var name = prefix.Length > 0 ? field.Name.ToLowerInvariant() : field.Name;
					var id = (int)field.GetValue(null);
					_names.TryAdd(id, Tuple.Create(kind, name));
					_ids[kind + "/" + name] = id;
				}
			}
		}

		/// <summary>The id a layout's reference names: @+id/name, @id/name or @android:id/name.</summary>
		internal int IdOf(string reference)
		{
			var key = reference.Replace("@+", "@").TrimStart('@');
			return _ids.TryGetValue(key, out var id) ? id : throw new InvalidOperationException("no resource " + reference);
		}

		internal bool HasId(string name) => _ids.ContainsKey("id/" + name);

		internal string NameOf(int id) => _names.TryGetValue(id, out var name) ? (name.Item1.StartsWith("android:") ? "android:" : "") + name.Item2 : null;

		/// <summary>A text attribute: a literal, or @string/name or @android:string/name.</summary>
		internal string Text(string value) => value == null || !value.StartsWith("@") ? value : GetString(IdOf(value));

		public string GetString(int id)
		{
			if (_names.TryGetValue(id, out var name) && name.Item1.EndsWith("string") && _strings.TryGetValue((name.Item1.StartsWith("android:") ? "android:" : "") + name.Item2, out var text))
				return text;
			throw new NotFoundException(id);
		}

		public Android.Graphics.Drawables.Drawable GetDrawable(int id)
		{
			Find(id, "drawable");
			// Find only checks that a packed drawable file exists; the Drawable is made from the
			// resource name alone, without reading that file.
			return new Android.Graphics.Drawables.Drawable(_names[id].Item2);
		}

		/// <summary>The packed file of a resource; for a layout on a large screen in landscape, layout-large-land first.</summary>
		internal string Find(int id, string kind)
		{
			if (!_names.TryGetValue(id, out var name) || name.Item1 != kind) throw new NotFoundException(id);
			// Only the layout-large-land folder is tried, for a tablet in landscape; Android
			// matches resources against many more configuration qualifiers, such as density,
			// locale and platform version.
			var folders = kind == "layout" && _phone.Tablet && _phone.Landscape ? new[] { "layout-large-land", "layout" } : new[] { kind };
			var files = _app.GetManifestResourceNames();
			return folders.Select(f => files.FirstOrDefault(n => n.StartsWith("Resources/" + f + "/" + name.Item2 + "."))).FirstOrDefault(n => n != null) ?? throw new NotFoundException(id);
		}

		internal XDocument Load(int id, string kind) => XDocument.Load(_app.GetManifestResourceStream(Find(id, kind)));

		public class NotFoundException : InvalidOperationException
		{
			public NotFoundException(int id) : base("Resources$NotFoundException: Resource ID #0x" + id.ToString("x")) { }
		}
	}
}
