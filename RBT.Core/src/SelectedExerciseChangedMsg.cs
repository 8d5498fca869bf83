/*
 * Message type with no data, derived from BaseMessage, for selected-exercise changes.
 */
namespace RBT.Core
{
    public class SelectedExerciseChangedMsg : Ralsavik.Core.BaseMessage
    {
        public SelectedExerciseChangedMsg() : base() { }
    }
}
