/*
 * User service adding unit-system and weight text, a settable integer Weight, band weight text for
 * a range, and conversions of weights to and from pounds.
 */
using Ralsavik.Core;

namespace RBT.Core
{
	public interface IUserService : IBaseUserService<User>, IBaseUserService
	{
		string CurrentUnitSystemStr { get; }

		string WeightStr { get; }

		int Weight { get; set; }

		string BandWeightStr (double minWeight, double maxWeight);

		string GetWeightStr (float weight);

		float GetWeightFromLbs (float weight);

		float GetWeightInLbs (float weight);
	}
}
