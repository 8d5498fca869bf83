/*
 * Contract to end a workout with a text and to update the user's Pebble.
 */
namespace RBT.Core
{
	public interface IWatchService
	{
		void EndWorkout (string text);
		void UpdateUserPebble ();
	}
}
