/*
 * Forget takes a task and returns at once without awaiting or observing it.
 */
using System.Threading.Tasks;

namespace Ralsavik.Core
{
	public static class TaskExtensions
    {
        public static void Forget(this Task task)
        {

        }

	}
}
