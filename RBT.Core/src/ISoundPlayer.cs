/*
 * Contract with one parameterless Play call.
 */
namespace RBT.Core
{
	public interface ISoundPlayer
	{
		void Play();
	}
}
