/*
 * Extends MvvmCross's cached fragment info with a root flag and four transaction animation
 * resource ids. The constructor sets them once and they stay read-only. MainFragmentActivity reads
 * them before each fragment change.
 */
using System;
using MvvmCross.Droid.Shared.Caching;

namespace Ralsavik.Droid
{
	/// <summary>
	/// Fragment cache info with the root flag (drawer screens) and the transaction animations (-1 for none).
	/// </summary>
	public class CustomFragmentInfo : MvxCachedFragmentInfo
	{
		/// <summary>
		/// Each animation defaults to -1. The animations are applied only when EnterAnimation is
		/// not -1, so the other three matter only alongside an enter animation.
		/// </summary>
		public CustomFragmentInfo(string tag, Type fragmentType, Type viewModelType, bool cacheFragment, bool addToBackstack, bool isRoot,
			int enterAnimation = -1, int exitAnimation = -1, int popEnterAnimation = -1, int popExitAnimation = -1)
			: base(tag, fragmentType, viewModelType, cacheFragment, addToBackstack)
		{
			IsRoot = isRoot;
			EnterAnimation = enterAnimation;
			ExitAnimation = exitAnimation;
			PopEnterAnimation = popEnterAnimation;
			PopExitAnimation = popExitAnimation;
		}

		public bool IsRoot { get; private set; }

		public int EnterAnimation { get; private set; }

		public int ExitAnimation { get; private set; }

		public int PopEnterAnimation { get; private set; }

		public int PopExitAnimation { get; private set; }
	}
}
