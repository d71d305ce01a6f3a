/*
 * Activity base that creates its own DataAccess and, on configuration change, hands over the
 * results fragment's socket connection and progress percentage so a running calculation carries
 * on. RuntimeStateObject creates the state object, PopulateRuntimeState fills it, and the sealed
 * retain method wraps the result. Subclasses override the first two to supply a richer state type.
 */
using Android.Util;
using Xamarin.ActionbarSherlockBinding.App;

namespace GallaZa
{
    public class DatabaseActivity : SherlockFragmentActivity
    {
        public DataAccess Database { get; private set; }

        public DatabaseActivity()
        {
            Database = new DataAccess();
        }

        protected ResultTabsFragment ResultTabsFragment
        {
            get
            {
                return this.FindFragmentById<ResultTabsFragment>(Resource.Id.MainResultTabsFragment);
            }
        }

        private bool HasRuntimeState
        {
            get
            {
                var fragment = ResultTabsFragment;
                return fragment != null && fragment.PerformingCalculation;
            }
        }

        protected virtual ResultsRuntimeState RuntimeStateObject
        {
            // Example: with no results fragment, or one that is not calculating, this is null and
            // nothing is retained.
            get { return !HasRuntimeState ? null : new ResultsRuntimeState(); }
        }

        protected virtual void PopulateRuntimeState(ResultsRuntimeState runtimeState)
        {
            // In this base class the state is null exactly when this check fails, so a null
            // argument is never written to.
            if (HasRuntimeState)
            {
                var fragment = ResultTabsFragment;
                if (fragment != null)
                {
                    runtimeState.SocketIo = fragment.SocketIo;
                    runtimeState.SocketNamespace = fragment.SocketNamespace;
                    // Reports 0 when no progress dialog has been created.
                    runtimeState.Percentage = ProgressFragment.Instance == null ? 0 : ProgressFragment.Instance.Percentage;
                }
            }
        }

        /// <summary>
        /// Sealed so subclasses adjust only through RuntimeStateObject and PopulateRuntimeState;
        /// the state is wrapped to pass as a Java object.
        /// </summary>
        public sealed override Java.Lang.Object OnRetainCustomNonConfigurationInstance()
        {
            var runtimeState = RuntimeStateObject;
            PopulateRuntimeState(runtimeState);
            return runtimeState == null ? null : new JavaContainer<ResultsRuntimeState>(runtimeState);
        }
    }
}
