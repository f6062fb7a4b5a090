/*
 * Holds an identifier, a name and an address that are fixed once constructed, because every setter
 * is private and only the constructor calls them; ToString turns the two text fields into display
 * text.
 */
namespace Common.UI
{
    using System;

    public sealed class AddressItem
    {
        private Guid id;
        private string name;
        private string address;

        public AddressItem(Guid id, string name, string address)
        {
            this.ID = id;
            this.Name = name;
            this.Adress = address;
        }

        public Guid ID
        {
            get
            {
                return this.id;
            }
            private set
            {
                this.id = value;
            }
        }

        public string Adress
        {
            get
            {
                return this.address;
            }
            private set
            {
                this.address = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            private set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Passes Name, a fixed value fetched by number, and Adress to a helper and returns
        /// whatever that helper builds from them.
        /// </summary>
        public override string ToString()
        {
            return MenuItemResolverClientScope.FreeDatabase(this.Name, ControlOptionsClientScope.FreeDatabase(19508), this.Adress);
        }
    }
}
