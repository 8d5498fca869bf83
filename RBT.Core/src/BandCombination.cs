/*
 * Groups bands that are used together and treats the group as one weight range, the sums of its
 * bands' minimum and maximum weights. The sums are recomputed from Bands on every read, so adding
 * a band to an existing combination changes how it orders and compares at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavik.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace RBT.Core
{
    public class BandCombination
    {
        public List<Band> Bands { get; set; }
        public float MinWeight { get { return Bands.Sum(band => band.MinWeight); } }
        public float MaxWeight { get { return Bands.Sum(band => band.MaxWeight); } }
        public float AverageWeight { get { return (MinWeight + MaxWeight)/2.0f; } }

        public BandCombination()
            : base()
        {
            Bands = new List<Band>();
        }

        /// <summary>
        /// Orders by average first, then by minimum, then by maximum, treating gaps of 0.01 or less
        /// as ties; it never returns 0, so combinations that match on all three still return 1.
        /// </summary>
        public int Compare(BandCombination otherBc)
        {
            if (Math.Abs(AverageWeight - otherBc.AverageWeight) > 0.01)
            {
                if (AverageWeight < otherBc.AverageWeight)
                    return -1;
                else
                    return 1;
            }
            else if (Math.Abs(MinWeight - otherBc.MinWeight) > 0.01)
            {
                if (MinWeight < otherBc.MinWeight)
                    return -1;
                else
                    return 1;
            }
            else
            {
                if (MaxWeight < otherBc.MaxWeight)
                    return -1;
                else
                    return 1;
            }
        }

        public override bool Equals(object obj)
        {
            var bc = obj as BandCombination;
            // Equality follows the user's setting: with IsBand1Measure only the averages must
            // match within 0.01, otherwise both ends must. For example, 2–4 and 1–5 (both
            // averaging 3) are equal only in the first mode.
            if (Mvx.Resolve<IUserService>().User.IsBand1Measure)
                return (Math.Abs(AverageWeight - bc.AverageWeight) < 0.01);
            else
                return ((Math.Abs(bc.MinWeight - MinWeight) < 0.01)
                    && (Math.Abs(bc.MaxWeight - MaxWeight) < 0.01));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string Text { get { return Mvx.GetSingleton<IUserService>().BandWeightStr(MinWeight, MaxWeight); } }

    }
}
