/*
 * Settings holding a user id, which is empty rather than null after construction, and a pro flag.
 */
using MvvmCross.Plugins.Messenger;

namespace Ralsavik.Core
{
    public class UserSettings
    {
        public string UserId { get; set; }
        public bool IsPro { get; set; }

        public UserSettings()
        {
            this.UserId = "";
        }
    }
}
