/*
 * Registers, looks up and serializes fragment descriptions for an MvvmCross activity, keyed by the
 * view model's simple type name. AddFragment stores a CustomFragmentInfo in MyFragmentsInfo.
 * CreateFragmentInfo then returns that stored object for the view model, and falls back to the
 * base factory for view models that were never registered. The two serialization overrides carry
 * the extra IsRoot flag through a SerializableCustomFragmentInfo wrapper, so the flag survives a
 * save and restore of the fragment cache. Registration should happen before the framework first
 * asks for a view model's info, or the base factory's description is used instead.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Droid.Shared.Caching;

namespace Ralsavik.Droid
{
    /// <summary>
    /// ActivityFragmentCacheInfoFactory
    /// </summary>
    public class ActivityFragmentCacheInfoFactory : MvxCachedFragmentInfoFactory
    {
        /// <summary>
        /// Gets or sets my fragments info.
        /// </summary>
        /// <value>My fragments info.</value>
        public Dictionary<string, CustomFragmentInfo> MyFragmentsInfo { get; set; }
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Ralsavik.Droid.ActivityFragmentCacheInfoFactory"/> class.
        /// </summary>
        public ActivityFragmentCacheInfoFactory()
        {
            // Starts empty; only AddFragment fills it, and nothing here removes entries.
            MyFragmentsInfo = new Dictionary<string, CustomFragmentInfo>();
        }

        /// <summary>
        /// Creates the fragment info.
        /// </summary>
        /// <returns>The fragment info.</returns>
        /// <param name="tag">Tag.</param>
        /// <param name="fragmentType">Fragment type.</param>
        /// <param name="viewModelType">View model type.</param>
        /// <param name="cacheFragment">If set to <c>true</c> cache fragment.</param>
        /// <param name="addToBackstack">If set to <c>true</c> add to backstack.</param>
        public override IMvxCachedFragmentInfo CreateFragmentInfo(string tag, Type fragmentType, Type viewModelType, bool cacheFragment = true,
                              bool addToBackstack = false)
        {
            // Lookup uses only the simple type name, so two view models with the same name in
            // different namespaces share one entry. A registered view model gets back the same
            // CustomFragmentInfo instance on every call, and tag, fragmentType and the flags
            // passed here are ignored.
            if (MyFragmentsInfo.ContainsKey(viewModelType.Name))
                return MyFragmentsInfo[viewModelType.Name];

            // Unregistered view models get the base factory's info, which carries no IsRoot flag.
            return base.CreateFragmentInfo(tag, fragmentType, viewModelType, cacheFragment, addToBackstack);
        }

        /// <summary>
        /// Gets the serializable fragment info.
        /// </summary>
        /// <returns>The serializable fragment info.</returns>
        /// <param name="objectToSerialize">Object to serialize.</param>
        public override SerializableMvxCachedFragmentInfo GetSerializableFragmentInfo(IMvxCachedFragmentInfo objectToSerialize)
        {
            // The base builds the standard serializable fields, which are then copied into the
            // subclass so IsRoot can be added.
            var baseFragmentInfo = base.GetSerializableFragmentInfo(objectToSerialize);
            // The cast yields null for infos made by the base factory; IsRoot then becomes false.
            var customFragmentInfo = objectToSerialize as CustomFragmentInfo;
            return new SerializableCustomFragmentInfo(baseFragmentInfo)
            { IsRoot = customFragmentInfo != null && customFragmentInfo.IsRoot };
        }

        /// <summary>
        /// Convert serializable fragment info.
        /// </summary>
        /// <returns>
        /// The serializable fragment info.
        /// </returns>
        /// <param name='fromSerializableMvxCachedFragmentInfo'>
        /// From serializable mvx cached fragment info.
        /// </param>
        public override IMvxCachedFragmentInfo ConvertSerializableFragmentInfo(SerializableMvxCachedFragmentInfo fromSerializableMvxCachedFragmentInfo)
        {
            // Null when the saved object came from the base serializer rather than
            // GetSerializableFragmentInfo; the rebuilt info then gets IsRoot false.
            var serializableCustomFragmentInfo = fromSerializableMvxCachedFragmentInfo as SerializableCustomFragmentInfo;

            // The base restores the standard fields, and those are then moved into a
            // CustomFragmentInfo so the result keeps the custom type.
            var baseFragmentInfo = base.ConvertSerializableFragmentInfo(fromSerializableMvxCachedFragmentInfo);
            // The serializable form holds no animation values, so only tag, types, flags and
            // IsRoot are passed when rebuilding.
            var retFromSerializableMvxCachedFragmentInfo = new CustomFragmentInfo(
              baseFragmentInfo.Tag,
              baseFragmentInfo.FragmentType,
              baseFragmentInfo.ViewModelType,
              baseFragmentInfo.CacheFragment,
              baseFragmentInfo.AddToBackStack,
              serializableCustomFragmentInfo != null && serializableCustomFragmentInfo.IsRoot);

            // ContentId and CachedFragment are not constructor arguments, so they are copied
            // afterwards; without this the restored info would lose its container id and cached
            // fragment.
            retFromSerializableMvxCachedFragmentInfo.ContentId = baseFragmentInfo.ContentId;
            retFromSerializableMvxCachedFragmentInfo.CachedFragment = baseFragmentInfo.CachedFragment;
            return retFromSerializableMvxCachedFragmentInfo;
        }

        /// <summary>
        /// Serializable custom fragment info.
        /// </summary>
        public class SerializableCustomFragmentInfo : SerializableMvxCachedFragmentInfo
        {
            /// <summary>
            /// Allows the object to be created empty and filled through its property setters.
            /// </summary>
            public SerializableCustomFragmentInfo() { }
            /// <summary>
            /// Copies the six standard fields one by one; IsRoot is left false here and set by the
            /// caller's object initializer.
            /// </summary>
            public SerializableCustomFragmentInfo(SerializableMvxCachedFragmentInfo baseFragmentInfo)
            {
                this.AddToBackStack = baseFragmentInfo.AddToBackStack;
                this.ContentId = baseFragmentInfo.ContentId;
                this.FragmentType = baseFragmentInfo.FragmentType;
                this.Tag = baseFragmentInfo.Tag;
                this.ViewModelType = baseFragmentInfo.ViewModelType;
                this.CacheFragment = baseFragmentInfo.CacheFragment;
            }
            /// <summary>
            /// Gets or sets a value indicating whether this
            /// <see cref="T:Ralsavik.Droid.ActivityFragmentCacheInfoFactory+SerializableCustomFragmentInfo"/> is root.
            /// </summary>
            /// <value><c>true</c> if is root; otherwise, <c>false</c>.</value>
            public bool IsRoot { get; set; }
        }
        /// <summary>
        /// Add fragment.
        /// </summary>
        /// <param name="addToBackStack">Add to back stack.</param>
        /// <param name="isRoot">Is root.</param>
        /// <param name="cacheFragment">Cache fragment.</param>
        /// <param name="enterAnimation">Enter animation.</param>
        /// <param name="exitAnimation">Exit animation.</param>
        /// <param name="popEnterAnimation">Pop enter animation.</param>
        /// <param name="popExitAnimation">Pop exit animation.</param>
        /// <typeparam name="TFragment">The 1st type parameter.</typeparam>
        /// <typeparam name="TFragmentViewModel">The 2nd type parameter.</typeparam>
        public void AddFragment<TFragment, TFragmentViewModel>(
          bool addToBackStack = false,
          bool isRoot = false,
          bool cacheFragment = true,
          int enterAnimation = -1,
          int exitAnimation = -1,
          int popEnterAnimation = -1,
          int popExitAnimation = -1)
        {
            // Uses the view model's simple name both as dictionary key and as the fragment tag.
            // Dictionary.Add throws ArgumentException if the same view model is registered twice.
            // Animation values default to -1 when not given.
            MyFragmentsInfo.Add(typeof(TFragmentViewModel).Name, new CustomFragmentInfo(typeof(TFragmentViewModel).Name,
                                                                              typeof(TFragment),
                                                                              typeof(TFragmentViewModel),
                                                                              cacheFragment,
                                                                              addToBackStack,
                                                                              isRoot,
                                                                              enterAnimation,
                                                                              exitAnimation,
                                                                              popEnterAnimation,
                                                                              popExitAnimation));

        }


    }
}
