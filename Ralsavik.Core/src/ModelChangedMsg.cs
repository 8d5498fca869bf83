/*
 * Messages with no data; only the generic argument tells subscribers which model type is meant.
 */
using MvvmCross.Plugins.Messenger;
namespace Ralsavik.Core
{
	public class ModelChangedMsg<T>:  BaseMessage
	{
    }

    public class CurrentChangedMsg<T> : BaseMessage
    {
     }
}
