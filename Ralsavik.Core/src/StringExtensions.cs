/*
 * Contains overload taking a StringComparison; it is true when toCheck occurs anywhere in source,
 * and also for an empty toCheck.
 */
using System;

namespace Ralsavik.Core
{
	public static class StringExtensions
	{
		public static bool Contains(this string source, string toCheck, StringComparison comp)
		{
			return source.IndexOf(toCheck, comp) >= 0;
		}
	}
}
