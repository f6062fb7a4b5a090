namespace GarsaVik.Client.Contracts.Chart.Styles
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class BaseStyle
    {
        private Guid id;

        public BaseStyle()
        {
            OnModified();
        }

        public Guid Id { get { return id; } private set { id = value; } }

        protected void OnModified()
        {
            Id = global::Client.Contracts.RegistryManager.FreeDatabase();
        }
    }
}
