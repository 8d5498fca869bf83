/*
 * Generates a quick workout one exercise at a time by weighted random choice from the exercise
 * types the user has enabled. It stops once elapsed time passes the user's quick workout length.
 * Reset must run first to fill the candidate list and set each candidate's weight from its Rating.
 * NextWorkoutItem then moves the current item into the done list and draws the next, doubling the
 * weights of the others so long-unused exercises grow more likely. The done list and the current
 * item feed the exercise list and the calorie estimate, and the weights, current item and done
 * list can be saved to and restored from a bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace RBT.Core
{
    public class QuickWorkout : IWorkout
    {
        public QuickWorkout()
            : base()
        {
            // Rest and transition times are copied from the user once, at construction, while the
            // timing and rep settings are read fresh for each new item.
            var userService = Mvx.GetSingleton<IUserService>();

            DefaultRestTime = userService.User.DefaultRestTime;
            AddTimeChangingBands = userService.User.AddTimeChangingBands;
            AddTimeChangingPosition = userService.User.AddTimeChangingPosition;
            TimeToChangeSides = userService.User.TimeToChangeSides;
        }

        /// <summary>
        /// Parallel with ExerciseValue: ExerciseValue[k] is the current draw weight of
        /// PossibleExerciseList[k].
        /// </summary>
        List<Exercise> PossibleExerciseList = new List<Exercise>();
        List<int> ExerciseValue = new List<int>();
        /// <summary>
        /// Maps a Rating of 0 to 5 to a base weight. A rating of 0 keeps weight 0 through every
        /// update, so that exercise is never drawn.
        /// </summary>
        readonly int[] RatingValue = new int[] { 0, 1, 2, 4, 8, 16 };
        private Random _Random = new Random();
        private QuickWorkoutItem _CurrentWorkoutItem;

        List<QuickWorkoutItem> ExecExercisesList = new List<QuickWorkoutItem>();

        public int DefaultRestTime { get; set; }
        public int AddTimeChangingBands { get; set; }
        public int AddTimeChangingPosition { get; set; }
        public int TimeToChangeSides { get; set; }


        public WorkoutItem CurrentWorkoutItem
        {
            get { return _CurrentWorkoutItem; }
        }

        public List<WorkoutItem> GetItems()
        {
            return ExecExercisesList.Cast<WorkoutItem>().ToList();
        }

        public void Reset()
        {
            var exerciseService = Mvx.GetSingleton<IExerciseService>();

            _CurrentWorkoutItem = null;

            PossibleExerciseList.Clear();
            ExerciseValue.Clear();
            ExecExercisesList.Clear();
            var userService = Mvx.GetSingleton<IUserService>();
            if (userService.User.QuickLegs)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Legs, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));
            if (userService.User.QuickCore)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Core, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));
            if (userService.User.QuickBack)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Back, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));
            if (userService.User.QuickChest)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Chest, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));
            if (userService.User.QuickArms)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Arms, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));
            if (userService.User.QuickShoulders)
                PossibleExerciseList.AddRange(exerciseService.GetExercisesForType(Exercise.ExerciseType.Shoulders, userService.User.HasDoorAnchor, userService.User.HasAnkleStrap));

            // Starting weights are twice the base; for example, Rating 3 starts at 8.
            for (int i = 0; i < PossibleExerciseList.Count; ++i)
                ExerciseValue.Add(RatingValue[PossibleExerciseList[i].Rating] * 2);
        }

        public void NextWorkoutItem(double TotalTime)
        {
            // Empty when Reset found no candidates or has not run.
            if (ExerciseValue.Count == 0)
            {
                _CurrentWorkoutItem = null;
                return;
            }

            // The previous item is archived before the time check, so the final exercise still
            // counts in calories and the exercise list once time runs out.
            if (_CurrentWorkoutItem != null)
                ExecExercisesList.Add(_CurrentWorkoutItem);
            var lastWorkoutItem = _CurrentWorkoutItem;
            // TotalTime is in milliseconds and QuickWorkoutTime in minutes; for example, a
            // 20-minute workout ends once TotalTime passes 1,200,000.
            if (TotalTime / 1000.0 > Mvx.GetSingleton<IUserService>().User.QuickWorkoutTime * 60)
            {
                _CurrentWorkoutItem = null;
                return;
            }

            int total = 0;
            foreach (int value in ExerciseValue)
                total += value;

            // Roulette draw: rand in [0, total) picks the first slot whose running sum exceeds it.
            // With weights 8, 4, 2 the total is 14, and rand 10 picks index 1.
            int rand = _Random.Next(0, total);

            int cumul = 0, i;
            for (i = 0; i < ExerciseValue.Count; ++i)
            {
                cumul += ExerciseValue[i];
                if (rand < cumul)
                    break;
            }

            // Reached only when every weight is 0: total 0 makes rand 0, and no running sum
            // exceeds it.
            if (i == ExerciseValue.Count)
            {
                _CurrentWorkoutItem = null;
                return;
            }

            // Every nonzero weight doubles, capped at 1,000,000, and a 0 (the previous pick)
            // returns to its base value. The new pick is then zeroed below, so with more than one
            // candidate the same entry is never drawn twice in a row.
            for (int j = 0; j < ExerciseValue.Count; ++j)
            {
                if (ExerciseValue[j] == 0)
                    ExerciseValue[j] = RatingValue[PossibleExerciseList[j].Rating];
                else
                    ExerciseValue[j] = Math.Min(ExerciseValue[j] * 2, 1000000);
            }

            if (ExerciseValue.Count > 1)       // If only 1 remaining, let's not increase it to infinity.
                ExerciseValue[i] = 0;

            var userService = Mvx.GetSingleton<IUserService>();
            // Linking to the previous item lets RestTime add time for band and position changes.
            _CurrentWorkoutItem = new QuickWorkoutItem();
            _CurrentWorkoutItem.LastWorkoutItem = lastWorkoutItem;
            _CurrentWorkoutItem.IsTimed = userService.User.QuickIsTimed;
            _CurrentWorkoutItem.Time = userService.User.QuickTime;
            // Each item is a single set, so no rest between sets is needed.
            _CurrentWorkoutItem.NbSets = 1;
            _CurrentWorkoutItem.NbReps = userService.User.QuickNbReps;
            _CurrentWorkoutItem.DefaultRestTime = DefaultRestTime;
            _CurrentWorkoutItem.AddTimeChangingBands = AddTimeChangingBands;
            _CurrentWorkoutItem.AddTimeChangingPosition = AddTimeChangingPosition;
            _CurrentWorkoutItem.RestBetweenSets = 0;
            _CurrentWorkoutItem.TimeToChangeSides = TimeToChangeSides;
            _CurrentWorkoutItem.ExerciseId = PossibleExerciseList[i].Id;
        }

        public List<Exercise> GetExercises()
        {
            // Distinct exercises in order of first use: done items first, then the current one.
            List<Exercise> exercises = new List<Exercise>();

            foreach (var item in ExecExercisesList)
            {
                if (!exercises.Contains(item.Exercise))
                    exercises.Add(item.Exercise);
            }
            if (_CurrentWorkoutItem != null && !exercises.Contains(_CurrentWorkoutItem.Exercise))
                exercises.Add(_CurrentWorkoutItem.Exercise);

            return exercises;
        }

        public int GetProgress(double TotalTime, int SetDone)
        {
            // Progress in thousandths of the planned time; 10 minutes (600,000 ms) into a
            // 20-minute workout gives 500. It is not capped at 1000.
            return (int)(1000.0 * (TotalTime / (Mvx.GetSingleton<IUserService>().User.QuickWorkoutTime * 60000)));
        }

        /// <summary>
        /// Calories burned.
        /// </summary>
        public int GetCaloriesBurned(double CurTime, int SetDone)
        {
            // Sums exercise minutes times MET, counting 2 seconds per rep and treating Time as
            // seconds. The current item uses the elapsed CurTime in milliseconds. The total is
            // scaled by 3.5 × weight in kg / 200, with Weight taken as pounds. For example, 60 s
            // at MET 5 for 150 lb gives 5 × 3.5 × 68.04 / 200 ≈ 5.95, which truncates to 5.
            double value = 0;
            foreach (var item in ExecExercisesList)
            {
                double exerciseTime = (item.IsTimed ? item.Time : item.NbReps * 2);
                value += (exerciseTime / 60.0) * item.Exercise.MET;
            }
            if (_CurrentWorkoutItem != null)
                value += (CurTime / 60000) * _CurrentWorkoutItem.Exercise.MET;

            var userService = Mvx.GetSingleton<IUserService>();
            value *= 3.5 * userService.User.Weight * 0.453592;
            value /= 200.0;

            return (int)value;
        }

        public void SaveStateToBundle(IMvxBundle bundle)
        {
            // Keys are prefixed with the runtime type name. The candidate list is not saved, so
            // restored weights line up only with a PossibleExerciseList rebuilt in the same order.
            bundle.Data[GetType().Name + "ExerciseValue"] = JsonConvert.SerializeObject(ExerciseValue);
            bundle.Data[GetType().Name + "_CurrentWorkoutItem"] = JsonConvert.SerializeObject(_CurrentWorkoutItem);
            bundle.Data[GetType().Name + "ExecExercisesList"] = JsonConvert.SerializeObject(ExecExercisesList);
        }

        public void ReloadFromBundle(IMvxBundle state)
        {
            // Each key is optional, and a missing key leaves that field as it was.
            if (state.Data.ContainsKey(GetType().Name + "ExerciseValue"))
                ExerciseValue = JsonConvert.DeserializeObject<List<int>>(state.Data[GetType().Name + "ExerciseValue"]);
            if (state.Data.ContainsKey(GetType().Name + "_CurrentWorkoutItem"))
                _CurrentWorkoutItem = JsonConvert.DeserializeObject<QuickWorkoutItem>(state.Data[GetType().Name + "_CurrentWorkoutItem"]);
            if (state.Data.ContainsKey(GetType().Name + "ExecExercisesList"))
                ExecExercisesList = JsonConvert.DeserializeObject<List<QuickWorkoutItem>>(state.Data[GetType().Name + "ExecExercisesList"]);
        }
    }

    /// <summary>
    /// A workout item whose rest time depends on the item before it.
    /// </summary>
    class QuickWorkoutItem : WorkoutItem
    {
        public QuickWorkoutItem() : base()
        {
            LastWorkoutItem = null;
        }

        public QuickWorkoutItem LastWorkoutItem { get; set; }

        public override int RestTime
        {
            get
            {
                // The first item of a workout gets no rest.
                if (LastWorkoutItem == null)
                    return 0;

                // Base rest, plus band-change time when either weight end differs by more than
                // 0.1, plus position-change time when the position differs. For example, rest 30
                // with band change 10 and the same position gives 40.
                var restTime = DefaultRestTime;
                if (Math.Abs(LastWorkoutItem.Exercise.MinWeight - this.Exercise.MinWeight) > 0.1
                    || Math.Abs(LastWorkoutItem.Exercise.MaxWeight - this.Exercise.MaxWeight) > 0.1)
                    restTime += AddTimeChangingBands;
                if (!Exercise.AreSamePosition(LastWorkoutItem.Exercise.Position, this.Exercise.Position))
                    restTime += AddTimeChangingPosition;

                return restTime;
            }
        }
    }
}
