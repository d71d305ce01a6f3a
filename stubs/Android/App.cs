// Stand-in for Mono.Android's Android.App and the support library v4's Android.Support.V4.App: activities,
// dialogs and fragments with Android's lifecycles, for running GallaZa on the stand-in phone.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
	}

	public class PendingIntent : Java.Lang.Object
	{
		public PendingIntent(IntentSender sender) { IntentSender = sender; }
		public IntentSender IntentSender { get; }
	}

	public class Activity : ContextWrapper
	{
		internal readonly FrameLayout Content;
		internal readonly List<Dialog> Dialogs = new List<Dialog>();
		internal int State;
		internal bool Landscape, Finishing;

		public Activity()
		{
			Content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
		}

		public Intent Intent { get; set; }
		public Window Window { get; } = new Window();
		public override LayoutInflater LayoutInflater => new LayoutInflater(this, (this as FragmentActivity)?.SupportFragmentManager);

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnBackPressed() => Finish();

		public void SetContentView(int layoutResId)
		{
			Content.RemoveAllViews();
			LayoutInflater.Inflate(layoutResId, Content, true);
		}

		public void Finish() => Phone.Current.Post(() => Phone.Current.FinishActivity(this));
		public void RunOnUiThread(Action action) { if (Phone.Current.OnUiThread) action(); else Phone.Current.Post(action); }

		/// <summary>The anims must exist, as on Android.</summary>
		public void OverridePendingTransition(int enterAnim, int exitAnim)
		{
			Resources.Find(enterAnim, "anim");
			Resources.Find(exitAnim, "anim");
		}

		public bool BindService(Intent service, IServiceConnection connection, Bind flags)
		{
			// The flags are ignored in this stub: a service registered for the intent's action is
			// always connected. Android creates a service on bind only when AutoCreate is set.
			if (!Phone.Current.Services.TryGetValue(service.Action ?? "", out var bind))
				return false;
			Phone.Current.Post(() => connection.OnServiceConnected(new ComponentName(PackageName, service.Action), bind()));
			return true;
		}

		/// <summary>
		/// The body is empty in this stub. Android drops the binding, and throws when the
		/// connection was never bound.
		/// </summary>
		public void UnbindService(IServiceConnection connection) { }

		/// <summary>Starts what the sender stands for; its answer comes back through OnActivityResult.</summary>
		public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, int flagsMask, int flagsValues, int extraFlags)
		{
			Phone.Current.Post(() =>
			{
				var answer = intent.Send();
				OnActivityResult(requestCode, answer.Item1, answer.Item2);
			});
		}

		internal void PerformCreate(Bundle saved) { State = 1; OnCreate(saved); }
		internal void PerformStart() { State = 3; OnStart(); }
		internal void PerformRestart() { OnRestart(); PerformStart(); }

		internal void PerformResume()
		{
			if (this is FragmentActivity fragmentActivity) fragmentActivity.LastCustomNonConfigurationInstance = null;
			State = 4;
			OnResume();
			(this as FragmentActivity)?.SupportFragmentManager.DispatchState(4);
			Content.DispatchAttached(true);
		}

		internal void PerformPause() { State = 3; OnPause(); }
		internal void PerformStop() { State = 2; OnStop(); }

		internal void PerformDestroy()
		{
			State = 0;
			OnDestroy();
			Content.DispatchAttached(false);
			foreach (var dialog in Dialogs.ToList()) dialog.Dismiss();
		}
	}

	public class Dialog : Java.Lang.Object
	{
		internal readonly Activity Owner;
		internal View ContentView;
		internal Action Dismissed;

		/// <summary>
		/// Only an activity context works here, because anything else fails the cast. Android's
		/// Dialog accepts any Context.
		/// </summary>
		public Dialog(Context context) { Owner = (Activity)context; }
		public bool Cancelable { get; set; } = true;
		public bool IsShowing => Owner.Dialogs.Contains(this);
		/// <summary>
		/// Ignored in this stub. On Android it sets whether a touch outside the dialog cancels it.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }
		public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

		public void Show()
		{
			Phone.Current.RunOnUi(() =>
			{
				if (IsShowing) return;
				Owner.Dialogs.Add(this);
				ContentView?.DispatchAttached(true);
			});
		}

		internal void Hide() => Phone.Current.RunOnUi(() => Owner.Dialogs.Remove(this));

		public void Dismiss()
		{
			Phone.Current.RunOnUi(() =>
			{
				var shown = Owner.Dialogs.Remove(this);
				ContentView?.DispatchAttached(false);
				if (shown) Dismissed?.Invoke();
			});
		}

		/// <summary>
		/// Cancel only dismisses in this stub. Android's also sends the cancel message to an
		/// OnCancel listener before dismissing.
		/// </summary>
		public void Cancel() => Dismiss();

		internal virtual IEnumerable<string> Render() => ContentView == null ? Enumerable.Empty<string>() : ContentView.Shown(false).SelectMany(v => v.Render());
		internal virtual void Press(string what) => throw new InvalidOperationException("this dialog has no " + what);
	}

	public class AlertDialog : Dialog
	{
		string _title, _message;
		IListAdapter _adapter;
		EventHandler<DialogClickEventArgs> _itemClick;
		readonly Dictionary<string, Tuple<string, EventHandler<DialogClickEventArgs>>> _buttons = new Dictionary<string, Tuple<string, EventHandler<DialogClickEventArgs>>>();
		List<View> _rows = new List<View>();

		AlertDialog(Context context) : base(context) { }

		internal override IEnumerable<string> Render()
		{
			if (_title != null) yield return "title: " + _title;
			if (_message != null) yield return "message: " + _message;
			foreach (var line in base.Render()) yield return line;
			for (var i = 0; i < _rows.Count; i++) yield return "  " + i + ": " + Phone.Row(_rows[i]);
			if (_buttons.Count > 0) yield return "buttons: " + string.Join(", ", _buttons.Select(b => b.Key + " [" + b.Value.Item1 + "]"));
		}

		/// <summary>A button or list item pressed: its handler runs and the dialog closes, as AlertDialog's do.</summary>
		internal override void Press(string what)
		{
			if (int.TryParse(what, out var row))
			{
				if (_adapter == null || row < 0 || row >= _adapter.Count) throw new InvalidOperationException("no dialog row " + row);
				_itemClick?.Invoke(this, new DialogClickEventArgs(row));
			}
			else if (_buttons.TryGetValue(what, out var button))
			{
				button.Item2?.Invoke(this, new DialogClickEventArgs(what == "ok" ? -1 : -2));
			}
			else
				base.Press(what);
			Dismiss();
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog _dialog;
			public Builder(Context context) { _dialog = new AlertDialog(context); }
			string Text(int id) => _dialog.Owner.Resources.GetString(id);
			public Builder SetTitle(string title) { _dialog._title = title; return this; }
			public Builder SetTitle(int titleId) => SetTitle(Text(titleId));
			public Builder SetMessage(string message) { _dialog._message = message; return this; }
			public Builder SetView(View view) { _dialog.ContentView = view; return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Text(textId), handler);
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog._buttons["ok"] = Tuple.Create(text, handler); return this; }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Text(textId), handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog._buttons["cancel"] = Tuple.Create(text, handler); return this; }

			public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
			{
				_dialog._adapter = adapter;
				_dialog._itemClick = handler;
				// The rows are built once, here, from the adapter's current items. Android's list
				// asks the adapter again when it lays out, so later adapter changes show on
				// Android but not in this stub.
				_dialog._rows = Enumerable.Range(0, adapter?.Count ?? 0).Select(i => adapter.GetView(i, null, null)).ToList();
				return this;
			}

			public AlertDialog Create() => _dialog;
		}
	}

	// The platform's own fragments, which the app does not use: they stand here, as on a phone, beside the
	// support library's of the same names.
	public class Fragment : Java.Lang.Object { }

	public class DialogFragment : Fragment { }
}

namespace Android.Support.V4.App
{
	using Android.App;
	using View = Android.Views.View;
	using Android.Content.Res;

	public class FragmentActivity : Activity
	{
		public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }
		public FragmentManager SupportFragmentManager { get; }
		public Java.Lang.Object LastCustomNonConfigurationInstance { get; internal set; }
		internal FragmentManager.Saved SavedFragments;
		public virtual Java.Lang.Object OnRetainCustomNonConfigurationInstance() => null;
		public virtual void SupportInvalidateOptionsMenu() => Phone.Current.InvalidateMenu(this);

		protected override void OnCreate(Bundle savedInstanceState)
		{
			if (SavedFragments != null) SupportFragmentManager.Restore(SavedFragments);
			SupportFragmentManager.DispatchState(1);
		}

		protected override void OnStart()
		{
			SupportFragmentManager.DispatchState(2);
			SupportFragmentManager.ExecutePendingTransactions();
			SupportFragmentManager.DispatchState(3);
		}

		protected override void OnPause() => SupportFragmentManager.DispatchState(3);
		protected override void OnStop() => SupportFragmentManager.DispatchState(2);
		protected override void OnDestroy() => SupportFragmentManager.DispatchState(0);

		public override void OnBackPressed()
		{
			if (!SupportFragmentManager.PopBackStackImmediate()) Finish();
		}
	}

	public class Fragment : Java.Lang.Object
	{
		internal int State, ContainerId, FragmentId, BackStackNesting;
		internal string TagName;
		internal bool FromLayout, InLayout, Added, Detached, HasMenu;
		internal FragmentManager Manager, Child;
		internal Fragment Parent;
		internal Bundle SavedState;

		public FragmentActivity Activity { get; internal set; }
		public Fragment ParentFragment => Parent;
		public FragmentManager FragmentManager => Manager;
		public FragmentManager ChildFragmentManager => Child ?? (Child = new FragmentManager(null, this));
		public bool IsAdded => Activity != null && Added;
		public bool IsInLayout => InLayout;
		public bool IsDetached => Detached;
		public View View { get; internal set; }
		public Resources Resources => Activity?.Resources ?? throw new InvalidOperationException("Fragment " + GetType().Name + " not attached to Activity");
		public void SetHasOptionsMenu(bool hasMenu) { HasMenu = hasMenu; if (IsAdded) Activity.SupportInvalidateOptionsMenu(); }
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);

		public virtual void OnAttach(Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }

		internal virtual View PerformCreateView(ViewGroup container) => OnCreateView(new LayoutInflater(Activity, ChildFragmentManager), container, SavedState);
	}

	public class ListFragment : Fragment
	{
		IListAdapter _adapter;
		public ListView ListView { get; private set; }

		public IListAdapter ListAdapter
		{
			get { return _adapter; }
			set { _adapter = value; if (ListView != null) ListView.Adapter = value; }
		}

		/// <summary>
		/// In this stub the bare ListView is the whole view. Android's ListFragment builds a frame
		/// holding a progress view and a container with the list and an empty-text view.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
			new ListView(Activity) { Id = Android.Resource.Id.List };

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			ListView = view as ListView ?? view.FindViewById<ListView>(Android.Resource.Id.List)
				?? throw new InvalidOperationException("Your content must have a ListView whose id attribute is 'android.R.id.list'");
			ListView.ItemClick += (s, e) => OnListItemClick(ListView, e.View, e.Position, e.Id);
			if (_adapter != null) ListView.Adapter = _adapter;
		}

		public override void OnDestroyView() => ListView = null;
		public virtual void OnListItemClick(ListView listView, View view, int position, long id) { }
	}

	public class DialogFragment : Fragment
	{
		bool _dismissed;
		public Dialog Dialog { get; private set; }
		public bool Cancelable { get; set; } = true;
		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

		public void Show(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public void Dismiss()
		{
			Phone.Current.RunOnUi(() =>
			{
				if (_dismissed) return;
				_dismissed = true;
				Dialog?.Dismiss();
				Manager?.BeginTransaction().Remove(this).Commit();
			});
		}

		internal override View PerformCreateView(ViewGroup container)
		{
			Dialog = OnCreateDialog(SavedState);
			Dialog.Dismissed = Dismiss;
			return base.PerformCreateView(container);
		}

		public override void OnActivityCreated(Bundle savedInstanceState) { if (View != null) Dialog.ContentView = View; Dialog.Cancelable = Cancelable; }
		public override void OnStart() => Dialog?.Show();
		public override void OnStop() => Dialog?.Hide();
		public override void OnDestroyView() { if (Dialog != null) { Dialog.Dismissed = null; Dialog.Dismiss(); Dialog = null; } }
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		internal enum Op { Add, Replace, Remove, Attach, Detach }
		internal readonly List<Tuple<Op, Fragment>> Ops = new List<Tuple<Op, Fragment>>();
		internal readonly List<Fragment> Replaced = new List<Fragment>();
		internal bool BackStacked;
		readonly FragmentManager _manager;

		internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

		FragmentTransaction Do(Op op, Fragment fragment, int containerId = -1, string tag = null)
		{
			if (containerId >= 0) { fragment.ContainerId = fragment.FragmentId = containerId; fragment.TagName = tag; }
			Ops.Add(Tuple.Create(op, fragment));
			return this;
		}

		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Op.Add, fragment, containerViewId, tag);
		public FragmentTransaction Add(Fragment fragment, string tag) => Do(Op.Add, fragment, 0, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Op.Replace, fragment, containerViewId, tag);
		public FragmentTransaction Remove(Fragment fragment) => Do(Op.Remove, fragment);
		public FragmentTransaction Attach(Fragment fragment) => Do(Op.Attach, fragment);
		public FragmentTransaction Detach(Fragment fragment) => Do(Op.Detach, fragment);
		/// <summary>
		/// The name is dropped in this stub. Android keeps it on the back stack entry.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name) { BackStacked = true; return this; }

		/// <summary>
		/// Only checks that the four anims exist, and no animation runs, unlike Android.
		/// </summary>
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit)
		{
			foreach (var anim in new[] { enter, exit, popEnter, popExit }) Phone.Current.Resources.Find(anim, "anim");
			return this;
		}

		/// <summary>
		/// This stub always returns 0 and never checks saved state. Android returns the new back
		/// stack entry's id, or a negative number when the transaction is not on the back stack. It
		/// also throws on a commit made after onSaveInstanceState.
		/// </summary>
		public int Commit() { _manager.Enqueue(this); return 0; }
	}

	/// <summary>Fragments of an activity, or a fragment's children, moved through Android's states:
	/// 0 initializing, 1 created, 2 activity created, 3 started, 4 resumed.</summary>
	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity _activity;
		readonly Fragment _host;
		internal readonly List<Fragment> Added = new List<Fragment>(), Active = new List<Fragment>();
		readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>(), _pending = new List<FragmentTransaction>();
		internal int State;

		internal FragmentManager(FragmentActivity activity, Fragment host) { _activity = activity; _host = host; }
		FragmentActivity Activity => _host == null ? _activity : _host.Activity;
		View HostView => _host == null ? _activity.Content : _host.View;

		public int BackStackEntryCount => _backStack.Count;
		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		public Fragment FindFragmentById(int id) => Phone.Current.RunOnUi(() => Added.LastOrDefault(f => f.FragmentId == id) ?? Active.LastOrDefault(f => f.FragmentId == id));
		public Fragment FindFragmentByTag(string tag) => tag == null ? null : Phone.Current.RunOnUi(() => Added.LastOrDefault(f => f.TagName == tag) ?? Active.LastOrDefault(f => f.TagName == tag));

		internal void Enqueue(FragmentTransaction transaction)
		{
			lock (_pending) _pending.Add(transaction);
			Phone.Current.Post(() => ExecutePendingTransactions());
		}

		public bool ExecutePendingTransactions()
		{
			var any = false;
			while (true)
			{
				FragmentTransaction next;
				lock (_pending) { if (_pending.Count == 0) return any; next = _pending[0]; _pending.RemoveAt(0); }
				Execute(next);
				any = true;
			}
		}

		public void PopBackStack() => Phone.Current.Post(() => PopBackStackImmediate());

		public bool PopBackStackImmediate()
		{
			ExecutePendingTransactions();
			if (_backStack.Count == 0) return false;
			var last = _backStack[_backStack.Count - 1];
			_backStack.RemoveAt(_backStack.Count - 1);
			foreach (var op in Enumerable.Reverse(last.Ops))
			{
				op.Item2.BackStackNesting--;
				if (op.Item1 == FragmentTransaction.Op.Add || op.Item1 == FragmentTransaction.Op.Replace) Remove(op.Item2);
				else if (op.Item1 == FragmentTransaction.Op.Remove) AddFragment(op.Item2);
			}
			foreach (var fragment in last.Replaced) { fragment.BackStackNesting--; AddFragment(fragment); }
			return true;
		}

		void Execute(FragmentTransaction transaction)
		{
			if (transaction.BackStacked) _backStack.Add(transaction);
			foreach (var op in transaction.Ops)
			{
				var fragment = op.Item2;
				if (transaction.BackStacked) fragment.BackStackNesting++;
				switch (op.Item1)
				{
					case FragmentTransaction.Op.Replace:
						foreach (var old in Added.Where(f => f.ContainerId == fragment.ContainerId && f != fragment).ToList())
						{
							if (transaction.BackStacked) { transaction.Replaced.Add(old); old.BackStackNesting++; }
							Remove(old);
						}
						AddFragment(fragment);
						break;
					case FragmentTransaction.Op.Add: AddFragment(fragment); break;
					case FragmentTransaction.Op.Remove: Remove(fragment); break;
					case FragmentTransaction.Op.Detach:
						if (fragment.Detached) break;
						fragment.Detached = true;
						Added.Remove(fragment);
						fragment.Added = false;
						MoveToState(fragment, Math.Min(State, 1));
						break;
					case FragmentTransaction.Op.Attach:
						if (!fragment.Detached) break;
						fragment.Detached = false;
						AddFragment(fragment);
						break;
				}
			}
		}

		void AddFragment(Fragment fragment)
		{
			if (!Active.Contains(fragment)) Active.Add(fragment);
			if (!Added.Contains(fragment)) Added.Add(fragment);
			fragment.Added = true;
			MoveToState(fragment, State);
		}

		/// <summary>Removed: kept without its view while a back stack entry holds it, else destroyed.</summary>
		void Remove(Fragment fragment)
		{
			Added.Remove(fragment);
			fragment.Added = false;
			var kept = fragment.BackStackNesting > 0;
			MoveToState(fragment, kept ? Math.Min(fragment.State, 1) : 0);
			if (!kept) Active.Remove(fragment);
		}

		internal View InflateFragment(Type type, int id)
		{
			var fragment = FindFragmentById(id);
			if (fragment == null)
			{
				fragment = (Fragment)Activator.CreateInstance(type);
				fragment.FragmentId = fragment.ContainerId = id;
				fragment.FromLayout = true;
				fragment.InLayout = true;
				AddFragment(fragment);
			}
			else
			{
				fragment.InLayout = true;
				MoveToState(fragment, State);
			}
			if (fragment.View == null) throw new InvalidOperationException("Fragment " + type.Name + " did not create a view.");
			fragment.View.Id = id;
			return fragment.View;
		}

		internal void DispatchState(int state)
		{
			State = state;
			foreach (var fragment in Active.ToList()) MoveToState(fragment, state);
		}

		internal void MoveToState(Fragment f, int state)
		{
			if (!f.Added && state > 1) state = 1;
			while (f.State < state) Up(f);
			while (f.State > state) Down(f);
		}

		void Up(Fragment f)
		{
			switch (f.State)
			{
				case 0:
					f.Manager = this;
					f.Parent = _host;
					f.Activity = Activity;
					f.OnAttach(f.Activity);
					f.State = 1;
					if (f.SavedState != null && f.Child?.Pending != null) f.Child.Restore(f.Child.Pending);
					f.OnCreate(f.SavedState);
					f.Child?.DispatchState(1);
					if (f.FromLayout && f.View == null) CreateView(f, null);
					break;
				case 1:
					if (!f.FromLayout)
					{
						var container = f.ContainerId == 0 ? null : HostView?.FindViewById(f.ContainerId) as ViewGroup;
						if (f.ContainerId != 0 && container == null)
							throw new InvalidOperationException("No view found for id " + Phone.Current.Resources.NameOf(f.ContainerId) + " for fragment " + f.GetType().Name);
						CreateView(f, container);
					}
					f.State = 2;
					f.OnActivityCreated(f.SavedState);
					f.Child?.DispatchState(2);
					break;
				case 2: f.State = 3; f.OnStart(); f.Child?.DispatchState(3); break;
				case 3: f.State = 4; f.OnResume(); f.Child?.DispatchState(4); break;
			}
		}

		void CreateView(Fragment f, ViewGroup container)
		{
			f.View = f.PerformCreateView(container);
			if (f.View == null) return;
			container?.AddView(f.View);
			f.OnViewCreated(f.View, f.SavedState);
		}

		void Down(Fragment f)
		{
			switch (f.State)
			{
				case 4: f.Child?.DispatchState(3); f.OnPause(); f.State = 3; break;
				case 3: f.Child?.DispatchState(2); f.OnStop(); f.State = 2; break;
				case 2:
					f.Child?.DispatchState(1);
					f.OnDestroyView();
					f.View?.Parent?.RemoveView(f.View);
					f.View = null;
					f.InLayout = false;
					f.State = 1;
					break;
				case 1:
					f.Child?.DispatchState(0);
					f.OnDestroy();
					f.OnDetach();
					f.Activity = null;
					f.State = 0;
					break;
			}
		}

		/// <summary>Which fragments this manager holds, with their children and back stack, as Android saves them.</summary>
		internal class Saved
		{
			public List<Tuple<Type, Fragment, Saved>> Fragments = new List<Tuple<Type, Fragment, Saved>>();
			public List<Tuple<List<Tuple<FragmentTransaction.Op, int>>, List<int>>> BackStack = new List<Tuple<List<Tuple<FragmentTransaction.Op, int>>, List<int>>>();
		}

		internal Saved Pending;

		internal Saved Save()
		{
			var saved = new Saved();
			foreach (var f in Active)
				saved.Fragments.Add(Tuple.Create(f.GetType(), f, f.Child?.Save()));
			foreach (var entry in _backStack)
				saved.BackStack.Add(Tuple.Create(entry.Ops.Select(o => Tuple.Create(o.Item1, Active.IndexOf(o.Item2))).ToList(), entry.Replaced.Select(r => Active.IndexOf(r)).ToList()));
			return saved;
		}

		/// <summary>New instances of the saved fragments, with their tags, containers and back stack.</summary>
		internal void Restore(Saved saved)
		{
			Pending = null;
			foreach (var entry in saved.Fragments)
			{
				var old = entry.Item2;
				var f = (Fragment)Activator.CreateInstance(entry.Item1);
				f.TagName = old.TagName; f.ContainerId = old.ContainerId; f.FragmentId = old.FragmentId;
				f.FromLayout = old.FromLayout; f.Detached = old.Detached; f.Added = old.Added; f.HasMenu = old.HasMenu || f.HasMenu;
				f.BackStackNesting = old.BackStackNesting;
				// Restored fragments get an empty bundle in this stub. Android passes them what
				// their onSaveInstanceState stored, and restores their arguments.
				f.SavedState = new Bundle();
				if (entry.Item3 != null) f.ChildFragmentManager.Pending = entry.Item3;
				Active.Add(f);
				if (f.Added) Added.Add(f);
			}
			foreach (var entry in saved.BackStack)
			{
				var transaction = new FragmentTransaction(this) { BackStacked = true };
				transaction.Ops.AddRange(entry.Item1.Select(o => Tuple.Create(o.Item1, Active[o.Item2])));
				transaction.Replaced.AddRange(entry.Item2.Select(i => Active[i]));
				_backStack.Add(transaction);
			}
		}
	}

	public class FragmentTabHost : TabHost
	{
		readonly List<Tuple<string, Type>> _tabs = new List<Tuple<string, Type>>();
		FragmentManager _manager;
		int _containerId;
		bool _attached;
		Fragment _last;

		public FragmentTabHost(Context context, Android.Util.IAttributeSet attrs = null) : base(context, attrs) { }

		public void Setup(Context context, FragmentManager manager, int containerId)
		{
			Setup();
			_manager = manager;
			_containerId = containerId;
		}

		/// <summary>
		/// The args are ignored in this stub. Android's FragmentTabHost gives them to the tab's
		/// fragment as its arguments when it creates that fragment.
		/// </summary>
		public void AddTab(TabSpec tabSpec, Java.Lang.Class clss, Bundle args)
		{
			_tabs.Add(Tuple.Create(tabSpec.Tag, clss.Type));
			AddTab(tabSpec);
		}

		protected override void OnAttachedToWindow()
		{
			var transaction = _manager.BeginTransaction();
			foreach (var tab in _tabs)
			{
				var fragment = _manager.FindFragmentByTag(tab.Item1);
				if (fragment == null || fragment.IsDetached) continue;
				if (tab.Item1 == CurrentTabTag) _last = fragment; else transaction.Detach(fragment);
			}
			_attached = true;
			TabChange(CurrentTabTag, transaction);
			transaction.Commit();
			_manager.ExecutePendingTransactions();
		}

		protected override void OnDetachedFromWindow() => _attached = false;

		internal override void OnTabChanged(string tag)
		{
			if (!_attached) return;
			var transaction = _manager.BeginTransaction();
			TabChange(tag, transaction);
			transaction.Commit();
		}

		void TabChange(string tag, FragmentTransaction transaction)
		{
			var tab = _tabs.FirstOrDefault(t => t.Item1 == tag);
			var fragment = tab == null ? null : _manager.FindFragmentByTag(tag);
			if (fragment != null && fragment == _last) return;
			if (_last != null) transaction.Detach(_last);
			if (tab == null) { _last = null; return; }
			if (fragment == null) transaction.Add(_containerId, fragment = (Fragment)Activator.CreateInstance(tab.Item2), tag);
			else transaction.Attach(fragment);
			_last = fragment;
		}
	}
}
