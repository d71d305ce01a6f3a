// Stand-in for the ActionBarSherlock binding (Xamarin.ActionbarSherlockBinding.App and .Views): the options menu
// with its action views, for running GallaZa on the stand-in phone.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Xamarin.ActionbarSherlockBinding.Views;

namespace Xamarin.ActionbarSherlockBinding.Views
{
	public interface IMenu
	{
		IMenuItem FindItem(int id);
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		string Title { get; }
		View ActionView { get; }
		bool IsActionViewExpanded { get; }
		IMenuItem SetActionView(int resId);
		IMenuItem SetOnActionExpandListener(IMenuItemOnActionExpandListener listener);
		bool ExpandActionView();
		bool CollapseActionView();
	}

	public interface IMenuItemOnActionExpandListener
	{
		bool OnMenuItemActionExpand(IMenuItem item);
		bool OnMenuItemActionCollapse(IMenuItem item);
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context _context;
		public MenuInflater(Context context) { _context = context; }

		public void Inflate(int menuRes, IMenu menu)
		{
			// Only the menu's direct item elements are read, so groups and submenus are skipped,
			// and an item without an id throws here, where Android gives such an item id 0.
			foreach (var item in Phone.Current.Resources.Load(menuRes, "menu").Root.Elements())
			{
				var attrs = item.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
				((Menu)menu).Items.Add(new MenuItem(_context, Phone.Current.Resources.IdOf(attrs["id"]), Phone.Current.Resources.Text(attrs.GetValueOrDefault("title")),
					attrs.GetValueOrDefault("showAsAction", "").Contains("collapseActionView")));
			}
		}
	}

	class Menu : IMenu
	{
		public readonly List<MenuItem> Items = new List<MenuItem>();
		public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
	}

	class MenuItem : IMenuItem
	{
		readonly Context _context;
		readonly bool _collapsible;
		IMenuItemOnActionExpandListener _listener;

		public MenuItem(Context context, int id, string title, bool collapsible) { _context = context; ItemId = id; Title = title; _collapsible = collapsible; }
		public int ItemId { get; }
		public string Title { get; }
		public View ActionView { get; private set; }
		public bool IsActionViewExpanded { get; private set; }
		public IMenuItem SetActionView(int resId) { ActionView = _context.LayoutInflater.Inflate(resId, null); return this; }
		public IMenuItem SetOnActionExpandListener(IMenuItemOnActionExpandListener listener) { _listener = listener; return this; }

		public bool ExpandActionView()
		{
			if (ActionView == null || !_collapsible || IsActionViewExpanded) return false;
			if (_listener != null && !_listener.OnMenuItemActionExpand(this)) return false;
			IsActionViewExpanded = true;
			ActionView.DispatchAttached(true);
			return true;
		}

		public bool CollapseActionView()
		{
			if (!IsActionViewExpanded) return false;
			if (_listener != null && !_listener.OnMenuItemActionCollapse(this)) return false;
			IsActionViewExpanded = false;
			ActionView.DispatchAttached(false);
			return true;
		}
	}
}

namespace Xamarin.ActionbarSherlockBinding.App
{
	interface IMenuFragment
	{
		void CreateMenu(IMenu menu, MenuInflater inflater);
		bool ItemSelected(IMenuItem item);
	}

	public class SherlockFragmentActivity : FragmentActivity
	{
		public MenuInflater SupportMenuInflater => new MenuInflater(this);
		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
	}

	public class SherlockFragment : Fragment, IMenuFragment
	{
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		void IMenuFragment.CreateMenu(IMenu menu, MenuInflater inflater) => OnCreateOptionsMenu(menu, inflater);
		bool IMenuFragment.ItemSelected(IMenuItem item) => OnOptionsItemSelected(item);
	}

	public class SherlockListFragment : ListFragment, IMenuFragment
	{
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		void IMenuFragment.CreateMenu(IMenu menu, MenuInflater inflater) => OnCreateOptionsMenu(menu, inflater);
		bool IMenuFragment.ItemSelected(IMenuItem item) => OnOptionsItemSelected(item);
	}

	public class SherlockPreferenceActivity : Android.Preferences.PreferenceActivity { }

	/// <summary>The options menu of an activity: the activity's items, then those of its fragments, as Android builds it.</summary>
	static class OptionsMenu
	{
		internal static IMenu Build(SherlockFragmentActivity activity)
		{
			var menu = new Menu();
			// Fragments are asked only when the activity returns true; Android's FragmentActivity
			// always asks them and shows the menu if either side returns true.
			if (activity.OnCreateOptionsMenu(menu))
				Collect(activity.SupportFragmentManager, menu, activity.SupportMenuInflater);
			return menu;
		}

		static void Collect(FragmentManager manager, IMenu menu, MenuInflater inflater)
		{
			foreach (var f in manager.Added.Where(f => f.State >= 1).ToList())
			{
				if (f.HasMenu && f is IMenuFragment m) m.CreateMenu(menu, inflater);
				if (f.Child != null) Collect(f.Child, menu, inflater);
			}
		}

		internal static bool Select(SherlockFragmentActivity activity, IMenuItem item) =>
			activity.OnOptionsItemSelected(item) || Select(activity.SupportFragmentManager, item);

		static bool Select(FragmentManager manager, IMenuItem item)
		{
			foreach (var f in manager.Added.Where(f => f.State >= 1).ToList())
			{
				if (f.HasMenu && f is IMenuFragment m && m.ItemSelected(item)) return true;
				if (f.Child != null && Select(f.Child, item)) return true;
			}
			return false;
		}

		internal static IEnumerable<string> Render(IMenu menu) => ((Menu)menu).Items.Select(i => Phone.Current.Resources.NameOf(i.ItemId) + " \"" + i.Title + "\"");
		internal static IMenuItem Expanded(IMenu menu) => ((Menu)menu)?.Items.FirstOrDefault(i => i.IsActionViewExpanded);
	}
}
