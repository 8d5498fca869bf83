/*
 * Message base whose constructor fills the messenger's required sender with a placeholder object,
 * so messages publish without one.
 */
using MvvmCross.Plugins.Messenger;

namespace Ralsavik.Core {
public class BaseMessage : MvxMessage
    {
        public BaseMessage() : base(new EmptySender())
        {
            
        }
    }

    public class IsProChangedMsg : BaseMessage
    {
        public IsProChangedMsg():base(){}
    }

    internal class EmptySender
    {
    }

}
