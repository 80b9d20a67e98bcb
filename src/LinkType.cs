namespace Garretor.Dispenser.Enums
{
    /// <summary>
    /// The kind of a link wait, stored as int. The hourly chart reads UpStream and DownStream;
    /// the standby log reads CurrentLinkWait as upstream and PreLinkWait as downstream.
    /// </summary>
    public enum LinkType
    {
        UpStream,
        DownStream,
        CurrentLinkWait,
        PreLinkWait
    }
}
