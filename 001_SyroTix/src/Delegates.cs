namespace SyroTix
{
    public enum ConnectionStates
    {
        Disconnected,
        Pending,
        Connected,
        LoggedIn,
        RecData
    }

    /// <summary>
    /// SocketClient reports Progress ("nn%") and Fail; the 004 download dialog tests the DOWNLOAD_*
    /// names, so the short names are aliases of the same values.
    /// </summary>
    public enum FileStatus
    {
        DOWNLOAD_SUCCESS,
        DOWNLOAD_FAIL,
        DOWNLOAD_PENDING,
        Progress = DOWNLOAD_PENDING,
        Fail = DOWNLOAD_FAIL
    }

    public delegate void ConnectionStatus_Delegate(string status);
    public delegate void GatewayInfo_Delegate(string user, string description, string version);
    public delegate void DownloadStatus_Delegate(FileStatus status, string message);
    public delegate void Gateway_Delegate(TGateway gateway);
}
