using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace Common.UI
{
    /// <summary>
    /// Обёртка над <see cref="NotifyDataErrorInfoHelper"/> для создания валидаторов свойств в моделях представлений.
    /// </summary>
    internal abstract class BaseModalWindowVM: INotifyDataErrorInfo, INotifyPropertyChanged
    {
       /// <summary>
        /// Контейнер ошибок.
        /// </summary>
        protected readonly NotifyDataErrorInfoHelper Validator = new NotifyDataErrorInfoHelper();

        /// <summary>
        /// The names the view models deriving from this one use for Validator, OnErrorsChanged and
        /// OnPropertyChanged.
        /// </summary>
        protected NotifyDataErrorInfoHelper errors => Validator;

        protected void RaiseErrorsChanged(string propertyName) => OnErrorsChanged(propertyName);

        protected void NotifyOfPropertyChange(string propertyName) => OnPropertyChanged(propertyName);
        
        /// <summary>
        /// Возвращает ошибки для <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">Имя валидируемого свойства.</param>
        /// <returns>Ошибки.</returns>
        public IEnumerable? GetErrors(string propertyName) => Validator.GetErrors(propertyName);

        /// <summary>
        /// Присутствуют ли ошибки.
        /// </summary>
        public bool HasErrors => Validator.HasErrors;

        #region INotifyDataErrorInfo
        
        /// <summary>
        /// Событие добавления или удаления ошибки в <see cref="Validator"/>
        /// для привязок в <see cref="Window"/> или <see cref="UserControl"/>.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        /// <summary>
        /// Уведомляет привязки о валидаторе свойства.
        /// </summary>
        /// <param name="propertyName">Название свойства.</param>
        protected void OnErrorsChanged([CallerMemberName] string? propertyName = null)
        {
            // The property notification below fires only when ErrorsChanged has subscribers. With
            // none, neither event is raised.
            if(ErrorsChanged != null)
            {
                // When propertyName is omitted, it is the caller's member name, so a validating
                // setter reports its own property.
                PartitionContextClientScope.FreeDatabase(ErrorsChanged, this, FunctionInfoClientScope.FreeDatabase(propertyName));
                // After the errors event, a property change is raised with the name that
                // ControlOptionsClientScope.FreeDatabase returns for 20141, not with propertyName.
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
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
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }
        #endregion
    }
}
