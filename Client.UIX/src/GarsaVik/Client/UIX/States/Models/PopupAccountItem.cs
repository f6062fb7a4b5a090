using System;
using System.Windows.Input;
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// Represents an account in the popup menu.
    /// </summary>
    internal class PopupAccountItem : Client.ViewModel.ViewModelBase
    {
        /// <summary>
        /// The command and its parameter are the only members that change after construction. The
        /// other fields are set once by the constructor.
        /// </summary>
        private object m_CommandParameter;
        private Guid m_Id;
        private bool m_IsDealer;
        private readonly string m_AccountName;
        private readonly AccountCategory m_AccountType;
        private ICommand m_Command;

        /// <summary>
        /// Creates a new object of type <see cref="PopupAccountItem"/>.
        /// </summary>
        /// <param name="id">The account id.</param>
        /// <param name="accountName">The account name.</param>
        /// <param name="accountType">The account type.</param>
        /// <param name="isDealer">If the account is a dealer account.</param>
        public PopupAccountItem(Guid id, string accountName, AccountCategory accountType, Boolean isDealer)
        {
            m_Id = id;
            m_AccountName = accountName;
            m_AccountType = accountType;
            m_IsDealer = isDealer;
        }

        public AccountCategory AccountType
        {
            get { return m_AccountType; }
        }

        /// <summary>
        /// Gets the account id.
        /// </summary>
        public Guid Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Gets the account name.
        /// </summary>
        public string AccountName
        {
            get { return m_AccountName; }
        }

        public Boolean IsDealer
        {
            get { return m_IsDealer; }
        }

        /// <summary>
        /// Gets/sets the command.
        /// </summary>
        public ICommand Command
        {
            get { return m_Command; }
            set
            {
                // Raises the change notice on every set, even when the same command is assigned
                // again.
                m_Command = value;
                OnPropertyChanged("Command");
            }
        }

        /// <summary>
        /// Gets/sets the command parameter.
        /// </summary>
        public object CommandParameter
        {
            get { return m_CommandParameter; }
            set
            {
                m_CommandParameter = value;
                OnPropertyChanged("CommandParameter");
            }
        }

        /// <summary>
        /// Gets if the given object is an account item with the same account name.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equality rests only on AccountName, compared with the case-sensitive string
            // operator. Id, AccountType, IsDealer and the command are ignored, so two accounts
            // sharing a name count as one item.
            PopupAccountItem other = obj as PopupAccountItem;
            return other != null && other.AccountName == AccountName;
        }
    }
}
