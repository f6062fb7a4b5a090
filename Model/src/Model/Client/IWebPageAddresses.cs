using System;

namespace Model.Client
{
    /// <summary>
    /// The web pages the terminal links to: registration, the account's login page and the news.
    /// </summary>
    public interface IWebPageAddresses
    {
        Uri Registration { get; }

        Uri Login { get; }

        Uri News { get; }
    }
}
