/*
 * Builds and shows an alert dialog with a ColorPickerView set to the configured color, and reports
 * the chosen color through config.OnAction.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Ralsavik.Core;

namespace Ralsavik.Droid
{
    public static class ColorPromptBuilder
    {
        public static Dialog Build(Activity activity, ColorConfig config)
        {
            // Picker starts from config.Color's ARGB value. Both buttons read the picker's color
            // at click time and convert it back to an MvxColor. The flag is true for OK and false
            // for cancel.
            ColorPickerView picker = new ColorPickerView(activity);

            picker.Color = new Color(config.Color.ARGB);

            // SetCancelable(false) stops the back key and outside taps from closing the dialog, so
            // it closes only through its buttons.
            var builder = new AlertDialog.Builder(activity)
                .SetCancelable(false)
                .SetTitle(config.Title)
                .SetMessage(config.Message)
                .SetView(picker);
            // The cancel button exists only when IsCancellable is set. Without it, OK is the only
            // way out.
            if (config.IsCancellable)
            {
                builder.SetNegativeButton(config.CancelText, (sender, args) =>
                    {
                        config.OnAction?.Invoke(new ColorPromptResult(false, new MvvmCross.Platform.UI.MvxColor(picker.Color.ToArgb())));
                    });
            }
            builder.SetPositiveButton(config.OkText, (sender, args) =>
            {
                config.OnAction?.Invoke(new ColorPromptResult(true, new MvvmCross.Platform.UI.MvxColor(picker.Color.ToArgb())));
            });
            return builder.Show();
        }
    }
}
