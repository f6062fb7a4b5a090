/*
 * Edits the list of levels attached to an indicator. The owner supplies two callbacks that add a
 * level to the model side or remove one from it. Each change made here first calls the matching
 * callback and then updates the Levels collection of view models, which keeps the two in step.
 * Copies of the default levels are taken at construction, and ToDefaultSettings uses them to
 * replace every current level with fresh copies of the defaults.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Windows.Input;

	using global::Common.UI;
	using Model.Programming.Indicators;
	using ProgramManagement.Indicators;


	public sealed class LevelsParameter : ViewModelBase, IBaseParameter, IDisposable
	{

		/// <summary>
		/// Owner-supplied callbacks; additions and removals reach the model side only through them.
		/// </summary>
		private readonly Action<IndicatorLevel> _addLevel;
		private readonly Action<IndicatorLevel> _removeLevel;
		private readonly ObservableCollection<IndicatorLevelViewModel> _levels = new ObservableCollection<IndicatorLevelViewModel>();
		/// <summary>
		/// Holds copies, so later edits to the passed-in default objects cannot change what
		/// ToDefaultSettings restores.
		/// </summary>
		private readonly List<IndicatorLevel> _defaultLevels = new List<IndicatorLevel>();
		private ICommand _addLevelCommand;
		private ICommand _deleteLevelCommand;
		private IndicatorLevelViewModel _selectedParametersLevel;


		public LevelsParameter(IEnumerable<IndicatorLevel> defaultLevels, IEnumerable<IndicatorLevel> levels, Action<IndicatorLevel> addLevel, Action<IndicatorLevel> removeLevel)
			: base()
		{
			_addLevel = addLevel;
			_removeLevel = removeLevel;

			InitDefaultLevels(defaultLevels);

			FillLevels(levels);
		}

		#region Публичные свойства

		public ObservableCollection<IndicatorLevelViewModel> Levels
		{
			get { return _levels; }
		}

		public IndicatorLevelViewModel SelectedParametersLevel
		{
			get { return _selectedParametersLevel; }
			set
			{
				_selectedParametersLevel = value;
				OnPropertyChanged("SelectedParametersLevel");
			}
		}

		#endregion


		#region Комманды

		public ICommand AddLevelCommand
		{
			get { return _addLevelCommand ?? (_addLevelCommand = new DelegateCommand(AddLevelCommandExecute)); }
		}

		private void AddLevelCommandExecute()
		{
			var level = new IndicatorLevel();
			_addLevel(level);
			var viewModel = new IndicatorLevelViewModel(level);
			Levels.Add(viewModel);
		}

		public ICommand DeleteLevelCommand
		{
			// CanExecute is false while no level is selected, which keeps
			// DeleteLevelCommandExecute from reading a null selection.
			get { return _deleteLevelCommand ?? (_deleteLevelCommand = new DelegateCommand(DeleteLevelCommandExecute, () => SelectedParametersLevel != null)); }
		}

		private void DeleteLevelCommandExecute()
		{
			_removeLevel(SelectedParametersLevel.Model);
			Levels.Remove(SelectedParametersLevel);
		}
		#endregion


		#region Методы имплементации IBaseParameter

		public string Name
		{
			// Name, Title and InitValue throw NotSupportedException, so callers must not treat
			// this as a named parameter or one that takes an initial value.
			get { throw new NotSupportedException(); }
		}

		public string Title
		{
			get { throw new NotSupportedException(); }
		}

		public void InitValue(object value)
		{
			throw new NotSupportedException();
		}

		public void ToDefaultSettings()
		{
			// Iterates over a copy, because removing items from Levels while enumerating it would
			// throw.
			var list = new List<IndicatorLevelViewModel>(Levels);
			foreach (var x in list)
			{
				_removeLevel(x.Model);
				Levels.Remove(x);
			}
			foreach (var x in _defaultLevels)
			{
				// Fresh objects are made so that the stored defaults are never handed to the owner
				// or edited.
				var l = new IndicatorLevel() { Name = x.Name, Value = x.Value };
				_addLevel(l);
				Levels.Add(new IndicatorLevelViewModel(l));
			}
		}
		public void IncrementOptimizationParameter()
		{ }

		#endregion


		#region Вспомогательные методы

		private void FillLevels(IEnumerable<IndicatorLevel> levels)
		{
			foreach (var x in levels)
			{
				var level = new IndicatorLevelViewModel(x);
				_levels.Add(level);
			}
		}

		private void InitDefaultLevels(IEnumerable<IndicatorLevel> defaultLevels)
		{
			foreach (var x in defaultLevels)
			{
				_defaultLevels.Add(new IndicatorLevel(x.Name, x.Value));
			}
		}
		protected override void OnDispose()
		{
			base.OnDispose();
			// Only the view models are disposed and cleared here; the removal callback is not
			// called.
			foreach (var x in _levels)
			{
				x.Dispose();
			}
			_levels.Clear();
		}

		#endregion
	}
}
