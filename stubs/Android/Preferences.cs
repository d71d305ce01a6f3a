// Stand-in for Mono.Android's Android.Preferences: shared preferences kept in the phone's data folder, and a
// preference screen built from the app's xml, for running GallaZa on the stand-in phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		/// <summary>
		/// The context argument is ignored: every caller gets the phone's single preferences
		/// object, whereas Android picks the default file from the context's package name.
		/// </summary>
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Phone.Current.Preferences;
	}

	/// <summary>Preferences stored as JSON; listeners hear a key only when its value really changes.</summary>
	class SharedPreferences : ISharedPreferences
	{
		readonly string _path;
		readonly Dictionary<string, object> _values;
		/// <summary>
		/// Listeners are held in a plain list and so stay alive until unregistered, unlike Android,
		/// which keeps registered listeners only through weak references.
		/// </summary>
		readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> _listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

		public SharedPreferences(string path)
		{
			_path = path;
			_values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : new Dictionary<string, object>();
		}

		public bool Contains(string key) => _values.ContainsKey(key);
		public bool GetBoolean(string key, bool defValue) => _values.TryGetValue(key, out var v) ? Convert.ToBoolean(v) : defValue;
		public int GetInt(string key, int defValue) => _values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defValue;
		/// <summary>
		/// A stored value that is not a string gives null, and the getters above convert whatever
		/// is stored, where Android throws ClassCastException for a value of another type.
		/// </summary>
		public string GetString(string key, string defValue) => _values.TryGetValue(key, out var v) ? v as string : defValue;
		public ISharedPreferencesEditor Edit() => new Editor(this);
		public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => _listeners.Add(listener);
		public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => _listeners.Remove(listener);

		void Commit(Dictionary<string, object> changes)
		{
			var changed = new List<string>();
			lock (_values)
			{
				// Old and new values are compared by their text, so putting the int 5 over a
				// stored string "5" neither stores nor reports it, while Android compares with
				// equals and treats them as different.
				foreach (var change in changes.Where(c => !_values.TryGetValue(c.Key, out var old) || !Equals(Convert.ToString(old), Convert.ToString(c.Value))))
				{
					_values[change.Key] = change.Value;
					changed.Add(change.Key);
				}
				File.WriteAllText(_path, JsonConvert.SerializeObject(_values));
			}
			foreach (var key in changed)
				foreach (var listener in _listeners.ToList())
					Phone.Current.RunOnUi(() => listener.OnSharedPreferenceChanged(this, key));
		}

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences _owner;
			readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
			public Editor(SharedPreferences owner) { _owner = owner; }
			public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
			public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) { _changes[key] = value; return this; }
			public bool Commit() { _owner.Commit(_changes); return true; }
		}
	}

	public class Preference : Java.Lang.Object
	{
		Java.Lang.Object _default;

		public Preference(IntPtr javaReference, JniHandleOwnership transfer) { }

		public Preference(Context context, IAttributeSet attrs)
		{
			Context = context;
			Key = attrs.GetAttributeValue("key");
			Title = Phone.Current.Resources.Text(attrs.GetAttributeValue("title"));
			var value = attrs.GetAttributeValue("defaultValue");
			if (value != null) _default = OnGetDefaultValue(new TypedArray(value), 0);
		}

		public Context Context { get; }
		public string Key { get; }
		public string Title { get; }
		public ISharedPreferences SharedPreferences => Phone.Current.Preferences;

		protected virtual Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => null;
		protected virtual void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) { }
		protected bool PersistInt(int value) => SharedPreferences.Edit().PutInt(Key, value).Commit();
		protected int GetPersistedInt(int defaultReturnValue) => SharedPreferences.GetInt(Key, defaultReturnValue);
		protected bool PersistString(string value) => SharedPreferences.Edit().PutString(Key, value).Commit();
		protected string GetPersistedString(string defaultReturnValue) => SharedPreferences.GetString(Key, defaultReturnValue);
		protected bool PersistBoolean(bool value) => SharedPreferences.Edit().PutBoolean(Key, value).Commit();
		protected bool GetPersistedBoolean(bool defaultReturnValue) => SharedPreferences.GetBoolean(Key, defaultReturnValue);

		/// <summary>Joined to its screen: a stored value is restored, else the default is set.</summary>
		internal void Attach()
		{
			if (SharedPreferences.Contains(Key)) OnSetInitialValue(true, null);
			else if (_default != null) OnSetInitialValue(false, _default);
		}

		internal virtual void Click() { }
		internal virtual string Value => "";
	}

	public class CheckBoxPreference : Preference
	{
		bool _checked;
		public CheckBoxPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; PersistBoolean(value); }
		}

		protected override Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => a.ToString() == "true";
		protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) =>
			Checked = restorePersistedValue ? GetPersistedBoolean(_checked) : Convert.ToBoolean(defaultValue);
		internal override void Click() => Checked = !Checked;
		internal override string Value => Checked ? "[x]" : "[ ]";
	}

	public abstract class DialogPreference : Preference
	{
		string _positive = "OK", _negative = "Cancel";

		protected DialogPreference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		protected DialogPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int DialogLayoutResource { get; set; }
		public Android.Graphics.Drawables.Drawable DialogIcon { get; set; }
		public void SetPositiveButtonText(int textResId) => _positive = Phone.Current.Resources.GetString(textResId);
		public void SetNegativeButtonText(int textResId) => _negative = Phone.Current.Resources.GetString(textResId);
		protected virtual View OnCreateDialogView() => DialogLayoutResource == 0 ? null : Context.LayoutInflater.Inflate(DialogLayoutResource, null);
		protected virtual void OnDialogClosed(bool positiveResult) { }

		internal override void Click()
		{
			var closed = false;
			Action<bool> close = positive => { if (!closed) { closed = true; OnDialogClosed(positive); } };
			var dialog = new AlertDialog.Builder(Context).SetTitle(Title).SetView(OnCreateDialogView())
				.SetPositiveButton(_positive, (s, e) => close(true)).SetNegativeButton(_negative, (s, e) => close(false)).Create();
			dialog.Dismissed = () => close(false);
			dialog.Show();
		}

		internal override string Value => SharedPreferences.Contains(Key) ? GetPersistedInt(0).ToString() : "";
	}

	public class EditTextPreference : DialogPreference
	{
		string _text;
		EditText _editText;
		public EditTextPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public string Text
		{
			get { return _text; }
			set { _text = value; PersistString(value); }
		}

		protected override Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => a.ToString();
		protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) =>
			Text = restorePersistedValue ? GetPersistedString(_text) : defaultValue?.ToString();
		protected override View OnCreateDialogView() => _editText = new EditText(Context) { Id = Android.Resource.Id.Edit, Text = Text };
		protected override void OnDialogClosed(bool positiveResult) { if (positiveResult) Text = _editText.Text; }
		internal override string Value => Text;
	}

	public class PreferenceScreen : Java.Lang.Object
	{
		internal readonly List<Preference> Preferences = new List<Preference>();
		public ISharedPreferences SharedPreferences => Phone.Current.Preferences;
	}

	public class PreferenceActivity : Activity
	{
		/// <summary>
		/// Never null here; Android's PreferenceActivity returns null until preferences have been
		/// added.
		/// </summary>
		public PreferenceScreen PreferenceScreen { get; } = new PreferenceScreen();

		public void AddPreferencesFromResource(int preferencesResId)
		{
			// Only the root's direct children become preferences and the root's own attributes are
			// ignored; Android inflates the whole tree, nested groups included.
			foreach (var element in Resources.Load(preferencesResId, "xml").Root.Elements())
			{
				var name = element.Name.LocalName;
				var type = name.Contains('.') ? Phone.Current.TypeOf(name) : typeof(Preference).Assembly.GetType("Android.Preferences." + name);
				var preference = (Preference)Activator.CreateInstance(type, this, new AttributeSet(element));
				PreferenceScreen.Preferences.Add(preference);
				preference.Attach();
			}
		}

		public Preference FindPreference(string key) => PreferenceScreen.Preferences.FirstOrDefault(p => p.Key == key);
		internal IEnumerable<string> Render() => PreferenceScreen.Preferences.Select(p => "pref " + p.Key + " \"" + p.Title + "\": " + p.Value);
	}
}
