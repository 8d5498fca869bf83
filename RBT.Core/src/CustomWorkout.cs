/*
 * A user-built workout whose items are fetched from ICustomWorkoutItemService by this workout's Id
 * on every read of WorkoutItems. The file also defines the item type that reads its settings back
 * from its workout. During a run, NextWorkoutItem advances the current index and accumulates
 * finished sets. GetProgress and GetCaloriesBurned read that index together with totals cached by
 * CalculateTime, and Reset clears them. Display properties build text and per-muscle colours, and
 * the bundle methods persist the index and the count of finished sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;
using Ralsavik.Core;
using Newtonsoft.Json;

namespace RBT.Core
{
    public class CustomWorkout : BasePrivateModel, IWorkout
    {
        public string Name { get; set; }
        public int DefaultRestTime { get; set; }
        public int AddTimeChangingBands { get; set; }
        public int AddTimeChangingPosition { get; set; }
        public int TimeToChangeSides { get; set; }

        public WorkoutItem CurrentWorkoutItem
        {
            get
            {
                // The index is -1 until the first NextWorkoutItem call. Moving past the last item
                // also yields null.
                if (_CurrentExerciseIdx == -1 || _CurrentExerciseIdx >= WorkoutItems.Count)
                {
                    return null;
                }
                return WorkoutItems[_CurrentExerciseIdx];
            }
        }

        public List<CustomWorkoutItem> WorkoutItems
        {
            // Each read asks the service again, so repeated uses in one method each make their own
            // call.
            get { return Mvx.GetSingleton<ICustomWorkoutItemService>().GetItems(Id); }
        }

        public async Task AddCustomWorkoutItem(CustomWorkoutItem item)
        {
            // Appends at the end: with three existing items, the new item gets Position 3.
            item.Position = WorkoutItems.Count;
            item.CustomWorkout = this;

            // Copies the workout's current timing settings onto the item.
            item.DefaultRestTime = DefaultRestTime;
            item.AddTimeChangingBands = AddTimeChangingBands;
            item.AddTimeChangingPosition = AddTimeChangingPosition;

            await Mvx.GetSingleton<ICustomWorkoutItemService>().Add(item);
        }

        public List<WorkoutItem> GetItems()
        {
            return WorkoutItems.Cast<WorkoutItem>().ToList();
        }
        
        int _CurrentExerciseIdx = -1;
        private bool _IsAllTime = true;

        public CustomWorkout()
        {
            Name = Strings.NewWorkout;
        }

        public override string ToString()
        {
            return Name;
        }

        internal void RemoveCustomWorkoutItemAt(int position)
        {
            WorkoutItems.RemoveAt(position);
            // Renumbers positions to 0..n-1 so Position matches list index. RestTime's Position-1
            // lookup and the Position comparisons in GetCaloriesBurned depend on this.
            for (int i = 0; i < WorkoutItems.Count; i++)
            {
                WorkoutItems[i].Position = i;
            }
        }

        public void NextWorkoutItem(double TotalTime)
        {
            if (CurrentWorkoutItem != null)
            {
                // Adds the full set count of the item being left. The first call moves the index
                // from -1 to 0 and adds nothing.
                _NbSetsDone += CurrentWorkoutItem.NbSets;
            }
            _CurrentExerciseIdx++;
        }

        public void Reset()
        {
            _CurrentExerciseIdx = -1;
            _NbSetsDone = 0;
            // Clearing the flag makes the next GetProgress recompute the totals.
            _IsTimeCalculated = false;
        }

        private bool _IsTimeCalculated;
        private double _Time;
        private int _NbSets;
        private int _NbSetsDone;

        /// <summary>
        /// Computes the planned duration in milliseconds and the total set count. The result is
        /// cached unless force is set.
        /// </summary>
        private void CalculateTime(bool force = false)
        {
            if (_IsTimeCalculated && !force)
            {
                return;
            }

            _IsAllTime = true;
            _NbSets = 0;
            _Time = 0;
            foreach (var item in WorkoutItems)
            {
                // The workout counts as all-timed only if every item is timed. An empty list
                // leaves it true with _Time equal to 0.
                _IsAllTime &= item.IsTimed;
                _NbSets += item.NbSets;

                var sideMult = item.Exercise.IsOneSided ? 2 : 1;
                // Example for a one-sided item with 3 sets of 30 s, 15 s between sets, RestTime 20
                // and TimeToChangeSides 5: 180 + 30 + 20 + 5 = 235 s, which is 235000 ms.
                double itemTime = (item.NbSets * item.Time * sideMult) + ((item.NbSets - 1) * item.RestBetweenSets) +
                               item.RestTime + item.TimeToChangeSides * (sideMult - 1);
                _Time += itemTime*1000;
            }
            _IsTimeCalculated = true;
        }

        public int GetProgress(double TotalTime, int SetDone)
        {
            // Uses the cached total; the first call after Reset fixes it for the run.
            CalculateTime();

            if (_IsAllTime)
            {
                // Progress is in per-mille. For example, TotalTime 117500 ms out of 235000 gives
                // 500.
                return (int) (TotalTime/_Time*1000);
            }
            // Set-based progress in per-mille. For example, 4 sets done plus 2 in the current item
            // out of 12 sets gives 500.
            return (int) (((_NbSetsDone + SetDone) * 1000f) / _NbSets);
        }

        /// <summary>
        /// Sums calories up to the current item. Earlier items count all their sets; the current
        /// item counts SetDone sets plus the elapsed CurTime in ms. Rep-based exercises assume 2 s
        /// per rep, and their elapsed time is capped at one set's worth.
        /// </summary>
        public int GetCaloriesBurned(double CurTime, int SetDone)
        {
            double calories = 0;
            foreach (var item in WorkoutItems)
            {
                if (item.Position > _CurrentExerciseIdx)
                {
                    break;
                }
                var nbSets = item.Position == _CurrentExerciseIdx ? SetDone : item.NbSets;
                double time = item.IsTimed ? nbSets * item.Time : nbSets * item.NbReps * 2;

                if (item.Position == _CurrentExerciseIdx)
                {
                    if(item.IsTimed)
                        time += CurTime / 1000;
                    else
                        time += Math.Min(CurTime / 1000, item.NbReps * 2);
                }

                calories += (time/60) * item.Exercise.MET;
            }

            var userService = Mvx.GetSingleton<IUserService>();
            // Uses MET × 3.5 × kg / 200 per minute, converting the user's weight from pounds.
            // Example: MET 5 for 10 min at 150 lb (68.04 kg) gives about 59.5, returned as 59.
            calories *= 3.5 * userService.User.Weight * 0.453592;
            calories /= 200;

            return (int) calories;
        }

        public List<Exercise> GetExercises()
        {
            var exercises = new List<Exercise>();
            foreach (var item in WorkoutItems)
            {
                // Keeps the first occurrence of each exercise, compared with Contains, in item
                // order.
                if (!exercises.Contains(item.Exercise))
                {
                    exercises.Add(item.Exercise);
                }
            }
            return exercises;
        }

        public int TotalCalories
        {
            get
            {
                double calories = 0;
                foreach (var item in WorkoutItems)
                {
                    // Uses the same formula as GetCaloriesBurned, but over every full set and with
                    // no rest time.
                    double time = item.IsTimed ? item.NbSets * item.Time : item.NbSets * item.NbReps * 2;
                    calories += (time/60) * item.Exercise.MET;
                }

                var userService = Mvx.GetSingleton<IUserService>();
                calories *= 3.5 * userService.User.Weight * 0.453592;
                calories /= 200;

                return (int) calories;
            }
        }

        public string ItemsCountStr
        {
            get
            {
                // Gives "1 exercise", while both 0 and 2 or more give the plural.
                return WorkoutItems.Count + " exercise" + (WorkoutItems.Count > 1 ? "s" : "");
            }
        }

        public string TimeStr
        {
            get
            {
                CalculateTime(true);
                // Forces a recompute and formats the result as m:ss. For example, 235000 ms gives
                // "3:55".
                return (int)(_Time/60000) + ":" + ((_Time/1000) % 60).ToString("00");
            }
        }

        public string CaloriesStr
        {
            get
            {
                return TotalCalories + " calorie" + (TotalCalories > 1 ? "s" : "");
            }
        }

        public MvxColor ArmsColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Arms); }
        }

        public MvxColor ShouldersColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Shoulders); }
        }

        public MvxColor ChestColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Chest); }
        }

        public MvxColor CoreColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Core); }
        }

        public MvxColor BackColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Back); }
        }

        public MvxColor LegsColor
        {
            get { return ColorForMuscle(Exercise.ExerciseType.Legs); }
        }

        public MvxColor ColorForMuscle(Exercise.ExerciseType type)
        {
            // The shade depends on how many items use this muscle type: 0 is grey, and 1 through 5
            // or more step to darker blues.
            var count = WorkoutItems.Count(item => item.Exercise.Type == type);
            if (count == 0)
            {
                return new MvxColor(181, 181, 181, 255);
            }
            else if (count == 1)
            {
                return new MvxColor(130, 189, 230, 255);
            }
            else if (count == 2)
            {
                return new MvxColor(114, 180, 227, 255);
            }
            else if (count == 3)
            {
                return new MvxColor(98, 171, 224, 255);
            }
            else if (count == 4)
            {
                return new MvxColor(81, 163, 220, 255);
            }
            return new MvxColor(65, 154, 217, 255);
        }

        public void SaveStateToBundle(IMvxBundle bundle)
        {
            // Keys are prefixed with the runtime type name, so they match what ReloadFromBundle
            // reads.
            bundle.Data[GetType().Name + "_NbSetsDone"] = _NbSetsDone.ToString();
            bundle.Data[GetType().Name + "_CurrentExerciseIdx"] = _CurrentExerciseIdx.ToString();
        }

        public void ReloadFromBundle(IMvxBundle state)
        {
            // A missing key leaves the current value unchanged. A present value must parse as an
            // int.
            if (state.Data.ContainsKey(GetType().Name + "_NbSetsDone"))
            {
                _NbSetsDone = int.Parse(state.Data[GetType().Name + "_NbSetsDone"]);
            }
            if (state.Data.ContainsKey(GetType().Name + "_CurrentExerciseIdx"))
            {
                _CurrentExerciseIdx = int.Parse(state.Data[GetType().Name + "_CurrentExerciseIdx"]);
            }
        }
    }

    /// <summary>
    /// A workout step stored with its workout's Id. When UseWorkoutSettings is true, its rest
    /// timings come from the workout instead of its own fields.
    /// </summary>
    public sealed class CustomWorkoutItem : WorkoutItem
    {
        private bool isTimed;
        private CustomWorkout _CustomWorkout;

        public int Position { get; set; }
        public string WorkoutId { get; set; }

        public bool UseWorkoutSettings { get; set; }

        public override bool IsTimed
        {
            get { return isTimed; }
            set
            {
                isTimed = value;
            }
        }

        public override int Time
        {
            get;
            set;
        }

        public override int NbSets
        {
            get;
            set;
        }

        public override int NbReps
        {
            get;
            set;
        }

        public override int DefaultRestTime
        {
            get;
            set;
        }

        public override int AddTimeChangingBands
        {
            get;
            set;
        }

        public override int AddTimeChangingPosition
        {
            get;
            set;
        }

        public override int TimeToChangeSides
        {
            get;
            set;
        }

        public override int RestBetweenSets
        {
            get;
            set;
        }

        public override string ExerciseId
        {
            get;
            set;
        }

        [IgnoreProperty]
        [JsonIgnore]
        public CustomWorkout CustomWorkout
        {
            get
            {
                var service = Mvx.GetSingleton<ICustomWorkoutService>();
                // Loads the workout once and caches it. It stays null while WorkoutId is empty.
                if (_CustomWorkout == null && !string.IsNullOrEmpty(WorkoutId))
                {
                    _CustomWorkout = service.Get(WorkoutId);
                }
                return _CustomWorkout;
            }
            set
            {
                _CustomWorkout = value;
                // The value must not be null, because its Id is read here.
                WorkoutId = value.Id;
            }
        }

        public CustomWorkoutItem()
        {
            UseWorkoutSettings = true;
        }

        public bool HasRest
        {
            get
            {
                // The first item has no rest; RestTime gives it a fixed 10 s lead-in instead.
                return Position != 0;    
            }
        }

        public override int RestTime
        {
            get
            {
                // Initialization time
                if (Position == 0)
                {
                    return 10;
                }

                // Example: a default of 30, different bands adding 10 and a different position
                // adding 5 gives 45.
                int restTime = UseWorkoutSettings ? CustomWorkout.DefaultRestTime : this.DefaultRestTime;

                // Requires Position-1 to be a valid index in the freshly fetched list.
                var previousItem = CustomWorkout.WorkoutItems[Position - 1];
                if (!previousItem.Exercise.BandCombination.Equals(Exercise.BandCombination))
                {
                    restTime += UseWorkoutSettings
                        ? CustomWorkout.AddTimeChangingBands
                        : this.AddTimeChangingBands;
                }
                if (!Exercise.AreSamePosition(previousItem.Exercise.Position, Exercise.Position))
                {
                    restTime += UseWorkoutSettings
                        ? CustomWorkout.AddTimeChangingPosition
                        : this.AddTimeChangingPosition;
                }

                return restTime;
            }
        }
    }
}
