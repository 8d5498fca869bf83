/*
 * Holds integer keys that name entries in data dictionaries passed over the wearable connection;
 * MainActivity checks received data for the ShowWorkout key to decide whether to open the workout
 * screen.
 */
namespace RBT.Core
{
    /// <summary>
    /// These are assignable static fields, not const, so they cannot serve as switch case labels;
    /// compare them with == or dictionary lookups.
    /// </summary>
    public static class PebbleConstant
    {
        public static int Accel = 9;
        public static int CurrentCount = 10;
        public static int State = 11;
        public static int Vibrate = 12;
        public static int ExerciseName = 13;
        public static int Resistance = 14;
        public static int NumBands = 15;
        public static int Color1 = 16;
        public static int Color2 = 17;
        public static int Color3 = 18;
        public static int QuickSettings = 19;
        public static int IsTimed = 20;
        public static int Duration = 21;
        public static int Shoulders = 22;
        public static int Arms = 23;
        public static int Chest = 24;
        public static int Back = 25;
        public static int Core = 26;
        public static int Legs = 27;
        public static int StartQuick = 28;
        public static int NbReps = 29;
        public static int WorkoutTime = 30;
        public static int ShowWorkout = 31;
        public static int WorkoutEnd = 32;
        /// <summary>
        /// CustomWorkout lies well outside the consecutive 9 to 32 run used by the other keys.
        /// </summary>
        public static int CustomWorkout = 499;
    }
}
