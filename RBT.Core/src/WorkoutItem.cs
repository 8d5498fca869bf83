/*
 * Base for workout steps. It stores timing and set settings, resolves its Exercise by id through
 * IExerciseService, and formats repetition and rest text. Subclasses supply RestTime, which
 * RestText formats.
 */
using Microsoft.WindowsAzure.Storage.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Ralsavik.Core;
using Newtonsoft.Json;

namespace RBT.Core
{
    public abstract class WorkoutItem : BasePrivateModel
    {
        public abstract int RestTime { get; }

        public virtual bool IsTimed { get; set; }
        public virtual int Time { get; set; }
        public virtual int NbSets { get; set; }
        public virtual int NbReps { get; set; }
        public virtual int DefaultRestTime { get; set; }
        public virtual int AddTimeChangingBands { get; set; }
        public virtual int AddTimeChangingPosition { get; set; }
        public virtual int RestBetweenSets { get; set; }
        public virtual string ExerciseId { get; set; }
        public virtual int TimeToChangeSides { get; set; }

        [JsonIgnore]
        [IgnoreProperty]
        public Exercise Exercise
        {
            // Each read asks the service again. The property is kept out of JSON and table
            // storage; only ExerciseId is stored.
            get { return Mvx.GetSingleton<IExerciseService>().Get(ExerciseId); }
            set
            {
                ExerciseId = value.Id;
            }
        }

        public string RepText
        {
            get
            {
                if (!IsTimed)
                {
                    // Example: 3 sets of 12 reps gives "3x12".
                    return NbSets + "x" + NbReps;
                }
                // Example: 3 sets of 90 s gives "3x1:30", while a single set gives "1:30".
                return (NbSets > 1 ? NbSets + "x" : "") + Time / 60 + ":" + (Time % 60).ToString("00");
            }
        }

        public string RestText
        {
            // Example: 75 s gives "1:15".
            get { return (RestTime/60) + ":" + (RestTime % 60).ToString("00"); }
        }
    }
}
