namespace SendReport.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resource.resx, the texts of the sender's windows.
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("SendReport.Resources.Resource", typeof(Resource).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string ApplicationRunningErrorMessage { get { return ResourceManager.GetString("ApplicationRunningErrorMessage", Culture); } }
        public static string BtnContinue { get { return ResourceManager.GetString("BtnContinue", Culture); } }
        public static string CacheMemoryWillBeCleared { get { return ResourceManager.GetString("CacheMemoryWillBeCleared", Culture); } }
        public static string Close { get { return ResourceManager.GetString("Close", Culture); } }
        public static string ErrorTitle { get { return ResourceManager.GetString("ErrorTitle", Culture); } }
        public static string InformationWindowTitle { get { return ResourceManager.GetString("InformationWindowTitle", Culture); } }
        public static string IpExceededError { get { return ResourceManager.GetString("IpExceededError", Culture); } }
        public static string MessageNoTSending { get { return ResourceManager.GetString("MessageNoTSending", Culture); } }
        public static string PluginMain_MessageApplicationAlreadyStarted { get { return ResourceManager.GetString("PluginMain_MessageApplicationAlreadyStarted", Culture); } }
        public static string ProgressText { get { return ResourceManager.GetString("ProgressText", Culture); } }
        public static string ProgressTextFinished { get { return ResourceManager.GetString("ProgressTextFinished", Culture); } }
        public static string TestConnectionStatus_OK { get { return ResourceManager.GetString("TestConnectionStatus_OK", Culture); } }
        public static string TexBoxFedbackTextInvalidEmail { get { return ResourceManager.GetString("TexBoxFedbackTextInvalidEmail", Culture); } }
        public static string TexBoxFedbackTextInvalidEmailId { get { return ResourceManager.GetString("TexBoxFedbackTextInvalidEmailId", Culture); } }
        public static string TexBoxFedbackTextInvalidEmailPhone { get { return ResourceManager.GetString("TexBoxFedbackTextInvalidEmailPhone", Culture); } }
        public static string ThanksForInformation { get { return ResourceManager.GetString("ThanksForInformation", Culture); } }
        public static string WarningTitle { get { return ResourceManager.GetString("WarningTitle", Culture); } }
    }
}
