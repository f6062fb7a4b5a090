using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using RestSharp;

namespace GarsaVik.Client.Infrastructure
{
    /// <summary>
    /// Sends the client's error log to the error log server, as JSON.
    /// </summary>
    public sealed class ErrorLogSender
    {
        private readonly string address;

        public ErrorLogSender(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// The returned task is started; a reply other than 200 faults it with a WebException whose
        /// message is the reply's body, as the other servers' calls do.
        /// </summary>
        public Task SendLog(string version, string message, string exception)
        {
            return Task.Factory.StartNew(() =>
            {
                var request = new RestRequest(Method.POST) { RequestFormat = DataFormat.Json };
                request.AddJsonBody(new { Version = version, Message = message, Exception = exception });
                IRestResponse response = new RestClient(address).Execute(request);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new WebException(response.Content ?? ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture));
                }
            });
        }
    }
}
