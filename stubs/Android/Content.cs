// Stand-in for Mono.Android's Android.OS, Android.Content, Android.Util, Android.Graphics and Android.Locations,
// and for Xamarin.Mobile's Xamarin.Contacts and Xamarin.Geolocation, for running GallaZa on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		T Get<T>(string key, T fallback) => _values.TryGetValue(key, out var v) && v is T t ? t : fallback;
		public void PutInt(string key, int value) => _values[key] = value;
		public int GetInt(string key) => Get(key, 0);
		public void PutStringArrayList(string key, IList<string> value) => _values[key] = value.ToList();
		public IList<string> GetStringArrayList(string key) => Get<IList<string>>(key, null);
		public void PutParcelable(string key, Java.Lang.Object value) => _values[key] = value;
		public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
	}

	public interface IBinder
	{
		IInterface QueryLocalInterface(string descriptor);
	}

	public interface IInterface : Android.Runtime.IJavaObject
	{
		IBinder AsBinder();
	}

	/// <summary>A binder in this process: it hands out the local interface attached for a descriptor.</summary>
	public class Binder : Java.Lang.Object, IBinder
	{
		IInterface _owner;
		string _descriptor;
		public void AttachInterface(IInterface owner, string descriptor) { _owner = owner; _descriptor = descriptor; }
		public IInterface QueryLocalInterface(string descriptor) => descriptor == _descriptor ? _owner : null;
	}

	public static class Environment
	{
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Phone.Current.Home, "sdcard"));
	}

	public static class Build
	{
		/// <summary>
		/// These values are fixed in this stub, and Model only follows the phone's Tablet flag. On
		/// a device they report the real build.
		/// </summary>
		public static class VERSION { public static string Release => "4.4.2"; }
		public static string Manufacturer => "StandIn";
		public static string Model => Phone.Current.Tablet ? "Tablet" : "Phone";
	}
}

namespace Android.Content
{
	public enum Bind { AutoCreate = 1 }

	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LocationService = "location";
		public virtual Resources Resources => Phone.Current.Resources;
		public virtual PackageManager PackageManager => new PackageManager();
		public virtual string PackageName => Phone.Current.PackageName;
		public virtual LayoutInflater LayoutInflater => new LayoutInflater(this, null);
		/// <summary>
		/// In this stub only the input-method and location names give a service, and any other name
		/// gives null. Android returns a service for each of its system service names.
		/// </summary>
		public virtual Java.Lang.Object GetSystemService(string name) =>
			name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager()
			: name == LocationService ? new Android.Locations.LocationManager() : (Java.Lang.Object)null;
		public virtual void StartActivity(Intent intent) => Phone.Current.Post(() => Phone.Current.Launch(intent));
		public void StartActivity(Type type) => StartActivity(new Intent(this, type));
	}

	public class ContextWrapper : Context { }

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
		public string PackageName { get; }
		public string ClassName { get; }
	}

	public class Intent : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(Context context, Type type) { Component = type; }
		public string Action { get; set; }
		public Type Component { get; set; }
		T Get<T>(string name, T fallback) => Extras.TryGetValue(name, out var v) && v is T t ? t : fallback;
		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, bool value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, double value) { Extras[name] = value; return this; }
		public string GetStringExtra(string name) => Get<string>(name, null);
		public int GetIntExtra(string name, int defaultValue) => Get(name, defaultValue);
		public bool GetBooleanExtra(string name, bool defaultValue) => Get(name, defaultValue);
		public double GetDoubleExtra(string name, double defaultValue) => Get(name, defaultValue);
		public void RemoveExtra(string name) => Extras.Remove(name);
	}

	/// <summary>What starting an IntentSender does: here the sender itself answers with a result code and data.</summary>
	public class IntentSender : Java.Lang.Object
	{
		public IntentSender(Func<Tuple<Android.App.Result, Intent>> send) { Send = send; }
		public Func<Tuple<Android.App.Result, Intent>> Send { get; }
	}

	public interface IServiceConnection
	{
		void OnServiceConnected(ComponentName name, Android.OS.IBinder service);
		void OnServiceDisconnected(ComponentName name);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		bool Contains(string key);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
		void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
		void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		bool Commit();
	}

	public interface ISharedPreferencesOnSharedPreferenceChangeListener
	{
		void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
	}
}

namespace Android.Content.PM
{
	public enum PackageInfoFlags { MatchDefaultOnly = 65536 }

	public class ApplicationInfo : Java.Lang.Object
	{
		public Java.Lang.Object NonLocalizedLabel => Phone.Current.Label;
	}

	public class PackageInfo : Java.Lang.Object
	{
		public int VersionCode => Phone.Current.VersionCode;
		public string VersionName => Phone.Current.VersionName;
		public ApplicationInfo ApplicationInfo => new ApplicationInfo();
	}

	public class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != Phone.Current.PackageName)
				throw new InvalidOperationException("NameNotFoundException: " + packageName);
			return new PackageInfo();
		}
	}
}

namespace Android.Content.Res
{
	public class TypedArray : Java.Lang.Object
	{
		readonly string _value;
		public TypedArray(string value) { _value = value; }
		public int GetInteger(int index, int defValue) => int.TryParse(_value, out var v) ? v : defValue;
		public override string ToString() => _value;
	}
}

namespace Android.Util
{
	public interface IAttributeSet
	{
		string GetAttributeValue(string name);
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public byte A, R, G, B;
		public Color(int r, int g, int b, int a = 255) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
		public static Color Purple => new Color(128, 0, 128);
		public static Color LimeGreen => new Color(50, 205, 50);
		public static Color Firebrick => new Color(178, 34, 34);
		public static explicit operator int(Color c) => (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
		public override string ToString() => string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
	}

	public class Typeface : Java.Lang.Object { }

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public Drawable(string name) { Name = name; }
		public string Name { get; }
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Accuracy { get; set; }
		/// <summary>
		/// Always true in this stub. Android's is true only once an accuracy has been set.
		/// </summary>
		public bool HasAccuracy => true;
	}

	/// <summary>The phone's location fixes: one provider, whose last fix is the one given with `geo`.</summary>
	public class LocationManager : Java.Lang.Object
	{
		/// <summary>
		/// In this stub enabledOnly is ignored and only "gps" is listed. Android lists the device's
		/// providers, only the enabled ones when the flag is set.
		/// </summary>
		public IList<string> GetProviders(bool enabledOnly) => new List<string> { "gps" };
		public Location GetLastKnownLocation(string provider) => provider == "gps" ? Android.Phone.Current.Fix : null;
	}
}

namespace Xamarin.Geolocation
{
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Accuracy { get; set; }
	}

	public class Geolocator
	{
		public Geolocator(Android.Content.Context context) { }
		public bool IsGeolocationEnabled => true;

		/// <summary>Waits up to the timeout for a fix; none by then cancels, as the real one does.</summary>
		public async Task<Position> GetPositionAsync(int timeout)
		{
			var until = DateTime.UtcNow.AddMilliseconds(timeout);
			while (Android.Phone.Current.Fix == null)
			{
				if (DateTime.UtcNow >= until)
					throw new TaskCanceledException();
				await Task.Delay(100).ConfigureAwait(false);
			}
			var fix = Android.Phone.Current.Fix;
			return new Position { Latitude = fix.Latitude, Longitude = fix.Longitude, Accuracy = fix.Accuracy };
		}
	}
}

namespace Xamarin.Contacts
{
	public enum AddressType { Home, Work, Other }

	public class Address
	{
		public AddressType Type { get; set; }
		public string StreetAddress { get; set; }
		public string City { get; set; }
		public string Region { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
	}

	public class Contact
	{
		public string DisplayName { get; set; }
		public List<Address> Addresses { get; set; } = new List<Address>();
	}

	/// <summary>The phone's address book, kept in the phone's data folder.</summary>
	public class AddressBook : IEnumerable<Contact>
	{
		public AddressBook(Android.Content.Context context) { }
		public Task<bool> RequestPermission() => Task.FromResult(true);
		public IEnumerator<Contact> GetEnumerator() => Android.Phone.Current.Contacts.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
