using SyroTix;


namespace gTools
{
    /// <summary>
    /// Handlers receive the detected SyroTix gateway.
    /// </summary>
    public delegate void DetectedGateway_Delegate(SyroTix.TGateway gateway);
}
