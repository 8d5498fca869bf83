// Stand-in for OxyPlot.Xamarin.Android's PlotView: holds the PlotModel it would draw.
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using OxyPlot.Series;

namespace OxyPlot.Xamarin.Android
{
	public class PlotView : View
	{
		public PlotView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public PlotModel Model { get; set; }

		// What the chart shows, for a text screen: each series' title, point count and first and last value.
		public string Series => Model == null ? null : string.Join("; ", Model.Series.Select(s => s is DataPointSeries d && d.Points.Count > 0
			? $"{s.Title}: {d.Points.Count} points, {d.Points[0].Y:0.#} to {d.Points[d.Points.Count - 1].Y:0.#}"
			: s.Title));
	}
}
