/*
 * Builds and holds a sorted list of every distinct band combination the user can stack, and
 * answers exact, nearest, next and previous lookups against it. The constructor resolves the band
 * and user services, builds the list once, then rebuilds it whenever a Band or User change is
 * published. Each full rebuild replaces the list and publishes an Exercise change. Every
 * index-based lookup relies on the list being in ascending Compare order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace RBT.Core
{
    public class BandComboService : BaseService, IBandComboService
    {
        /// <summary>
        /// Replaced, not edited, on each reload, so a caller still holding a list got from All
        /// keeps the old one.
        /// </summary>
        List<BandCombination> _bandCombinations;

        public BandComboService()
        {
            BandService = Mvx.Resolve<IBandService>();
            UserService = Mvx.Resolve<IUserService>();

            ReloadBandCombos();
            SubscribeModel<Band>(ReloadBandCombos);
            SubscribeModel<User>(ReloadBandCombos);
        }

        IBandService BandService { get; }
        IUserService UserService { get; }

        public List<BandCombination> All { get { return _bandCombinations; } }

        void ReloadBandCombos()
        {
            var bands = BandService.All;
            _bandCombinations = new List<BandCombination>();

            // With no bands or no user the list stays empty, and no change message is published.
            if (bands == null || UserService.User == null)
                return;

            foreach (var band in bands)
            {
                BandCombination bc = new BandCombination();
                bc.Bands.Add(band);
                // Equals compares weights, not band identity, so a band with the same weights as
                // an earlier one adds no new combination.
                if (_bandCombinations.Any(b => b.Equals(bc)) == false)
                    _bandCombinations.Add(bc);
            }
            // Pass i extends each combination present at the start of the pass by one band it
            // lacks. With MaxStackBands 3 and bands A, B, C of distinct weights, pass 2 adds AB,
            // AC and BC (BA matches AB by weight), and pass 3 adds ABC.
            for (int i = 2; i <= UserService.User.MaxStackBands; ++i)
            {
                // Captured before the loop so combinations added during this pass are not extended
                // again within the same pass.
                int countCombi = _bandCombinations.Count;
                for (int j = 0; j < countCombi; ++j)
                {
                    foreach (var band in bands)
                    {
                        if (!_bandCombinations[j].Bands.Contains(band))
                        {
                            BandCombination bc = new BandCombination();
                            foreach (var b in _bandCombinations[j].Bands)
                                bc.Bands.Add(b);
                            bc.Bands.Add(band);
                            if (_bandCombinations.Any(b => b.Equals(bc)) == false)
                                _bandCombinations.Add(bc);
                        }
                    }
                }
            }
            // The ascending order set here is what the index lookups below depend on.
            _bandCombinations.Sort((bc1, bc2) => bc1.Compare(bc2));

            Messenger.Publish(new ModelChangedMsg<Exercise>());
        }

        /// <summary>
        /// Find The closest BC (by average value) to the request.
        /// </summary>
        /// <param name="MinWeight"></param>
        /// <param name="MaxWeight"></param>
        /// <returns></returns>
        public BandCombination GetClosestBandCombination(float MinWeight, float MaxWeight)
        {
            if (_bandCombinations.Count == 0)
                return null;
            return _bandCombinations[GetClosestBandCombinationIdx(MinWeight, MaxWeight)];
        }

        public BandCombination GetBandCombination(float MinWeight, float MaxWeight)
        {
            // Exact match on both ends only; returns null when nothing matches.
            return _bandCombinations.FirstOrDefault(b => MuMath.AreEqual(b.MinWeight, MinWeight) && MuMath.AreEqual(b.MaxWeight, MaxWeight));
        }

        /// <summary>
        /// An exact min/max match is returned first; otherwise, of the first combination heavier
        /// than the request and the one before it, the index of the closer by average, or the last index.
        /// </summary>
        public int GetClosestBandCombinationIdx(float MinWeight, float MaxWeight)
        {
            int i = _bandCombinations.FindIndex(b => MuMath.AreEqual(b.MinWeight, MinWeight) && MuMath.AreEqual(b.MaxWeight, MaxWeight));
            if (i >= 0)
                return i;

            // Walks the sorted list to the first combination above the request: its minimum is
            // higher by more than 0.01, or its minimum matches and its maximum is higher.
            for (int j = 0; j < _bandCombinations.Count; ++j)
            {
                if ((_bandCombinations[j].MinWeight - MinWeight > 0.01)
                    || (MuMath.AreEqual(_bandCombinations[j].MinWeight, MinWeight) && _bandCombinations[j].MaxWeight > MaxWeight))
                {
                    float avg = (MinWeight + MaxWeight) / 2.0f;
                    float thisAvg = (_bandCombinations[j].MinWeight + _bandCombinations[j].MaxWeight) / 2.0f;
                    // At j = 0 the previous index clamps to 0, so both averages are equal and j is
                    // returned; otherwise the closer average wins, with ties going to j. Request
                    // 5–7 (average 6) against 2–4, 4–6, 6–10 stops at 6–10 (average 8) and returns
                    // the index of 4–6 (average 5).
                    float previousAvg = (_bandCombinations[Math.Max(j - 1, 0)].MinWeight + _bandCombinations[Math.Max(j - 1, 0)].MaxWeight) / 2.0f;

                    if (Math.Abs(avg - previousAvg) < Math.Abs(avg - thisAvg))
                        return j - 1;
                    else
                        return j;
                }
            }
            // Nothing is above the request, so the last and heaviest index is returned; with an
            // empty list this is -1.
            return _bandCombinations.Count - 1;
        }

        public BandCombination NextBandCombo(float minWeight, float maxWeight)
        {
            if (_bandCombinations.Count == 0)
                return null;
            // Steps from the nearest combination, not from the exact request, so a request lying
            // between two combinations moves relative to the closer one.
            var index = GetClosestBandCombinationIdx(minWeight, maxWeight);
            if (index == -1)
                return _bandCombinations[0];
            // At the heaviest combination the same one is returned instead of stepping past the
            // end.
            if (index == _bandCombinations.Count - 1)
                return _bandCombinations[index];

            return _bandCombinations[index + 1];
        }

        public BandCombination PreviousBandCombo(float minWeight, float maxWeight)
        {
            if (_bandCombinations.Count == 0)
                return null;
            var index = GetClosestBandCombinationIdx(minWeight, maxWeight);
            // Index 0 or below stays on the first combination.
            if (index < 1)
                return _bandCombinations[0];

            return _bandCombinations[index - 1];
        }
    }


}
