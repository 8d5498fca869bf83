/*
 * Builds and shows a NumberPicker dialog for either integer or stepped decimal values, and reports
 * the choice through config.OnAction.
 */
using System;
using System.Linq;

using Android.App;
using Android.Util;
using Android.Widget;

using Ralsavik.Core;

namespace Ralsavik.Droid
{
    public static class NumberPromptBuilder
    {
        public static Dialog Build(Android.App.Activity activity, NumberConfig config)
        {
            NumberPicker picker = new NumberPicker(activity);

            if (config.IsFloat)
            {
                // Decimal mode turns the range into indexes 0..size. For example, min 1, max 2 and
                // step 0.5 give size 2 and labels "1", "1.5", "2". A start value of 1.5 selects
                // index round(0.5 / 0.5) = 1.
                int size = (int)Math.Round((config.MaxFloatValue - config.MinFloatValue) / config.FloatStep);
                picker.MinValue = 0;
                picker.MaxValue = size;
                picker.Value = (int)Math.Round((config.FloatValue - config.MinFloatValue) / config.FloatStep);
                var values = Enumerable.Repeat(config.MinFloatValue, size + 1)
                                       .Select((min, index) => (min + index * config.FloatStep).ToString("#.#")).ToArray();
                picker.SetDisplayedValues(values);
            }
            else
            {
                picker.MinValue = config.MinValue;
                picker.MaxValue = config.MaxValue;
                picker.Value = config.Value;
            }

            var builder = new AlertDialog.Builder(activity)
                .SetCancelable(false)
                .SetTitle(config.Title)
                .SetMessage(config.Message)
                .SetView(picker);
            if (config.IsCancellable)
            {
                builder.SetNegativeButton(config.CancelText, (sender, args) =>
                {
                    if (config.IsFloat)
                    {
                        // The index is mapped back as index × step + min, so index 1 gives 1.5 in
                        // the example above.
                        config.OnAction?.Invoke(new NumberPromptResult(false, picker.Value * config.FloatStep + config.MinFloatValue));
                    }
                    else
                    {
                        config.OnAction?.Invoke(new NumberPromptResult(false, picker.Value));
                    }
                });
            }
            builder.SetPositiveButton(config.OkText, (sender, args) =>
            {
                // Clearing focus makes the picker commit any text typed into its field before
                // Value is read.
                picker.ClearFocus();
                if (config.IsFloat)
                {
                    config.OnAction?.Invoke(new NumberPromptResult(true, picker.Value * config.FloatStep + config.MinFloatValue));
                }
                else
                {
                    config.OnAction?.Invoke(new NumberPromptResult(true, picker.Value));
                }
            });
            return builder.Show();
        }
    }
}
