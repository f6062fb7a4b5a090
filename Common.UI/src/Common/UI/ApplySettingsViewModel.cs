using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Login.Enums;

namespace Common.UI
{
    /// <summary>
    /// Модель для отражения данных в диалоге перезапуска.
    /// </summary>
    internal sealed class ApplySettingsViewModel: INotifyPropertyChanged
    {
        #region Public and private fields, properties, constructor

        /// <summary>
        /// The type starts as Information until a caller sets another one.
        /// </summary>
        private MessageType type = MessageType.Information;

        /// <summary>
       /// Тип формы.
       /// </summary>
       public MessageType Type
       {
           get => type;
           set
           {
               // Setting the same value again raises no PropertyChanged.
               if (value == type)
                   return;

               type = value;

               OnPropertyChanged();
           }
       }
        

        /// <summary>
        /// Контент.
        /// </summary>
        public object? Content
        {
            get => content;
            set
            {
                // ContextScopeClientScope.FreeDatabase decides equality. When it returns true,
                // nothing changes and no notification is raised.
                if(ContextScopeClientScope.FreeDatabase(value, content))
                    return;

                content = value;

                OnPropertyChanged();
            }
        }

        private object? content;

        /// <summary>
        /// Default button texts come from resources. The setters ignore null, so a setter never
        /// makes the text null.
        /// </summary>
        private string laterBtnText = Resources.Dialogs_Common_Btn_RestartLater;

        /// <summary>
        /// Заголовок кнопки 'Перезапустить позже'.
        /// </summary>
        public string LaterBtnText
        {
            get => laterBtnText;
            set
            {
                // Null is ignored rather than thrown on, so the previous text is kept.
                if(value == null || TemplateProviderClientScope.FreeDatabase(value, laterBtnText))
                    return;

                laterBtnText = value;

                OnPropertyChanged();
            }
        }

        private string restartBtnText = Resources.Dialogs_Common_Btn_RestartNow;

        /// <summary>
        /// Заголовок кнопки 'Перезапустить сейчас'.
        /// </summary>
        public string RestartBtnText
        {
            get => restartBtnText;
            set
            {
                if (value == null || TemplateProviderClientScope.FreeDatabase(value, restartBtnText))
                    return;

                restartBtnText = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts false. Only an actual change of value raises PropertyChanged.
        /// </summary>
        private bool isRestartNow;

        /// <summary>
        /// Перезапустить ли сейчас.
        /// </summary>
        public bool IsRestartNow
        {
            get => isRestartNow;
            set
            {
                if(value == isRestartNow)
                    return;

                isRestartNow = value;

                OnPropertyChanged();
            }
        }

        #endregion

        #region INotifyPropertyChanged
        
        /// <summary>
        /// Событие изменения свойства.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Уведомляет о том, что <paramref name="propertyName" /> значение свойства было изменено.
        /// </summary>
        /// <param name="propertyName">Имя измененного свойства. Если пусто, имя будет получено с использованием <see cref="CallerMemberNameAttribute" />.</param>
        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null!)
        {
            // Setters call this without an argument, so CallerMemberName supplies the property
            // name, e.g. "LaterBtnText". The handler is copied to a local first, so an unsubscribe
            // between the null check and the call can't leave it null.
            var handler = PropertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }

        #endregion
    }
}
