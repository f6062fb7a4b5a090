namespace Client.Contracts
{
    using System;

    public sealed class ActivityStream
    {
        public ActivityStream()
        {
        }

        public Guid Id { get; set; }

        public string TypeName { get; set; }

        public string Data { get; set; }

        public int Order { get; set; }
    }
}
