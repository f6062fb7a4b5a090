/*
 * Builds an error report for an exception and sends it through a login service that must first be
 * registered with SetLoginService. The report text joins the class name with OS, monitor,
 * processor, video and memory details and the optional message, separated by '!', and the
 * exception itself is passed alongside.
 */
using Model.Client;
using Client.Infrastructure;

namespace GarsaVik.Client.Infrastructure
{
    public sealed class FakeErrorSender
    {
        private static IClientLoginService loginService;

        public static void SetLoginService(IClientLoginService loginService)
        {
            // Only the first non-null service is kept; nulls and later calls are ignored.
            if (loginService != null && FakeErrorSender.loginService == null)
            {
                FakeErrorSender.loginService = loginService;
            }
        }

        public static void SendFakeError(ExceptionEventArgs e, string className)
        {
            // Until a service is registered, reports are silently dropped.
            if (loginService == null)
                return;

            // The event's message is added only when it is non-empty, so the text never ends with
            // an empty field.
            var result = loginService.SendErrorReport(string.Format("Client exception on: {0}",
                                                                    className) +
                                                      "!" + Diagnostics.GetOsInfo() +
                                                      "!" + Diagnostics.GetMonitorInfo() +
                                                      "!" + Diagnostics.GetProcessorInfo() +
                                                      "!" + Diagnostics.GetVideoInfo() +
                                                      "!" + Diagnostics.GetMemoryInfo() +
                                                      (string.IsNullOrEmpty(e.Message) ? "" : "!" + e.Message),
                                                      e.Exception);
        }
    }
}
