// Stand-in for MvvmCross 4 MvvmCross.Platform.Platform: JSON converter and trace contracts.

namespace MvvmCross.Platform.Platform
{
	public interface IMvxJsonConverter
	{
		T DeserializeObject<T>(string inputText);
		string SerializeObject(object toSerialise);
	}

	public enum MvxTraceLevel
	{
		Error
	}

	public interface IMvxTrace
	{
		void Trace(MvxTraceLevel level, string tag, string message);
	}
}
