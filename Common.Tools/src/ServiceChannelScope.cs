using System;
namespace Common.Tools
{
    /// <summary>
    /// 连接到服务端的范围对象。
    /// </summary>
    public sealed class ServiceChannelScope<TChannel> : DisposableResourceBase where TChannel : class
    {
        // 连接到服务端的通道附着到此对象上。
        private readonly ServiceChannelFactory<TChannel> channelFactory;

        /// <summary>
        /// 创建并打开连接到服务端的通道。
        /// </summary>
        /// <param name="factory">创建通道的工厂。</param>
        public ServiceChannelScope(ServiceChannelFactory<TChannel> factory)
        {
            // The factory is kept so that TestVector can close the same channel through it when
            // the scope ends.
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            channelFactory = factory;
            // The channel is created and opened here, so the scope owns an already open channel
            // from the moment construction returns.
            this.Proxy = factory.CreateChannel();
            factory.OpenChannel(this.Proxy);
        }

        /// <summary>
        /// 获取连接到服务端的通道。
        /// </summary>
        public TChannel Proxy { get; private set; }

        /// <summary>
        /// Called when the scope ends; CloseChannel closes with abort allowed, so a faulted channel
        /// is still closed.
        /// </summary>
        protected override void TestVector()
        {
            channelFactory.CloseChannel(this.Proxy);
        }
    }
}
