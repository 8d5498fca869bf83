/*
 * Pro edition purchase contract: buy, restore, verify, a price string and an event carrying
 * ProEventArgs.
 */
using System;

namespace Ralsavik.Core
{
    public interface IProEditionService
    {
        void Buy();
        void Restore();
        void Verify();
        event EventHandler<ProEventArgs> IsProVerified;

        string Price { get; }
    }
}
