/*
 * A parameterless MvvmCross presentation hint whose type alone carries meaning to a presenter.
 */
using MvvmCross.Core.ViewModels;

namespace RBT.Core
{
	public class ReturnHomePresentationHint : MvxPresentationHint
	{
		public ReturnHomePresentationHint() : base()
		{

		}
	}
}
