namespace rentaLix.Helpers
{
    /// <summary>
    /// The feedback after a scan: a short vibration.
    /// </summary>
    public class SoundVibrateSevice
    {
        public void PlaySoundVibrate()
        {
            Vibration.Vibrate(TimeSpan.FromSeconds(0.2));
        }
    }
}
