/*
 * Groups watches behind one object: AddWatch subscribes to each watch's DataReceived, which is
 * re-raised with the watch as sender. Connect and Disconnect visit watches in list order, and
 * NewDictionnary wraps the same list for SendData.
 */
using System;
using System.Collections.Generic;

namespace Ralsavik.Watch
{
    public class WatchCentral : IWatchCentral
    {
        private List<IWatch> watches;

        public WatchCentral()
        {
            watches = new List<IWatch>();
        }

        public void AddWatch(IWatch watch)
        {
            watch.DataReceived += Watch_DataReceived;
            watches.Add(watch);
        }

        void Watch_DataReceived(object sender, MvxPebbleDataReceivedArgs e)
        {
            // Copies the delegate so an unsubscribe between the null check and the call cannot
            // leave it null.
            var handler = DataReceived;
            if (handler != null) handler(sender, e);

        }


        public void Connect()
        {
            foreach (IWatch w in watches)
            {
                w.Connect();
            }
        }

        public void Disconnect()
        {
            foreach (IWatch w in watches)
            {
                w.Disconnect();
            }
        }

        public IMvxPebbleDictionary NewDictionnary()
        {
            return new MultiWatchDictionary(watches);
        }

        public event EventHandler<MvxPebbleDataReceivedArgs> DataReceived;

        public void SendData(string path, IMvxPebbleDictionary data)
        {
            // A dictionary not made by NewDictionnary casts to null; the resulting exception, like
            // any from a watch, is caught, so nothing further is sent.
            try
            {
                (data as MultiWatchDictionary).SendData(path);

            }
            catch (Exception)
            {
            }
        }

        public void SendData(IMvxPebbleDictionary data)
        {
            try
            {
                (data as MultiWatchDictionary).SendData();

            }
            catch (Exception)
            {
            }
        }
    }
}
