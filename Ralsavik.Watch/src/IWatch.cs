/*
 * One watch: sends dictionaries with or without a path, creates them, connects, disconnects and
 * raises DataReceived.
 */
using System;

namespace Ralsavik.Watch
{
	public interface IWatch
	{
		void SendData(string path, IMvxPebbleDictionary data);
		void SendData(IMvxPebbleDictionary data);
		IMvxPebbleDictionary NewDictionnary();
		event EventHandler<MvxPebbleDataReceivedArgs> DataReceived;
		void Connect();
		void Disconnect();
	}
}
