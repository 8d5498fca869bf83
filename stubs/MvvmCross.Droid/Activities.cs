// Stand-in for MvvmCross 4 Droid.Support.V7.AppCompat activities (view model from the intent's request, caching fragment host) and MvxFragmentsPresenter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Android.Support.V7.App;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
	// OnCreate ensures the Setup ran, then loads the view model from the intent's request (with the saved state).
	public class MvxAppCompatActivity : AppCompatActivity, IMvxBindingContextOwner
	{
		public MvxAppCompatActivity()
		{
			BindingContext = new MvxBindingContext();
		}

		public IMvxBindingContext BindingContext { get; set; }

		public object DataContext
		{
			get { return BindingContext.DataContext; }
			set { BindingContext.DataContext = value; }
		}

		public IMvxViewModel ViewModel
		{
			get { return DataContext as IMvxViewModel; }
			set { DataContext = value; }
		}

		// The view model type when the intent carries no request (the launcher activity).
		internal virtual Type DefaultViewModelType
		{
			get { return null; }
		}

		protected override void OnCreate(Bundle bundle)
		{
			MvxAndroidSetupSingleton.EnsureInitialized(this);
			var request = MvxDroidBundles.ToRequest(Intent?.GetBundleExtra(MvxDroidBundles.RequestKey));
			if (request == null && DefaultViewModelType != null)
			{
				request = new MvxViewModelRequest(DefaultViewModelType);
			}
			if (request != null)
			{
				ViewModel = MvxDroidBundles.Load(request, bundle);
			}
			base.OnCreate(bundle);
		}

		// The layout is binding-inflated.
		public override void SetContentView(int layoutResID)
		{
			SetContentView(this.BindingInflate(layoutResID, null));
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (ViewModel != null)
			{
				outState.PutBundle(MvxDroidBundles.StateKey, MvxDroidBundles.SaveState(ViewModel));
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			BindingContext.ClearAllBindings();
		}
	}

	public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get { return base.ViewModel as TViewModel; }
			set { base.ViewModel = value; }
		}

		internal override Type DefaultViewModelType
		{
			get { return typeof(TViewModel); }
		}
	}

	// Fragment host: shows a request's fragment (reused when cached) in its container, keeps the infos across recreation.
	public class MvxCachingFragmentCompatActivity<TViewModel> : MvxAppCompatActivity<TViewModel>, IMvxFragmentHost where TViewModel : class, IMvxViewModel
	{
		private const string CacheKey = "__mvxFragmentCacheInfo";
		private IFragmentCacheConfiguration _cache;

		public IFragmentCacheConfiguration FragmentCacheConfiguration
		{
			get { return _cache ?? (_cache = BuildFragmentCacheConfiguration()); }
		}

		public virtual IFragmentCacheConfiguration BuildFragmentCacheConfiguration()
		{
			return new DefaultFragmentCacheConfiguration();
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			var saved = bundle?.GetBundle(CacheKey);
			if (saved != null)
			{
				FragmentCacheConfiguration.Restore(saved, SupportFragmentManager);
			}
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBundle(CacheKey, FragmentCacheConfiguration.Save());
		}

		// Tag = view model type name. The fragment gets a view model loaded from the request (a shown one is taken off
		// first so its view is rebuilt), then replaces the container's fragment, on the back stack when the info says so.
		public virtual void Show(MvxViewModelRequest request, Type fragmentType, MvxFragmentAttribute attribute)
		{
			var info = FragmentCacheConfiguration.GetOrCreate(request.ViewModelType.Name, fragmentType, request.ViewModelType, attribute.AddToBackStack);
			var manager = SupportFragmentManager;
			var fragment = info.CacheFragment ? info.CachedFragment as Fragment : null;
			if (fragment != null && fragment.IsAdded)
			{
				manager.BeginTransaction().Remove(fragment).Commit();
			}
			fragment = fragment ?? (Fragment)Activator.CreateInstance(info.FragmentType);
			info.CachedFragment = (IMvxFragmentView)fragment;
			info.ContentId = attribute.FragmentContentId;
			fragment.Arguments = new Bundle();
			fragment.Arguments.PutBundle(MvxDroidBundles.RequestKey, MvxDroidBundles.ToBundle(request));
			info.CachedFragment.ViewModel = MvxDroidBundles.Load(request, null);
			var transaction = manager.BeginTransaction();
			OnBeforeFragmentChanging(info, transaction);
			if (info.AddToBackStack && manager.FindFragmentById(info.ContentId) != null)
			{
				transaction.AddToBackStack(info.Tag);
			}
			transaction.Replace(info.ContentId, fragment, info.Tag);
			transaction.Commit();
			OnFragmentChanged(info);
		}

		// Pops the view model's fragment off the back stack (or removes it when it is not on it).
		public virtual bool Close(IMvxViewModel viewModel)
		{
			var info = FragmentCacheConfiguration.Infos.Values.FirstOrDefault(i => i.CachedFragment != null && i.CachedFragment.ViewModel == viewModel);
			if (info == null)
			{
				return false;
			}
			var manager = SupportFragmentManager;
			if (Enumerable.Range(0, manager.BackStackEntryCount).Any(i => manager.GetBackStackEntryAt(i).Name == info.Tag))
			{
				manager.PopBackStackImmediate(info.Tag, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
			}
			else if (((Fragment)info.CachedFragment).IsAdded)
			{
				manager.BeginTransaction().Remove((Fragment)info.CachedFragment).Commit();
			}
			return true;
		}

		protected virtual void OnBeforeFragmentChanging(IMvxCachedFragmentInfo fragmentInfo, FragmentTransaction transaction)
		{
		}

		protected virtual void OnFragmentChanged(IMvxCachedFragmentInfo fragmentInfo)
		{
		}
	}
}

namespace MvvmCross.Droid.Shared.Presenter
{
	// Show: a fragment whose [MvxFragment] names the top activity's view model type goes to that host; else the
	// activity for the view model (MvxAppCompatActivity<VM>, or by name: XView for XViewModel) is started with the request.
	public class MvxFragmentsPresenter : IMvxViewPresenter
	{
		private readonly Dictionary<Type, Func<MvxPresentationHint, bool>> _hintHandlers = new Dictionary<Type, Func<MvxPresentationHint, bool>>();

		// The handler of the hint's type (or of a base type) runs first; true means handled.
		public void AddPresentationHintHandler<THint>(Func<THint, bool> action) where THint : MvxPresentationHint
		{
			_hintHandlers[typeof(THint)] = hint => action((THint)hint);
		}

		public virtual void Show(MvxViewModelRequest request)
		{
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			var host = activity as IMvxFragmentHost;
			var hostViewModel = (activity as MvxAppCompatActivity)?.ViewModel;
			if (host != null && hostViewModel != null)
			{
				foreach (var type in MvxViewTypes.All().Where(t => typeof(IMvxFragmentView).IsAssignableFrom(t) && MvxViewTypes.GenericArgument(t, typeof(Support.V4.MvxFragment<>)) == request.ViewModelType))
				{
					var attribute = type.GetCustomAttributes<MvxFragmentAttribute>().FirstOrDefault(a => a.ParentActivityViewModelType.IsInstanceOfType(hostViewModel));
					if (attribute != null)
					{
						host.Show(request, type, attribute);
						return;
					}
				}
			}
			var activityType = MvxViewTypes.All().FirstOrDefault(t => typeof(MvxAppCompatActivity).IsAssignableFrom(t) && MvxViewTypes.GenericArgument(t, typeof(MvxAppCompatActivity<>)) == request.ViewModelType)
				?? MvxViewTypes.All().FirstOrDefault(t => typeof(MvxAppCompatActivity).IsAssignableFrom(t) && MvxViewTypes.GenericArgument(t, typeof(MvxAppCompatActivity<>)) == null && t.Name + "Model" == request.ViewModelType.Name)
				?? throw new InvalidOperationException("No fragment or activity shows " + request.ViewModelType.Name);
			var intent = new Intent(activity ?? Application.Context, activityType);
			intent.PutExtra(MvxDroidBundles.RequestKey, MvxDroidBundles.ToBundle(request));
			(activity ?? Application.Context).StartActivity(intent);
		}

		// Hint handlers first; an unhandled MvxClosePresentationHint finishes the top activity showing that view model
		// or closes its fragment.
		public virtual void ChangePresentation(MvxPresentationHint hint)
		{
			for (var type = hint.GetType(); type != typeof(object); type = type.BaseType)
			{
				Func<MvxPresentationHint, bool> handler;
				if (_hintHandlers.TryGetValue(type, out handler) && handler(hint))
				{
					return;
				}
			}
			var close = hint as MvxClosePresentationHint;
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			if (close == null || activity == null)
			{
				return;
			}
			if ((activity as MvxAppCompatActivity)?.ViewModel == close.ViewModelToClose)
			{
				activity.Finish();
			}
			else if (!(activity is IMvxFragmentHost host && host.Close(close.ViewModelToClose)))
			{
				MvxBindingEngine.TraceError("No view shows " + close.ViewModelToClose?.GetType().Name + " to close");
			}
		}
	}
}
