/*
 * Uploads an existing zip file to a server through a login client built in the constructor.
 * SendReport reads the file and calls ErrorReportZip on a thread pool task. Any failure is logged
 * instead of thrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NLog;
using Proxy.Api;
using Proxy.Api.Factory;
using Proxy.Api.Implementation;
using Proxy.Api.Login;
using Proxy.Api.Login.DTO;

namespace ReportsCollector.ReportInfo
{
    public class ReportSenderProcessor : IReportSenderProcessor
    {
        #region Privatein

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private const string MagicGuid = "{00000000-0000-0000-0000-000000000000}";

        private readonly ILoginService _proxyLogin;

        private const string LoginGarsavikPath = "https://login.service.example:10101/";

        #endregion

        #region Public

        public ReportSenderProcessor()
        {
            try
            {
                var factory = new ProxyWrapperCreator();

                // If building the client throws, the error is logged and _proxyLogin stays null,
                // so each later SendReport call fails inside its try block and is only logged.
                _proxyLogin = new LoginClient(factory, LoginGarsavikPath);
            }
            catch (Exception e)
            {
                Log.ErrorException("Problem autorazation for send file to server" + e.Data, e);
            }
        }

        /// <summary>
        /// Being async void, this gives the caller no task to await, so the caller cannot tell when
        /// the upload ends or whether it succeeded.
        /// </summary>
        public async void SendReport(string pathToZip, string userText)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    
                    byte[] zip = File.ReadAllBytes(pathToZip);
                    // The whole file is held in memory and sent in one call, with the Id parsed
                    // from MagicGuid rather than taken from any report.
                    _proxyLogin.ErrorReportZip(new ErrorReportZipDto
                    {
                        Id = Guid.Parse(MagicGuid),
                        Zip = zip,
                    });
                }
                catch (Exception e)
                {
                    Log.ErrorException("Problem where application sending data to server" + e.Data, e);
                }
            });
        }
        #endregion
    }
}
