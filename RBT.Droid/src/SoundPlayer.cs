using Android.App;
using Android.Media;
using RBT.Core;

namespace RBT.Droid
{
    /// <summary>
    /// Plays the ping cue at each workout phase change.
    /// </summary>
    public class SoundPlayer : ISoundPlayer
    {
        public void Play()
        {
            var player = MediaPlayer.Create(Application.Context, Resource.Raw.ping);
            player.Completion += (sender, e) => player.Release();
            player.Start();
        }
    }
}
