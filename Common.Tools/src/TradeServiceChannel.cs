/*
 * Wraps a single call to a service contract. Each overload creates a channel, runs the caller's
 * delegate on it, and closes it through ConnectionDictionaryClientScope on success; if the
 * delegate or the close throws, the channel goes to PathFactoryClientScope. The two plain
 * overloads share one static factory for each TChannel. The two LoginInfo overloads build their
 * own factory, attach a LoginInfoHeaderInspector, and close or abort that factory along with the
 * channel.
 */
namespace Common.Tools
{
    using System;
    using System.ServiceModel;
    using GarsaVik.Common.Contracts.Client;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Tools.WCF;
    public sealed class TradeServiceChannel<TChannel>
    {
        /// <summary>
        /// Built once for each closed TChannel type and never closed here. A bad endpoint
        /// configuration name shows up as a type initialization failure the first time the class is
        /// used.
        /// </summary>
        private static readonly ChannelFactory<TChannel> FactoryMethod = new ChannelFactory<TChannel>("CombineWSHttpBinding_GarsaVikTradeService");

        public static void FreeDatabase(Action<TChannel> action)
        {
            // The new channel goes through DeploymentManagerClientScope.FreeComponent, and the
            // result is cast back to TChannel for the delegate.
            var channelMethod = DeploymentManagerClientScope.FreeComponent(TradeServiceChannel<TChannel>.FactoryMethod.CreateChannel());
            var channelClosed = false;
            try
            {
                action((TChannel)channelMethod);
                ConnectionDictionaryClientScope.FreeDatabase(channelMethod);
                // The flag is set only after the close call returns, so an exception from either
                // the delegate or the close sends the finally block down the
                // PathFactoryClientScope path.
                channelClosed = true;
            }
            finally
            {
                if (!channelClosed)
                {
                    PathFactoryClientScope.FreeDatabase(channelMethod);
                }
            }
        }

        public static TResult FreeDatabase<TResult>(Func<TChannel, TResult> function)
        {
            var channelMethod = DeploymentManagerClientScope.FreeComponent(TradeServiceChannel<TChannel>.FactoryMethod.CreateChannel());
            var channelClosed = false;
            try
            {
                // The result is held in a local so that the channel is closed before it is
                // returned. If anything throws, the return is skipped and the finally block does
                // the cleanup.
                var result = function((TChannel)channelMethod);
                ConnectionDictionaryClientScope.FreeDatabase(channelMethod);
                channelClosed = true;
                return result;
            }
            finally
            {
                if (!channelClosed)
                {
                    PathFactoryClientScope.FreeDatabase(channelMethod);
                }
            }
        }

        public static void FreeDatabase(Action<TChannel> action, LoginInfo loginInfo)
        {
            // A new factory for each call keeps the login inspector off the channels made by the
            // shared static factory.
            var factory = new ChannelFactory<TChannel>("CombineWSHttpBinding_GarsaVikTradeService");
            // The inspector is attached through this helper chain before CreateChannel.
            // CreateChannel opens the factory, and behaviors added after a factory has opened are
            // not applied.
            DeploymentEditorClientScope.FreeDatabase(ActivityDictionaryClientScope.FreeDatabase(ComponentHelperClientScope.FreeDatabase(factory)), new LoginInfoHeaderInspector(loginInfo));
            var channelMethod = DeploymentManagerClientScope.FreeComponent(factory.CreateChannel());
            var channelClosed = false;
            try
            {
                action((TChannel)channelMethod);
                ConnectionDictionaryClientScope.FreeDatabase(channelMethod);
                channelClosed = true;
            }
            finally
            {
                if (!channelClosed)
                {
                    PathFactoryClientScope.FreeDatabase(channelMethod);
                    // On failure the per-call factory is aborted as well, and on success it is
                    // closed, so no factory outlives the call.
                    factory.Abort();
                }
                else
                {
                    factory.Close();
                }
            }
        }

        public static TResult FreeDatabase<TResult>(Func<TChannel, TResult> function, LoginInfo loginInfo)
        {
            // Follows the same sequence as the action overload above. The function's result is
            // returned only after the channel close has succeeded, and the factory is closed in
            // the finally block.
            var factory = new ChannelFactory<TChannel>("CombineWSHttpBinding_GarsaVikTradeService");
            DeploymentEditorClientScope.FreeDatabase(ActivityDictionaryClientScope.FreeDatabase(ComponentHelperClientScope.FreeDatabase(factory)), new LoginInfoHeaderInspector(loginInfo));
            var channelMethod = DeploymentManagerClientScope.FreeComponent(factory.CreateChannel());
            var channelClosed = false;
            try
            {
                var result = function((TChannel)channelMethod);
                ConnectionDictionaryClientScope.FreeDatabase(channelMethod);
                channelClosed = true;
                return result;
            }
            finally
            {
                if (!channelClosed)
                {
                    PathFactoryClientScope.FreeDatabase(channelMethod);
                    factory.Abort();
                }
                else
                {
                    factory.Close();
                }
            }
        }
    }
}
