/*
 * Keyed container: typed reads by integer key, a button-press query, and Add overloads for five
 * value types.
 */
using System;

namespace Ralsavik.Watch
{
	public interface IMvxPebbleDictionary
	{
		bool Contains (int key);
		PebbleConstants.Button ButtonPressed();
		long? Long (int key);
		byte[] Bytes (int key);
		string String (int id);
		double Double(int id);

		void Add (int key, int value);

		void Add (int key, short value);

		void Add (int key, byte[] value);

		void Add (int key, string value);

		void Add (int key, double value);
	}
}
