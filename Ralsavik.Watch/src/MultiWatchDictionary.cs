/*
 * Fans writes out to one dictionary per watch, so a single set of Add calls reaches several
 * watches. The constructor asks each watch in the given list for its own dictionary and pairs the
 * two lists by index. Each Add overload repeats the write on every per-watch dictionary, and
 * SendData hands dictionary i to watch i.
 */
using System;
using System.Collections.Generic;

namespace Ralsavik.Watch
{
    public class MultiWatchDictionary : IMvxPebbleDictionary
    {
        /// <summary>
        /// Same list object the caller passed, not a copy; with WatchCentral it keeps growing as
        /// watches are added.
        /// </summary>
        private List<IWatch> _watches;
        /// <summary>
        /// Entry i was made by _watches[i] when this object was built; the send methods rely on
        /// that index pairing.
        /// </summary>
        private readonly List<IMvxPebbleDictionary> _dictionnaries;

        public MultiWatchDictionary(List<IWatch> watches)
        {
            _watches = watches;
            _dictionnaries = new List<IMvxPebbleDictionary>();
            // With a null list there are no dictionaries, so Add writes nowhere and SendData loops
            // zero times without touching _watches.
            if (watches == null)
            {
                return;
            }
            foreach (var watch in watches)
            {
                _dictionnaries.Add(watch.NewDictionnary());
            }
        }


        public bool Contains(int key)
        {
            throw new Exception();
        }

        public PebbleConstants.Button ButtonPressed()
        {
            throw new Exception();
        }

        public long? Long(int key)
        {
            throw new Exception();
        }

        public byte[] Bytes(int key)
        {
            throw new Exception();
        }

        public string String(int id)
        {
            throw new Exception();
        }

        public double Double(int id)
        {
            throw new Exception();
        }

        public void Add(int key, int value)
        {
            // Example: with two watches, Add(1, 5) writes key 1 with value 5 into both per-watch
            // dictionaries.
            foreach (var dictionary in _dictionnaries)
            {
                dictionary.Add(key, value);
            }
        }

        public void Add(int key, short value)
        {
            foreach (var dictionary in _dictionnaries)
            {
                dictionary.Add(key, value);
            }
        }

        public void Add(int key, byte[] value)
        {
            foreach (var dictionary in _dictionnaries)
            {
                dictionary.Add(key, value);
            }
        }

        public void Add(int key, string value)
        {
            foreach (var dictionary in _dictionnaries)
            {
                dictionary.Add(key, value);
            }
        }

        public void SendData(string path)
        {
            // Watches added to the list after this dictionary was built have no dictionary at
            // their index, so only the watches it was built for are sent to.
            for (var i = 0; i < _dictionnaries.Count; i++)
            {
                _watches[i].SendData(path, _dictionnaries[i]);
            }
        }

        public void SendData()
        {
            // Same pairing as the path overload, but calls the watch's path-less SendData; an
            // exception from one watch ends the loop before later watches.
            for (var i = 0; i < _dictionnaries.Count; i++)
            {
                _watches[i].SendData(_dictionnaries[i]);
            }
        }

        public void Add(int key, double value)
        {
            foreach (var dictionary in _dictionnaries)
            {
                dictionary.Add(key, value);
            }
        }
    }
}
