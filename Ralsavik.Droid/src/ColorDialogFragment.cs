/*
 * Hosts the color prompt inside Acr.UserDialogs dialog fragments, in a plain and an AppCompat
 * variant, both building the dialog through ColorPromptBuilder.
 */
using Acr.UserDialogs.Fragments;
using Ralsavik.Core;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Ralsavik.Droid
{
    public class ColorDialogFragment : AbstractDialogFragment<ColorConfig>
    {
        /// <summary>
        /// The fragment's current Activity supplies the context, so this runs only while the
        /// fragment is attached.
        /// </summary>
        protected override Dialog CreateDialog(ColorConfig config)
            => ColorPromptBuilder.Build(this.Activity, config);
    }
    public class ColorAppCompatDialogFragment : AbstractAppCompatDialogFragment<ColorConfig>
    {
        protected override Dialog CreateDialog(ColorConfig config)
            => ColorPromptBuilder.Build(this.Activity, config);
    }
}
