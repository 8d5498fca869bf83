/*
 * Holds a numeric ButtonPress constant and the Button enum, None being -1.
 */
namespace Ralsavik.Watch
{
    public static class PebbleConstants
    {
        public static int ButtonPress = 5;
        public enum Button
        {
            None = -1,
            Back=0,
            Up = 1,
            Select=2,
            Down=3
        }
    }
}
