using System;
using System.ComponentModel.Design;
using System.Windows;
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using Model;
	using Model.Programming;
	using Model.Client.DataAccess;

    /// <summary>
    /// Base view model for a single strategy parameter. It reports value and optimization-flag
    /// edits through Changed.
    /// </summary>
    public abstract class ParameterViewModel : ViewModelBase<Parameter>, IBaseParameter, IDisposable, ICloneable
	{
        #region Fields
        private object _toolTip;
        private bool _isCheckedInOptimization;
        private string _optimizationCheckBoxToolTip;
        #endregion
        /// <summary>
        /// Names of optimization settings used by the derived parameter types.
        /// </summary>
        protected const string OptimizationStartConst = "OptimizationStart";
		protected const string OptimizationIncrementConst = "OptimizationIncrement";

        #region Constructor
        protected ParameterViewModel(Parameter model, bool isUsedInOptimization = false)
			: base(model)
		{
			Name = model.Name;
			Title = model.Name;
			Header = model.Header;
			Postfix = model.Postfix;
			GroupId = model.GroupId;
			IsUsedInOptimization = isUsedInOptimization;

            OptimizationParameters = new OptimizationParameter();
            // The list starts with one empty optimization entry, so derived types can assume at
            // least one element.
            OptimizationParametersList = new List<OptimizationParameter> { new OptimizationParameter()};

            PropertyChanged += ParameterViewModelPropertyChanged;
		}
        #endregion

        #region Properties
        public string Name { get; private set; }

        public string Title { get; private set; }

        public string Header { get; private set; }
        
        public string Postfix { get; private set; }

        public string GroupId { get; private set; }

        public object ToolTip
        {
           get
                {
                return _toolTip;
            }

            set
                {
                // The notification is skipped when the value is equal to the current one.
                if (Equals(value, _toolTip))
					{
                    return;
                }

                _toolTip = value;
                OnPropertyChanged("ToolTip");
			}
        }
        public bool IsUsedInOptimization { get; protected set; }

        public bool IsCheckedInOptimization
        {
            get
            {
                return _isCheckedInOptimization;
            }
            set
            {
                // Fires Changed on every assignment, even if the value is the same.
                _isCheckedInOptimization = value;
                OnPropertyChanged("IsCheckedInOptimization");
                OnChanged();
            }
        }
        public string OptimizationCheckBoxToolTip
        {
            get
                {
                return _optimizationCheckBoxToolTip;
            }
            set
                {
                _optimizationCheckBoxToolTip = value;
                OnPropertyChanged("OptimizationCheckBoxToolTip");
            }
        }

        public List<OptimizationParameter> OptimizationParametersList { get; set; }

        public OptimizationParameter OptimizationParameters { get; set; }

        public event EventHandler Changed;
        #endregion

        #region Methods
        /// <summary>
        /// Вызывается при инициализации и когда извне изменили значения с внешнего источника
        /// </summary>
        /// <param name="value">Значение</param>
        public virtual void InitValue(object value) 
        { }

        /// <summary>
        /// Инициализирует параметры оптимизации
        /// </summary>
        /// <param name="parameter">Параметр</param>
        protected virtual void InitializeOptimizationParameters(Parameter parameter) 
        { }

        /// <summary>
        /// Синхронизирует настройки параметров оптимизации. Имена и тип параметров должны совпадать
        /// </summary>
        /// <param name="parameter">Параметр, внутренности которого будут копироваться</param>
        public virtual void SynchronizeOptimizationParameters(ParameterViewModel parameter) 
        { }

		/// <summary>
		/// Устанавливает состояние параметра
		/// </summary>
		/// <param name="state">Состояние параметра</param>
		public virtual void SetState(ParameterState state)
		{ }

		/// <summary>
		/// Возвращает все состояния параметра, которые нужно проверить в данном состоянии оптимизации
		/// </summary>
		/// <returns>Все состояния параметра, которые нужно проверить</returns>
        internal virtual object[] GetStatesForOptimization() { return null; }

		/// <summary>
		/// Возвращает количество всех состояний параметра
		/// </summary>
		/// <returns>Количество всех состояний параметра</returns>
        internal virtual int GetStatesCount() { return 1; }

		/// <summary>
		/// Проверяет можно ли уменьшить шаг оптимизации
		/// </summary>
		/// <returns>Можно ли уменьшить шаг оптимизации</returns>
        public virtual bool CanBeIncreased() { return false; }
		
		/// <summary>
		/// Пытается уменьшить шаг оптимизации
		/// </summary>
        public virtual void IncrementOptimizationParameter() {}


        public virtual void ToDefaultSettings()
        {
            InitValue(Model.DefaultValue);
        }

        /// <summary>
        /// Устанавливает значение
        /// </summary>
        /// <param name="value">Значение</param>
        protected void SetValue(object value)
	    {
			Model.Value = value;
            OnChanged();
        }

        private void OnChanged()
		{
			if (Changed != null)
			{
                Changed(this, EventArgs.Empty);
			}
		}

        protected virtual void ParameterViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{            
		}
        /// <summary>
        /// Unsubscribes the handler attached in the constructor.
        /// </summary>
        protected override void OnDispose()
    {
            PropertyChanged -= ParameterViewModelPropertyChanged;
        }

        /// <summary>
        /// The clone is shallow: it shares the model, both optimization objects and the Changed
        /// subscribers with the original. Its own PropertyChanged handler is never hooked again.
        /// </summary>
        public object Clone()
		{
			return MemberwiseClone();
		}
        #endregion
    }
}
