/*
 * Plays a short sound resource on the music stream unless quiet mode is on, and the player
 * releases itself once playback ends.
 */
using Android.Content;
using Android.Media;

namespace SmartSCAN
{
    public class PlaySound
    {
        public static void PlayNotification(Context context, int resid, bool vibrate = false)
        {
            if (Database.Instance.QuietMode)
            {
                return;
            }

            using (var mgr = (AudioManager)context.GetSystemService(Context.AudioService))
            {
                var mp = MediaPlayer.Create(context, resid);
                // The method returns while the sound is still playing, so the player is freed in
                // its Completion handler rather than by the using block.
                mp.Completion += (object sender, System.EventArgs e) =>
                {
                    mp.Release();
                    mp.Dispose();
                };
                mp.SetAudioStreamType(Android.Media.Stream.Music);
                mp.Start();
            }
        }
    }
}
