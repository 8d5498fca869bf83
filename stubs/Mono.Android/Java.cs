// Stand-in for Mono.Android's Java.Lang: the root object of bound types and Java strings, in memory.
using System;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		internal object Value;
		bool _disposed;

		public Object()
		{
		}

		public void Dispose()
		{
			if (_disposed)
				return;
			_disposed = true;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public override string ToString() => Value != null ? Value.ToString() : base.ToString();

		public override bool Equals(object obj) => Value != null && obj is Object o ? Equals(Value, o.Value) : base.Equals(obj);

		public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();

		/// <summary>
		/// An int becomes a plain Object holding it here, whereas Mono.Android wraps it in a
		/// Java.Lang.Integer.
		/// </summary>
		public static implicit operator Object(int value) => new Object { Value = value };

		public static implicit operator Object(string value) => value == null ? null : new String(value);
	}

	public interface ICharSequence
	{
	}

	public sealed class String : Object, ICharSequence
	{
		public String(string value)
		{
			Value = value ?? "";
		}
	}
}
