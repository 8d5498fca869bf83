// Stand-in for MvvmCross 4 Droid.Shared (fragment attribute, fragment view and host, fragment cache) and Droid.Support.V4 MvxFragment.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Droid.Shared.Fragments;

namespace MvvmCross.Droid.Shared.Attributes
{
	// The fragment shows in the host activity whose view model is ParentActivityViewModelType, in FragmentContentId.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class MvxFragmentAttribute : Attribute
	{
		/// <summary>
		/// This stub has no IsCacheableFragment setting, unlike the MvvmCross attribute, so no
		/// fragment can be marked here as one not to cache.
		/// </summary>
		public MvxFragmentAttribute(Type parentActivityViewModelType, int fragmentContentId, bool addToBackStack = false)
		{
			ParentActivityViewModelType = parentActivityViewModelType;
			FragmentContentId = fragmentContentId;
			AddToBackStack = addToBackStack;
		}

		public Type ParentActivityViewModelType { get; private set; }
		public int FragmentContentId { get; private set; }
		public bool AddToBackStack { get; private set; }
	}
}

namespace MvvmCross.Droid.Shared.Fragments
{
	public interface IMvxFragmentView : IMvxBindingContextOwner
	{
		IMvxViewModel ViewModel { get; set; }
	}

	// An activity that shows fragments for view-model requests (MvxCachingFragmentCompatActivity).
	public interface IMvxFragmentHost
	{
		void Show(MvxViewModelRequest request, Type fragmentType, MvxFragmentAttribute attribute);
		bool Close(IMvxViewModel viewModel);
	}
}

namespace MvvmCross.Droid.Shared.Caching
{
	public interface IMvxCachedFragmentInfo
	{
		string Tag { get; }
		Type FragmentType { get; }
		Type ViewModelType { get; }
		bool CacheFragment { get; }
		bool AddToBackStack { get; }
		int ContentId { get; set; }
		IMvxFragmentView CachedFragment { get; set; }
	}

	public class MvxCachedFragmentInfo : IMvxCachedFragmentInfo
	{
		public MvxCachedFragmentInfo(string tag, Type fragmentType, Type viewModelType, bool cacheFragment = true, bool addToBackstack = false)
		{
			Tag = tag;
			FragmentType = fragmentType;
			ViewModelType = viewModelType;
			CacheFragment = cacheFragment;
			AddToBackStack = addToBackstack;
		}

		public string Tag { get; private set; }
		public Type FragmentType { get; private set; }
		public Type ViewModelType { get; private set; }
		public bool CacheFragment { get; private set; }
		public bool AddToBackStack { get; private set; }
		public int ContentId { get; set; }
		public IMvxFragmentView CachedFragment { get; set; }
	}

	public class SerializableMvxCachedFragmentInfo
	{
		public bool AddToBackStack { get; set; }
		public int ContentId { get; set; }
		public Type FragmentType { get; set; }
		public string Tag { get; set; }
		public Type ViewModelType { get; set; }
		public bool CacheFragment { get; set; }
	}

	public class MvxCachedFragmentInfoFactory
	{
		public virtual IMvxCachedFragmentInfo CreateFragmentInfo(string tag, Type fragmentType, Type viewModelType, bool cacheFragment = true, bool addToBackstack = false)
		{
			return new MvxCachedFragmentInfo(tag, fragmentType, viewModelType, cacheFragment, addToBackstack);
		}

		public virtual SerializableMvxCachedFragmentInfo GetSerializableFragmentInfo(IMvxCachedFragmentInfo objectToSerialize)
		{
			return new SerializableMvxCachedFragmentInfo
			{
				AddToBackStack = objectToSerialize.AddToBackStack,
				ContentId = objectToSerialize.ContentId,
				FragmentType = objectToSerialize.FragmentType,
				Tag = objectToSerialize.Tag,
				ViewModelType = objectToSerialize.ViewModelType,
				CacheFragment = objectToSerialize.CacheFragment
			};
		}

		public virtual IMvxCachedFragmentInfo ConvertSerializableFragmentInfo(SerializableMvxCachedFragmentInfo fromSerializableMvxCachedFragmentInfo)
		{
			var from = fromSerializableMvxCachedFragmentInfo;
			return new MvxCachedFragmentInfo(from.Tag, from.FragmentType, from.ViewModelType, from.CacheFragment, from.AddToBackStack) { ContentId = from.ContentId };
		}
	}

	// The fragment infos of one host activity, by tag; saved in its bundle through the factory's serializable form.
	public interface IFragmentCacheConfiguration
	{
		/// <summary>
		/// All members here are internal, so code outside this assembly cannot reach them, unlike
		/// MvvmCross, whose interface exposes registering, looking up, saving and restoring cached
		/// fragments publicly.
		/// </summary>
		internal Dictionary<string, IMvxCachedFragmentInfo> Infos { get; }
		internal IMvxCachedFragmentInfo GetOrCreate(string tag, Type fragmentType, Type viewModelType, bool addToBackstack);
		internal Bundle Save();
		internal void Restore(Bundle bundle, FragmentManager fragmentManager);
	}

	public abstract class FragmentCacheConfiguration<TSerializableMvxCachedFragmentInfo> : IFragmentCacheConfiguration
		where TSerializableMvxCachedFragmentInfo : SerializableMvxCachedFragmentInfo, new()
	{
		private static readonly MvxCachedFragmentInfoFactory DefaultFactory = new MvxCachedFragmentInfoFactory();
		private readonly Dictionary<string, IMvxCachedFragmentInfo> _infos = new Dictionary<string, IMvxCachedFragmentInfo>();

		protected FragmentCacheConfiguration()
		{
		}

		public virtual MvxCachedFragmentInfoFactory MvxCachedFragmentInfoFactory
		{
			get { return DefaultFactory; }
		}

		Dictionary<string, IMvxCachedFragmentInfo> IFragmentCacheConfiguration.Infos
		{
			get { return _infos; }
		}

		IMvxCachedFragmentInfo IFragmentCacheConfiguration.GetOrCreate(string tag, Type fragmentType, Type viewModelType, bool addToBackstack)
		{
			IMvxCachedFragmentInfo info;
			if (!_infos.TryGetValue(tag, out info))
			{
				_infos[tag] = info = MvxCachedFragmentInfoFactory.CreateFragmentInfo(tag, fragmentType, viewModelType, true, addToBackstack);
			}
			return info;
		}

		// One bundle per info holding its serializable form's bool, int, string and Type properties.
		Bundle IFragmentCacheConfiguration.Save()
		{
			var bundle = new Bundle();
			foreach (var info in _infos.Values)
			{
				var serializable = MvxCachedFragmentInfoFactory.GetSerializableFragmentInfo(info);
				var entry = new Bundle();
				foreach (var property in serializable.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
				{
					var value = property.GetValue(serializable);
					if (value is bool flag)
					{
						entry.PutBoolean(property.Name, flag);
					}
					else if (value is int number)
					{
						entry.PutInt(property.Name, number);
					}
					else if (value is string || value is Type)
					{
						entry.PutString(property.Name, value is Type type ? type.AssemblyQualifiedName : (string)value);
					}
				}
				bundle.PutBundle(info.Tag, entry);
			}
			return bundle;
		}

		// Restores the infos and points them at the fragments Android recreated (found by tag).
		void IFragmentCacheConfiguration.Restore(Bundle bundle, FragmentManager fragmentManager)
		{
			foreach (var tag in bundle.KeySet())
			{
				var entry = bundle.GetBundle(tag);
				var serializable = new TSerializableMvxCachedFragmentInfo();
				foreach (var property in serializable.GetType().GetProperties().Where(p => p.CanWrite && entry.ContainsKey(p.Name)))
				{
					var type = property.PropertyType;
					property.SetValue(serializable, type == typeof(bool) ? entry.GetBoolean(property.Name) : type == typeof(int) ? entry.GetInt(property.Name)
						: type == typeof(Type) ? Type.GetType(entry.GetString(property.Name), true) : (object)entry.GetString(property.Name));
				}
				var info = MvxCachedFragmentInfoFactory.ConvertSerializableFragmentInfo(serializable);
				info.CachedFragment = fragmentManager.FindFragmentByTag(info.Tag) as IMvxFragmentView;
				_infos[info.Tag] = info;
			}
		}
	}

	public class DefaultFragmentCacheConfiguration : FragmentCacheConfiguration<SerializableMvxCachedFragmentInfo>
	{
	}
}

namespace MvvmCross.Droid.Support.V4
{
	// DataContext is the ViewModel; the view model comes from the host (ViewModel set) or, when Android recreates
	// the fragment, from the request in its Arguments with its saved state.
	public class MvxFragment : Fragment, IMvxFragmentView
	{
		public MvxFragment()
		{
			// This stub creates a plain MvxBindingContext, whereas the MvvmCross fragment gets an
			// MvxAndroidBindingContext tied to its activity and layout inflater.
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

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var request = ViewModel == null ? MvxDroidBundles.ToRequest(Arguments?.GetBundle(MvxDroidBundles.RequestKey)) : null;
			if (request != null)
			{
				ViewModel = MvxDroidBundles.Load(request, savedInstanceState);
			}
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (ViewModel != null)
			{
				outState.PutBundle(MvxDroidBundles.StateKey, MvxDroidBundles.SaveState(ViewModel));
			}
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			BindingContext.ClearAllBindings();
		}
	}

	public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get { return base.ViewModel as TViewModel; }
			set { base.ViewModel = value; }
		}
	}
}
