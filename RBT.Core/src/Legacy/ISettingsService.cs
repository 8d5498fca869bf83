/*
 * Exposes the legacy general, quick-workout and workout-item settings that the transfer copies
 * onto the user.
 */
using Ralsavik.Core;

namespace RBT.Core.Legacy
{
	public interface ISettingsService
	{
		Settings Settings { get; }

		QuickWorkoutSettings QuickWorkoutSettings { get; }

		CustomWorkoutItemSettings WorkoutItemSettings { get; }
	}
}
