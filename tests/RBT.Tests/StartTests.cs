/*
 * Starts a fresh device and checks that the app opens on Custom workouts with the 33 starter
 * exercises. It then opens each of the eight drawer entries in turn and checks its screen title.
 */
using System;
using MvvmCross.Platform;
using RBT.Core;
using Xunit;

namespace RBT.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheAppOpensOnTheCustomWorkoutsAndEachDrawerEntryOpensItsScreen()
		{
			var host = Device.Start().Host;
			Assert.Contains("MainView \"Custom workouts\"", host.Screen());
			Assert.Equal(33, host.Get(() => Mvx.Resolve<IExerciseService>().All.Count));
			host.Drawer();
			Assert.Contains("8. Settings", host.Screen());
			var titles = new[] { "Quick workout", DateTime.Today.ToString("y"), "Progress", "Buy Pro", "Exercise settings", "Equipment", "Settings", "Custom workouts" };
			for (int i = 0; i < titles.Length; i++)
			{
				// (i + 1) % 8 + 1 walks entries 2 to 8 and then 1: i = 0 opens entry 2 (Quick
				// workout) and i = 7 opens entry 1 (Custom workouts).
				host.Drawer(((i + 1) % 8 + 1).ToString());
				Assert.Contains("MainView \"" + titles[i] + "\"", host.Screen());
			}
		}
	}
}
