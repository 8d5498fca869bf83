/*
 * Contract over the list of band combinations, looked up by a minimum and maximum weight: an exact
 * match, the closest one or its index, and the next or previous combination from a given range.
 */
using System.Collections.Generic;

namespace RBT.Core
{
    public interface IBandComboService
    {
        List<BandCombination> All { get; }

        BandCombination GetBandCombination(float MinWeight, float MaxWeight);

        BandCombination GetClosestBandCombination(float MinWeight, float MaxWeight);

        int GetClosestBandCombinationIdx(float MinWeight, float MaxWeight);

        BandCombination NextBandCombo(float minWeight, float maxWeight);

        BandCombination PreviousBandCombo(float minWeight, float maxWeight);
    }
}
