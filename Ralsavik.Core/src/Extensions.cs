/*
 * Lets an int run an action that many times in a row; a count of zero or less never runs it.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;


namespace Ralsavik.Core
{
    public static class Extensions
    {
        public static void Times(this int count, Action action)
        {
            for (int i = 0; i < count; i++)
            {
                action.Invoke();
            }
        }


    }
}
