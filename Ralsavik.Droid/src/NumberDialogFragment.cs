/*
 * Hosts the number prompt inside Acr.UserDialogs dialog fragments, in plain and AppCompat
 * variants, both building the dialog through NumberPromptBuilder.
 */
using Acr.UserDialogs.Fragments;
using Ralsavik.Core;
using Android.App;

namespace Ralsavik.Droid
{
    public class NumberDialogFragment : AbstractDialogFragment<NumberConfig>
    {
        protected override Dialog CreateDialog(NumberConfig config)
            => NumberPromptBuilder.Build(this.Activity, config);
    }
    public class NumberAppCompatDialogFragment : AbstractAppCompatDialogFragment<NumberConfig>
    {
        protected override Dialog CreateDialog(NumberConfig config)
            => NumberPromptBuilder.Build(this.Activity, config);
    }
}
