/*
 * Cache configuration for fragments whose stored info is the serializable custom type. It creates
 * one ActivityFragmentCacheInfoFactory with the configuration and returns it from the factory
 * property. Cached fragment entries are therefore described and rebuilt through that one instance.
 */
using MvvmCross.Droid.Shared.Caching;
using Android.Support.V4.App;
using MvvmCross.Platform.WeakSubscription;
using Android.Support.V4.View;
using Android.Content;
using Android.OS;
using MvvmCross.Binding;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform;

namespace Ralsavik.Droid
{
    internal class FragmentCacheConfigurationCustomFragmentInfo : FragmentCacheConfiguration<ActivityFragmentCacheInfoFactory.SerializableCustomFragmentInfo>
    {
        private readonly ActivityFragmentCacheInfoFactory _ActivityFragmentCacheInfoFactory;

        public FragmentCacheConfigurationCustomFragmentInfo()
        {
            _ActivityFragmentCacheInfoFactory = new ActivityFragmentCacheInfoFactory();
        }

        public override MvxCachedFragmentInfoFactory MvxCachedFragmentInfoFactory
        {
            get { return _ActivityFragmentCacheInfoFactory; }
        }
    }
}
