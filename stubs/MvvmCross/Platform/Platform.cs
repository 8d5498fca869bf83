// Stand-in for MvvmCross 4 MvvmCross.Platform.Platform: JSON converter and trace contracts.
using System;

namespace MvvmCross.Platform.Platform
{
	public interface IMvxJsonConverter
	{
		T DeserializeObject<T>(string inputText);
		string SerializeObject(object toSerialise);
	}

	public enum MvxTraceLevel
	{
		Diagnostic,
		Warning,
		Error
	}

	public interface IMvxTrace
	{
		void Trace(MvxTraceLevel level, string tag, Func<string> message);
		void Trace(MvxTraceLevel level, string tag, string message);
		void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
	}
}
