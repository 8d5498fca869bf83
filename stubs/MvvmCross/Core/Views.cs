// Stand-in for MvvmCross 4 MvvmCross.Core.Views: view dispatcher and presenter contracts.
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
	public interface IMvxViewDispatcher
	{
		bool ShowViewModel(MvxViewModelRequest request);
		bool ChangePresentation(MvxPresentationHint hint);
	}

	public interface IMvxViewPresenter
	{
		void Show(MvxViewModelRequest request);
		void ChangePresentation(MvxPresentationHint hint);
	}
}
