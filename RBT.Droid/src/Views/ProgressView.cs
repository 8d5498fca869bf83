/*
 * A fragment that shows an OxyPlot chart. FragmentId supplies the progress layout to the base
 * class. OnCreateView binds that layout's PlotView Model to the ProgressViewModel's Model through
 * an MvvmCross binding set.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Views;
using Ralsavik.Droid;
using OxyPlot.Xamarin.Android;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.ProgressView")]
    public class ProgressView : BaseFragment<ProgressViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_progress;
            }
        }

        /// <summary>
        /// Binding comes after base.OnCreateView, because plot1 is looked up in the view that call
        /// returns.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var ret = base.OnCreateView(inflater, container, savedInstanceState);

            // The chart comes from the view model. The binding assigns vm.Model to the PlotView,
            // so replacing Model in the view model replaces the displayed plot.
            var plotView = ret.FindViewById<PlotView>(Resource.Id.plot1);

            // The typed set lets the compiler check both the PlotView property and the view model
            // property named in the lambdas.
            var set = this.CreateBindingSet<ProgressView, ProgressViewModel>();
            set.Bind(plotView).For(b => b.Model).To(vm => vm.Model);
            // Declared bindings take effect only when Apply runs. Without it, the PlotView would
            // never receive the view model's plot.
            set.Apply();

            return ret;
        }
    }
}
