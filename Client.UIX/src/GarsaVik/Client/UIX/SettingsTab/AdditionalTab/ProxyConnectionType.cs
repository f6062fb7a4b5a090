namespace GarsaVik.Client.UIX.SettingsTab.AdditionalTab
{
    /// <summary>
    /// The kinds of proxy server the additional settings offer.
    /// </summary>
    public enum ProxyConnectionType
    {
        Http,
        Socks4,
        Socks5
    }
}
