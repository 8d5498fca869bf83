/*
 * Event data carrying a single read-only price, kept as text rather than as a number.
 */
using System;

namespace Ralsavik.Core
{
	public class ProPriceEventArgs : EventArgs
	{
		readonly string _Price;

		public string Price
		{ 
			get { return this._Price; }
		}

		public ProPriceEventArgs(string price) : base()
		{
			this._Price = price;
		}
	}
}
