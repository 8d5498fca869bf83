/*
 * Wraps one Band for display, exposing its color and a weight label built by the user service.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.UI;

namespace RBT.Core
{
	public class BandViewModel : BaseViewModel
	{
		public Band Band { get; }
		IUserService UserService { get; }

		public BandViewModel(Band band)
		{
			Band = band;
			UserService = Mvx.Resolve<IUserService>();
			// DisplayText depends on the user's unit system and IsBand1Measure, so it is tied to
			// User changes through SubscribeModel.
			SubscribeModel<User>("DisplayText");
		}

		public MvxColor Color
		{
			get { return Band.Color; }
		}

		public string DisplayText
		{
			get { return UserService.BandWeightStr(Band.MinWeight, Band.MaxWeight); }
		}
	}
}
