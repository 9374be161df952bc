namespace SmartSCAN
{
    /// <summary>
    /// Constants of the inbound (arrival) scan screens.
    /// </summary>
    public static class InboundConsts
    {
        public const int TICKS_MILLISECONDS_5_SECS = 5000;
    }
}
