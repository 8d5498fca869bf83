/*
 * Contract that takes Pebble watch dictionaries, can be cleared, and raises RepDone to its
 * subscribers.
 */
using System;
using MvvmCross.Core.ViewModels;
using Ralsavik.Watch;

namespace RBT.Core
{
	public interface IAccelTreatmentService
	{
		void TreatPebbleAccelData (IMvxPebbleDictionary data);

		void Clear ();

		event EventHandler<EventArgs> RepDone;
	}
}
