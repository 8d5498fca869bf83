/*
 * Adds number and colour prompts to the Acr user dialogs. Each Prompt picks its presentation from
 * the current top activity. An AppCompat activity gets an AppCompat dialog fragment, any other
 * FragmentActivity gets a support dialog fragment, and any other activity gets a plain dialog from
 * the matching builder. The returned IDisposable comes from whichever path was taken.
 */
using System;
using Acr.UserDialogs;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Ralsavik.Core;

namespace Ralsavik.Droid
{
    public class MuUserDialogsImpl : UserDialogsImpl, IMuUserDialogs
    {
        public MuUserDialogsImpl(Func<Activity> getTopActivity) : base(getTopActivity)
        {
        }

        public IDisposable Prompt(NumberConfig config)
        {
            var activity = this.TopActivityFunc();
            // AppCompatActivity derives from FragmentActivity, so this test must come first or
            // AppCompat hosts would take the plain support-fragment path.
            if (activity is AppCompatActivity)
                return this.ShowDialog<NumberAppCompatDialogFragment, NumberConfig>((AppCompatActivity)activity, config);

            if (activity is FragmentActivity)
                return this.ShowDialog<NumberDialogFragment, NumberConfig>((FragmentActivity)activity, config);

            return this.Show(
                activity,
                () => NumberPromptBuilder.Build(activity, config)
            );
        }

        public IDisposable Prompt(ColorConfig config)
        {
            var activity = this.TopActivityFunc();
            if (activity is AppCompatActivity)
                return this.ShowDialog<ColorAppCompatDialogFragment, ColorConfig>((AppCompatActivity)activity, config);

            if (activity is FragmentActivity)
                return this.ShowDialog<ColorDialogFragment, ColorConfig>((FragmentActivity)activity, config);

            return this.Show(
                activity,
                () => ColorPromptBuilder.Build(activity, config)
            );
        }
    }
}
