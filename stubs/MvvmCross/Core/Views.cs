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

	// Forwards synchronously, on the caller's thread, to the presenter.
	public class MvxViewDispatcher : IMvxViewDispatcher
	{
		private readonly IMvxViewPresenter _presenter;

		public MvxViewDispatcher(IMvxViewPresenter presenter)
		{
			_presenter = presenter;
		}

		public bool ShowViewModel(MvxViewModelRequest request)
		{
			_presenter.Show(request);
			return true;
		}

		public bool ChangePresentation(MvxPresentationHint hint)
		{
			_presenter.ChangePresentation(hint);
			return true;
		}
	}
}
