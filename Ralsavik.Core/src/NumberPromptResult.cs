/*
 * Outcome of a number prompt. The int constructor fills both Value and FloatValue, so 7 gives 7
 * and 7.0. The float constructor sets only FloatValue and leaves Value at 0.
 */
namespace Ralsavik.Core
{
	public class NumberPromptResult
	{

		public NumberPromptResult(bool ok, int value)
		{
			this.Ok = ok;
			this.Value = value;
            this.FloatValue = value;
		}

        public NumberPromptResult(bool ok, float value)
        {
            this.Ok = ok;
			this.FloatValue = value;
        }

		public bool Ok { get; private set; }

		public int Value { get; private set; }

        public float FloatValue { get; private set; }

	}



}
