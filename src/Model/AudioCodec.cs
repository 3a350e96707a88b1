namespace rentaLix.Model
{
    /// <summary>
    /// Codec and channel of a recorded hornet sound (TrackingMediaAudio); stored as integers.
    /// </summary>
    public enum AudioCodec
    {
    }

    public enum AudioChannel
    {
    }
}
