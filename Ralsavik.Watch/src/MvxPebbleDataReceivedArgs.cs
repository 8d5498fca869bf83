/*
 * Event data for DataReceived, carrying the received dictionary read-only through the Data
 * property.
 */
using System;
namespace Ralsavik.Watch
{
	public class MvxPebbleDataReceivedArgs : EventArgs
	{
		private readonly IMvxPebbleDictionary _Data;
		public IMvxPebbleDictionary Data {				get{ return _Data;}}


		public MvxPebbleDataReceivedArgs(IMvxPebbleDictionary data)
		{
			_Data = data;
		}
	}
}
