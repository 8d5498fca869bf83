/*
 * Exposes the shared UserDialogs instance as IMuUserDialogs; the as cast gives null if that
 * instance does not implement it.
 */
using Acr.UserDialogs;

namespace Ralsavik.Core
{
	public static class MuUserDialogs
	{
		public static IMuUserDialogs Instance
		{
			get {
				return UserDialogs.Instance as IMuUserDialogs;
			}
		}
	}
}
