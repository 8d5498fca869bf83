/*
 * Tolerant equality for doubles: two values count as equal when they differ by less than 0.0001,
 * so 1.00005 equals 1.0 but 1.0002 does not.
 */
using System;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
	public static class MuMath
	{
        public static float Epsilon
        {
            get {
                return 0.0001f;
            }
        }

		public static bool AreEqual(double a, double b)
		{
			return Math.Abs(a - b) < Epsilon;
		}
	}
}
