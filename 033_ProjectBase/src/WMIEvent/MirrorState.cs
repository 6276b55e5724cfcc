namespace ProjectBase.WMIEvent
{
    /// <summary>
    /// The database mirroring states of the WMI DATABASE_MIRRORING_STATE_CHANGE event, by their
    /// codes 0-13.
    /// </summary>
    public enum MirrorState
    {
        NullNotification = 0,
        SynchronizedPrincipalWitness = 1,
        SynchronizedPrincipalNoWitness = 2,
        SynchronizedMirrrorWitness = 3,
        SynchronizedMirrorNoWitness = 4,
        PrincipalConnectionLost = 5,
        MirrorConnectionLost = 6,
        ManualFailover = 7,
        AutomaticFailover = 8,
        MirroringSuspended = 9,
        NoQuorum = 10,
        SynchronizingMirror = 11,
        PrincipalExposed = 12,
        SynchonizingPrincipal = 13
    }
}
