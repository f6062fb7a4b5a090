using System;
using System.ComponentModel.Composition;
using System.Configuration;
using Model.Client;

namespace Client.Loader
{
    /// <summary>
    /// The web pages the terminal links to (registration, the account's login page, the news),
    /// read from the appSettings of the terminal's configuration file as the program settings are.
    /// A page whose address is left empty there is null.
    /// </summary>
    [Export(typeof(IWebPageAddresses))]
    internal sealed class WebPageAddresses : IWebPageAddresses
    {
        public Uri Registration
        {
            get { return ReadAddress("RegistrationUrl"); }
        }

        public Uri Login
        {
            get { return ReadAddress("LoginUrl"); }
        }

        public Uri News
        {
            get { return ReadAddress("NewsUrl"); }
        }

        private static Uri ReadAddress(string key)
        {
            var address = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(address) ? null : new Uri(address);
        }
    }
}
