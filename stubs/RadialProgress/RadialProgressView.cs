// Stand-in for the RadialProgress component's RadialProgressView: holds the range, value, colour and label the ring would draw.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace RadialProgress
{
	public class RadialProgressView : View
	{
		public RadialProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public float MaxValue { get; set; } = 100;

		public float Value { get; set; }

		public Color ProgressColor { get; set; }

		// Turns Value into the centre text; without it the text is the value itself.
		public Func<float, string> LabelTextDelegate { get; set; }

		// The text in the ring's centre.
		public string LabelText => LabelTextDelegate != null ? LabelTextDelegate(Value) : Value.ToString();
	}
}
