/*
 * Keeps the user's bands in ascending weight order and can seed a starting set of five bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace RBT.Core
{
    public class BandService : BasePrivateCollectionService<Band>, IBandService
    {
        override protected List<Band> Sort(List<Band> models)
        {
            // Same key order as BandCombination.Compare (average, then minimum, then maximum), but
            // with exact comparisons instead of its 0.01 tolerance.
            return models.OrderBy(b => b.AverageWeight).ThenBy(b => b.MinWeight).ThenBy(b => b.MaxWeight).ToList();
        }

        public async Task Setup()
        {
            // Seeds five bands with fixed weight ranges and colors in one Add call. Combined by
            // the combo service, the 2–4 and 4–6 bands give a 6–10 combination.
            await Add(new List<Band>()
            {
                new Band() {MinWeight = 2, MaxWeight = 4, Color = new MvxColor(255, 220, 0, 255)},
                new Band() {MinWeight = 4, MaxWeight = 6, Color = new MvxColor(0, 116, 217, 255)},
                new Band() {MinWeight = 10, MaxWeight = 12, Color = new MvxColor(46, 204, 64, 255)},
                new Band() {MinWeight = 15, MaxWeight = 20, Color = new MvxColor(0, 0, 0, 255)},
                new Band() {MinWeight = 25, MaxWeight = 30, Color = new MvxColor(255, 65, 54, 255)}
            }, false
            );
        }
    }
}
