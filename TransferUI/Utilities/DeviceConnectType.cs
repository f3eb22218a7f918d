namespace TransferUI.Utilities
{
    /// <summary>
    /// The prompt the no-device page shows.
    /// </summary>
    public enum DeviceConnectType
    {
        connecting,
        preparedate,
        loadingview,
        reconnect,
        wifiSwitchUsb,
        usbSwitchWifi
    }
}
