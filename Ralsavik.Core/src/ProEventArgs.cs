/*
 * Event data carrying one read-only flag that tells whether the pro state is set.
 */
using System;

namespace Ralsavik.Core
{
	public class ProEventArgs : EventArgs
	{
		readonly bool _IsPro;

		public bool IsPro
		{ 
			get { return this._IsPro; }
		}

		public ProEventArgs(bool isPro) : base()
		{
			this._IsPro = isPro;
		}
	}
}
