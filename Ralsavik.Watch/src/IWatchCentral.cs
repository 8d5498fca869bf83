/*
 * Contract for a hub over several watches: AddWatch registers one, and the other members mirror
 * IWatch for the group.
 */
using System;

namespace Ralsavik.Watch
{
    public interface IWatchCentral
    {
        void AddWatch(IWatch watch);
        void SendData(string path, IMvxPebbleDictionary data);
        void SendData(IMvxPebbleDictionary data);
        IMvxPebbleDictionary NewDictionnary();
        event EventHandler<MvxPebbleDataReceivedArgs> DataReceived;
        void Connect();
        void Disconnect();
    }
}
