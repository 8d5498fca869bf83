/*
 * Drives the phone screens through the host much as a user would: drawer entries, taps on view ids
 * or text, list rows, long presses, menus, dialogs, pickers and rotation. It checks the text dump
 * that Host.Screen returns and the state of the core services. Each test gets a fresh device from
 * the field initializer, because xUnit builds one instance per test. Completed seeds history
 * through the completed-workout service, and BecomePro records a purchase and waits for the Buy
 * screen to confirm it. Dispose clears purchases and the offline flag, since both outlive the test
 * in process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using MvvmCross.Platform;
using Ralsavik.Core;
using RBT.Core;
using Xamarin.InAppBilling;
using Xunit;

namespace RBT.Tests
{
	// The phone screens of jobs 8 to 15 and 17, driven through the host as a user would.
	public class ScreenJobsTests : IDisposable
	{
		readonly Device _device = Device.Start();

		Host Host => _device.Host;

		/// <summary>
		/// The service is resolved on every use, so after _device.Boot() the property reads the
		/// services of the new start.
		/// </summary>
		static IExerciseService Exercises => Mvx.Resolve<IExerciseService>();

		public void Dispose()
		{
			InAppBillingStandIn.ClearPurchasesForTest();
			// The offline flag is cleared here as well, so a test that fails before resetting it
			// does not leave later tests offline.
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", null);
		}

		// Stores a finished workout as the workout screen does.
		void Completed(DateTime date, string exerciseId, float min, float max)
		{
			var items = new List<CompletedWorkoutItem> { new CompletedWorkoutItem { ExerciseId = exerciseId, MinWeight = min, MaxWeight = max, NbSets = 1, Time = 30, IsTimed = true } };
			// Host.Get returns the Task from Add, and Wait blocks until the workout and its single
			// timed item are stored. The name "Done <month>" is what the history assertions look
			// for.
			Host.Get(() => Mvx.Resolve<ICompletedWorkoutService>().Add(new CompletedWorkout { Name = "Done " + date.Month, Date = date }, items)).Wait();
		}

		// The account buys the pro edition; the Buy screen verifies it through the app's billing service (connected
		// asynchronously).
		void BecomePro()
		{
			InAppBillingStandIn.RecordPurchaseForTest("pro_edition");
			Host.Drawer("Buy Pro");
			Device.Wait(() => Host.Screen().Contains("Thank you"));
		}

		[Fact]
		public void HistoryPagesThroughCompletedWorkoutsAndDeletesThem()
		{
			var exercise = Exercises.All[0];
			var earlier = DateTime.Today.AddMonths(-1);
			Completed(earlier, exercise.Id, 2, 4);
			Completed(DateTime.Today, exercise.Id, 4, 6);
			// Drawer entry 3 is the history screen, titled with the current month and year.
			Host.Drawer("3");
			var screen = Host.Screen();
			Assert.Contains($"MainView \"{DateTime.Today:y}\"", screen);
			Assert.Contains($"2. Done {DateTime.Today.Month} |", screen);
			Assert.Contains(exercise.Name, screen);
			// On opening, the history selects the row of this month's workout.
			Assert.EndsWith("(selected)", screen.Split('\n').First(l => l.Contains("2. Done")).Trim());
			// Paging to 1 moves to the previous month's page, where the earlier workout is listed.
			Host.Row("viewPagerView", 1);
			Assert.Contains($"MainView \"{earlier:y}\"", Host.Screen());
			// Delete on the earlier month's page removes only that workout, leaving today's.
			Host.Menu("Delete");
			Assert.Equal(new[] { DateTime.Today }, Host.Get(() => Mvx.Resolve<ICompletedWorkoutService>().All.Select(w => w.Date).ToArray()));
			Host.Menu("Delete");
			Host.Menu("Delete");
			// The further deletes leave the pager's list with no rows.
			Assert.Contains("viewPagerView MvxListView 0 rows", Host.Screen());
		}

		[Fact]
		public void TheProgressChartShowsTheExercisesChosenInItsSettings()
		{
			// An exercise that is not yet charted proves that the chart follows the settings
			// choice: it is absent until tapped there.
			var exercise = Exercises.All.First(e => !e.IsInChart);
			Completed(DateTime.Today.AddDays(-2), exercise.Id, 2, 4);
			Completed(DateTime.Today, exercise.Id, 4, 6);
			Host.Drawer("Progress");
			Assert.DoesNotContain(exercise.Name, Host.Screen());
			Host.Menu("Settings");
			Host.Tap(exercise.Name);
			Host.Back();
			// 3 to 5 are the average weights of the two seeded workouts, 2-4 and 4-6.
			Assert.Contains($"{exercise.Name}: 3 points, 3 to 5", Host.Screen());
			// Booting again on the same device storage shows that the chart choice was saved, not
			// just shown.
			_device.Boot();
			Assert.True(Exercises.Get(exercise.Id).IsInChart);
		}

		[Fact]
		public void ExerciseSettingsChangeTheResistanceOfSeveralRowsAndAskForProForTheRest()
		{
			Host.Drawer("Exercises");
			// The long press on 1.1 starts a multiple selection and tapping 1.2 adds to it, so the
			// resistance menus change both rows.
			Host.Long("expandableListView", "1.1");
			Host.Row("expandableListView", "1.2");
			Host.Menu("Increase resistance");
			var screen = Host.Screen();
			Assert.Contains("1.1. Front Raise | 6-10 lbs", screen);
			Assert.Contains("1.2. Lateral Raise | 4-6 lbs", screen);
			Host.Menu("Decrease resistance");
			// Repeated decreases stop at 2-4, the lightest band combination: Lateral Raise reaches
			// it after one step and stays there.
			Host.Menu("Decrease resistance");
			Host.Menu("Decrease resistance");
			screen = Host.Screen();
			Assert.Contains("1.1. Front Raise | 2-4 lbs", screen);
			Assert.Contains("1.2. Lateral Raise | 2-4 lbs", screen);
			Host.Menu("Change rating");
			Assert.Contains("Rating exercises is part of the Pro edition", Host.Screen());
			Host.Dialog("Cancel");
			// In the free edition, opening another exercise also brings up a dialog, and adding
			// one leads through More info to the Buy screen. The count staying at 33 shows that
			// nothing was added.
			Host.Row("expandableListView", "1.3");
			Host.Dialog("Cancel");
			Host.Tap("btnAdd");
			Host.Dialog("More info");
			Assert.Contains("BuyBtn Button \"Buy\"", Host.Screen());
			Assert.Equal(33, Exercises.All.Count);
		}

		[Fact]
		public void AProUserRatesExercisesAndEditsAddsAndDeletesThem()
		{
			BecomePro();
			Host.Drawer("Exercises");
			Host.Long("expandableListView", "1.1");
			Host.Row("expandableListView", "1.2");
			Host.Menu("Change rating");
			// The rating is applied to both selected rows, which is why both exercises end with
			// rating 2.
			Host.Number(2);
			Host.Tap("btnSave");
			Assert.Equal(new[] { 2, 2 }, Exercises.All.Where(e => e.Name is "Front Raise" or "Lateral Raise").Select(e => e.Rating));

			Host.Row("expandableListView", "1.1");
			Host.Tap("name");
			Host.Text("My Raise");
			Host.Dialog("OK");
			Host.Tap("name");
			Host.Text("Other");
			// OK keeps the first name, while Cancel drops "Other", so the screen still shows "My
			// Raise".
			Host.Dialog("Cancel");
			Host.Tap("muscle");
			Host.Choose(2);
			Host.Tap("anchorPoint");
			// The picker indexes 2 and 5 give Core for the muscle and High for the anchor point,
			// as the screen assertions show. Each Check toggles a box, and both end set on the
			// edited exercise.
			Host.Choose(5);
			Host.Check("ankleStrap");
			Host.Check("oneSided");
			var screen = Host.Screen();
			Assert.Contains("name TextSetting Text=\"Name\" Value=\"My Raise\"", screen);
			Assert.Contains("Value=\"Core\"", screen);
			Assert.Contains("Value=\"High\"", screen);
			var edited = Exercises.All.Single(e => e.Name == "My Raise");
			Assert.True(edited.NeedsAnkleStrap && edited.IsOneSided);
			Host.Back();
			// The edited exercise is now listed among the rows of the expanded group "5. Core".
			Assert.Matches(@"5\. Core \(open\)\n( +5\.\d\. .*\n)*? +5\.\d\. My Raise", Host.Screen());

			// btnAdd creates a 34th exercise and opens its settings. Delete there removes it and
			// returns to the Exercise settings list.
			Host.Tap("btnAdd");
			Assert.Equal(34, Exercises.All.Count);
			Host.Menu("Delete");
			Assert.Contains("MainView \"Exercise settings\"", Host.Screen());
			Assert.Equal(33, Exercises.All.Count);
		}

		[Fact]
		public void EquipmentSetsTheBandsAndTheBandEditorChangesColourAndResistance()
		{
			Host.Drawer("Equipment");
			Host.Tap("nbBands");
			Host.Choose(2);
			// Check toggles, and the final asserts show that the door anchor and ankle strap both
			// end unset.
			Host.Check("doorAnchor");
			Host.Check("ankleStrap");
			Host.Tap("tensionType");
			Host.Choose(2);
			var screen = Host.Screen();
			Assert.Contains("nbBands TextSetting Text=\"Bands stacked at most\" Value=\"2\"", screen);
			Assert.Contains("doorAnchor CheckBox \"Door anchor\" [ ]", screen);
			// With tension type 2 each band row shows one value (5 lbs) instead of a range, and
			// the colour is shown as ARGB.
			Assert.Contains("2. 5 lbs | #FF0074D9", screen);
			Host.Row("listview", 2);
			Host.Tap("averageResistance");
			Host.Number(7);
			Host.Dialog("OK");
			Host.Back();
			Host.Tap("tensionType");
			Host.Choose(1);
			Host.Row("listview", 2);
			Host.Tap("color");
			Host.Text("#FF0000");
			Host.Dialog("OK");
			Host.Tap("minResistance");
			// Raising the minimum to 9 also brings the maximum to 9, so the row reads 9-9 once the
			// range display is back. The entered #FF0000 is shown with full alpha as #FFFF0000.
			Host.Number(9);
			Host.Dialog("OK");
			Assert.Contains("maxResistance TextSetting Text=\"Maximum resistance\" Value=\"9 lbs\"", Host.Screen());
			Host.Back();
			Assert.Contains("2. 9-9 lbs | #FFFF0000", Host.Screen());
			Host.Tap("btnAdd");
			Host.Back();
			// The five default bands plus the added one give 6 rows, and deleting row 3 leaves 5.
			Assert.Contains("listview MvxListView 6 rows", Host.Screen());
			Host.Row("listview", 3);
			Host.Menu("Delete");
			Assert.Contains("listview MvxListView 5 rows", Host.Screen());
			var user = Mvx.Resolve<IUserService>().User;
			Assert.Equal((2, false, false, false), (user.MaxStackBands, user.HasDoorAnchor, user.HasAnkleStrap, user.IsBand1Measure));
		}

		[Fact]
		public void SettingsShowEachNewValue()
		{
			Host.Drawer("Settings");
			Host.Tap("units");
			Host.Choose(2);
			Host.Tap("weight");
			Host.Number(80);
			Host.Dialog("OK");
			Host.Tap("defaultRestTime");
			Host.Number(45);
			Host.Dialog("OK");
			Host.Tap("timeToChangeSides");
			Host.Number(7);
			// Cancel leaves the time to change sides at its earlier 10 sec, while every confirmed
			// value is shown with the new kgs unit.
			Host.Dialog("Cancel");
			Host.Tap("timeChangingBands");
			Host.Number(12);
			Host.Dialog("OK");
			Host.Tap("timeChangingPosition");
			Host.Number(3);
			Host.Dialog("OK");
			var screen = Host.Screen();
			foreach (var shown in new[] { "units TextSetting Text=\"Units\" Value=\"kgs\"", "Value=\"80 kgs\"", "Value=\"45 sec\"", "timeToChangeSides TextSetting Text=\"Time to change sides\" Value=\"10 sec\"", "Value=\"12 sec\"", "Value=\"3 sec\"" })
				Assert.Contains(shown, screen);
			Assert.Equal(80, Mvx.Resolve<IUserService>().Weight);
		}

		[Fact]
		public void BuyingWithTheUnpaidStoreLeavesTheFreeEditionAndAPurchaseIsRestoredOrVerifiedAtStart()
		{
			Host.Drawer("Buy Pro");
			// Buying through the unpaid store and restoring with no purchase leave the Buy button
			// and the free edition.
			Host.Tap("BuyBtn");
			Host.Tap("btnRestore");
			Assert.Contains("BuyBtn Button \"Buy\"", Host.Screen());
			Assert.False(Mvx.Resolve<IUserService>().IsPro);
			InAppBillingStandIn.RecordPurchaseForTest("pro_edition");
			Host.Tap("btnRestore");
			Device.Wait(() => Host.Screen().Contains("Thank you"));
			// A second start verifies the recorded purchase by itself, without the Buy screen.
			var other = Device.Start().Host;
			Device.Wait(() => other.Get(() => Mvx.Resolve<IUserService>().IsPro));
		}

		[Fact]
		public void TheDrawerButtonSignsInWithAProviderAndOut()
		{
			Host.Drawer();
			Host.Tap("btnSign");
			// While the offline flag is set, signing in fails and the Sign in screen stays. Once
			// the flag is cleared, the same button signs in and returns to Custom workouts.
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", "1");
			Host.Tap("btnGoogle");
			Assert.Contains("MainView \"Sign in\"", Host.Screen());
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", null);
			Host.Tap("btnGoogle");
			var screen = Host.Screen();
			Assert.Contains("MainView \"Custom workouts\"", screen);
			Assert.Contains("btnSign Button \"Sign out\"", screen);
			var signedIn = Mvx.Resolve<IUserService>().UserId;
			Host.Tap("btnSign");
			Assert.Contains("btnSign Button \"Sign in\"", Host.Screen());
			Assert.False(Mvx.Resolve<IUserService>().IsSignedIn);
			// Signing out leaves a different, signed-out user id, and that user still has the five
			// default bands.
			Assert.NotEqual(signedIn, Mvx.Resolve<IUserService>().UserId);
			Assert.Equal(5, Mvx.Resolve<IBandService>().All.Count);
		}

		[Fact]
		public void APushedScreenAndItsOpenPromptComeBackAfterRotation()
		{
			Host.Drawer("Equipment");
			Host.Row("listview", 3);
			Host.Tap("minResistance");
			// Rotating while the minimum-resistance prompt is open must keep both the pushed band
			// editor and the prompt, so the number typed after rotation still reaches the band.
			Host.Rotate();
			Host.Number(11);
			Host.Dialog("OK");
			Assert.Contains("minResistance TextSetting Text=\"Minimum resistance\" Value=\"11 lbs\"", Host.Screen());
			Host.Back();
			Assert.Contains("3. 11-12 lbs", Host.Screen());
		}
	}
}
