/*
 * Keeps process-wide client settings: an exe configuration opened when the instance is built, a
 * server address and a connection identifier. Callers use the shared Instance, read the common
 * section and proxy URL from the current Configuration, and may replace that Configuration at any
 * time.
 */
using System;
using System.Configuration;

using NLog;

using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Tools.Configuration;

namespace Common.Tools
{
    public sealed class AuthorizationContext
    {
        private long connectionID;
        private string serverIP;
        /// <summary>
        /// Opened from the running executable's config file when the instance is constructed, and
        /// replaced only through the Configuration setter.
        /// </summary>
        private Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        public AuthorizationContext() {}

        private readonly static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Lazy&lt;T&gt; creates the shared instance on first access through the public
        /// parameterless constructor, using its default thread-safe initialization.
        /// </summary>
        private static readonly Lazy<AuthorizationContext> instance = new Lazy<AuthorizationContext>();

        public CommonConfigurationSection CommonSection
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The "as" cast gives null when the section is missing or is not a
                // CommonConfigurationSection, so callers must check the result.
                return Configuration.GetSection("GarsaVikCommonSectionGroup/GarsaVikCommonSection") as CommonConfigurationSection;
            }
        }

        public static AuthorizationContext Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return instance.Value; }
        }

        public Configuration Configuration
        {
            get { return configuration; }
            set
            {
                // Rejecting null means CommonSection and ProxyUrl always have a configuration to
                // read.
                if (value == null)
                {
                    throw new ArgumentNullException("This is not allowed to passs configuration with a 'null' value");
                }
                // atomic assignment
                Configuration v = System.Threading.Interlocked.Exchange<Configuration>(ref configuration, value);
            }
        }

        public void Login(int sessionID, LoginInfo loginInfo)
        {
            // atomic assignment
            long v = System.Threading.Interlocked.Exchange(ref connectionID, 0);
        }

        public void Login(LoginInfo loginInfo)
        {
            // atomic assignment
            long v = System.Threading.Interlocked.Exchange(ref this.connectionID, 0);
        }

        public string ServerIP
        {
            get { return serverIP; }
            set { serverIP = value; }
        }

        public string ProxyUrl
        {
            // Throws when the ProxyURL key is absent, because the indexer then yields null.
            get { return Configuration.AppSettings.Settings["ProxyURL"].Value; }
        }
    }
}
