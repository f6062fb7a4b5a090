using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml.Linq;
using Common.Tools;
using GarsaVik.Common.Contracts.Client.Global;
using Xunit;

namespace Tests.CommonTools
{
    [ServiceContract]
    public interface IEcho
    {
        [OperationContract]
        string Echo(string text);
    }

    public sealed class EchoService : IEcho
    {
        public string Echo(string text)
        {
            bool login = OperationContext.Current.IncomingMessageHeaders.FindHeader(KnownHeaders.LoginInfo, KnownHeaders.Namespace) >= 0;
            return (login ? "login:" : "anonymous:") + text;
        }
    }

    // Runs in an application domain whose configuration file holds the client endpoint, because the
    // per-call channels read their endpoint from the configuration by name.
    public sealed class EchoCaller : MarshalByRefObject
    {
        public string Call(string text)
        {
            return TradeServiceChannel<IEcho>.FreeDatabase(echo => echo.Echo(text), new LoginInfo());
        }
    }

    // The echo service sends no session id back, so every reply is rejected as a wrong session and
    // the call is retried until the limit; the states of the channels the tries opened are returned.
    public sealed class RejectedSessionCaller : MarshalByRefObject
    {
        public string Call()
        {
            var factory = new ServiceChannelFactory<IEcho>("CombineWSHttpBinding_GarsaVikTradeService");
            factory.ShowPane.Endpoint.Behaviors.Add(new SessionIdInspector(1));
            var channels = new List<ICommunicationObject>();
            try
            {
                factory.Call(echo => { channels.Add((ICommunicationObject)echo); return echo.Echo("ping"); });
            }
            catch (InvalidOperationException)
            {
            }
            return string.Join(",", channels.Select(channel => channel.State));
        }
    }

    public class WcfLoopbackTests
    {
        [Fact]
        public void PerCallChannelCarriesTheLoginHeaderToTheService()
        {
            Assert.Equal("login:ping", InClientDomain((EchoCaller caller) => caller.Call("ping")));
        }

        [Fact]
        public void ChannelsWithARejectedSessionAreClosedBeforeTheRetry()
        {
            Assert.Equal("Closed,Closed,Closed,Closed,Closed", InClientDomain((RejectedSessionCaller caller) => caller.Call()));
        }

        private static TResult InClientDomain<TCaller, TResult>(Func<TCaller, TResult> call)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = new Uri("http://" + listener.LocalEndpoint + "/echo");
            listener.Stop();

            string folder = Path.GetDirectoryName(typeof(EchoCaller).Assembly.Location);
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // The client domain keeps this domain's settings (binding redirects) and gets the endpoint.
            string own = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XDocument settings = File.Exists(own) ? XDocument.Load(own) : new XDocument(new XElement("configuration"));
            settings.Root.Add(XElement.Parse(
                "<system.serviceModel><client>" +
                "<endpoint name=\"CombineWSHttpBinding_GarsaVikTradeService\" address=\"" + address + "\" binding=\"basicHttpBinding\" contract=\"" + typeof(IEcho).FullName + "\" />" +
                "</client></system.serviceModel>"));
            settings.Save(config);

            var host = new ServiceHost(typeof(EchoService), address);
            host.AddServiceEndpoint(typeof(IEcho), new BasicHttpBinding(), "");
            host.Open();
            AppDomain domain = AppDomain.CreateDomain("wcf-client", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = config });
            try
            {
                var caller = (TCaller)domain.CreateInstanceAndUnwrap(typeof(TCaller).Assembly.FullName, typeof(TCaller).FullName);
                return call(caller);
            }
            finally
            {
                AppDomain.Unload(domain);
                host.Close();
                File.Delete(config);
            }
        }
    }
}
