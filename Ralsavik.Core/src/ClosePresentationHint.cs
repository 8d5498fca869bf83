/*
 * Carries no data; it is an MvvmCross presentation hint recognised only by its type.
 */
using MvvmCross.Core.ViewModels;

namespace Ralsavik.Core
{
    public class ClosePresentationHint : MvxPresentationHint
    {
    }
}
