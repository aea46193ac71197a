namespace MdsApi
{
    /// <summary>
    /// This enum is used by the proxy server to determine if a request received from a client shall
    /// be sent to one or both storage servers.
    /// A value must be set into each request transaction sent to the proxy server. 
    /// For all other API users this is set by the API itself automatically.
    /// These members are not applicable for all message types!
    /// 
    /// If the proxy server is not used one shall always use SendToAnyServer!
    /// </summary>
    public enum SServerRedirection
    {
        SendToAnyServer = 0,
        SendOnlyToPrimaryServer = 1,
        SendOnlyToBackupServer = 2
    }
}
