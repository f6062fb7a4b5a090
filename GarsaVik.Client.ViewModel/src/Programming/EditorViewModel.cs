/*
 * Holds what a source editor binds to for one program source file: editor commands assigned from
 * outside, a line and column position, two change flags and a read-only flag taken from the model.
 * Each setter stores its value and raises PropertyChanged with the property's name, so bound views
 * refresh. Saving is not done here but handed to the programming context passed in at
 * construction.
 */
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.LayoutControls.Properties;

namespace GarsaVik.Client.ViewModel.Programming {
	using Model = global::Model.Client.ProgramSourceFile;

	public sealed class EditorViewModel : ViewModelBase<Model> {
		private readonly IProgrammingContext _programmingContext;

		private ICommand _cutCommand;
		private ICommand _copyCommand;
		private ICommand _pasteCommand;
		private int _line;
		private int _column;
		private ICommand _undoCommand;
		private ICommand _redoCommand;
		private ICommand _selectAllCommand;
		private ICommand _replaceAllCommand;
		private ICommand _replaceCommand;
		private ICommand _findCommand;
		private bool _hasChangesAfterCompilation;
		private bool _hasChangesAfterSaving;

		/// <summary>
		/// The context may be null; SaveChanges checks for that before using it.
		/// </summary>
		public EditorViewModel(Model model, IProgrammingContext programmingContext) : base(model) {
			_programmingContext = programmingContext;
		}

		/// <summary>
		/// Undo, Redo, Cut, Copy, Paste and SelectAll skip notification when the same command
		/// instance is assigned again.
		/// </summary>
		public ICommand UndoCommand {
			get { return _undoCommand; }
			set {
				if (_undoCommand == value) return;
				_undoCommand = value;
				OnPropertyChanged("UndoCommand");
			}
		}

		public ICommand RedoCommand {
			get { return _redoCommand; }
			set {
				if (_redoCommand == value) return;
				_redoCommand = value;
				OnPropertyChanged("RedoCommand");
			}
		}

		public ICommand CutCommand {
			get { return _cutCommand; }
			set {
				if (_cutCommand == value) return;
				_cutCommand = value;
				OnPropertyChanged("CutCommand");
			}
		}

		public ICommand CopyCommand {
			get { return _copyCommand; }
			set {
				if (_copyCommand == value) return;
				_copyCommand = value;
				OnPropertyChanged("CopyCommand");
			}
		}

		public ICommand PasteCommand {
			get { return _pasteCommand; }
			set {
				if (_pasteCommand == value) return;
				_pasteCommand = value;
				OnPropertyChanged("PasteCommand");
			}
		}

		/// <summary>
		/// Unlike the clipboard and undo commands, the find and replace setters raise
		/// PropertyChanged on every assignment, even when the instance is unchanged.
		/// </summary>
		public ICommand FindCommand {
			get { return _findCommand; }
			set {
				_findCommand = value;
				OnPropertyChanged("FindCommand");
			}
		}

		public ICommand ReplaceCommand {
			get { return _replaceCommand; }
			set {
				_replaceCommand = value;
				OnPropertyChanged("ReplaceCommand");
			}
		}

		public ICommand ReplaceAllCommand {
			get { return _replaceAllCommand; }
			set {
				_replaceAllCommand = value;
				OnPropertyChanged("ReplaceAllCommand");
			}
		}

		public ICommand SelectAllCommand {
			get { return _selectAllCommand; }
			set {
				if (_selectAllCommand == value) return;
				_selectAllCommand = value;
				OnPropertyChanged("SelectAllCommand");
			}
		}

		/// <summary>
		/// Runs the context's save command only when the context and the command exist and
		/// CanExecute() returns true; otherwise it returns without saving anything.
		/// </summary>
		public void SaveChanges() {
			if (_programmingContext != null && _programmingContext.SaveFileCommand != null && _programmingContext.SaveFileCommand.CanExecute()) {
				_programmingContext.SaveFileCommand.Execute();
			}
		}

		/// <summary>
		/// Mirrors the model's IsStandard flag; this class raises no PropertyChanged for it, so a
		/// change to that flag is not announced from here.
		/// </summary>
		public bool IsReadOnly {
			get { return Model.IsStandard; }
		}

		/// <summary>
		/// Both change flags notify on every set, even when the value does not change.
		/// </summary>
		public bool HasChangesAfterCompilation {
			get { return _hasChangesAfterCompilation; }
			set {
				_hasChangesAfterCompilation = value;
				OnPropertyChanged("HasChangesAfterCompilation");
			}
		}

		public bool HasChangesAfterSaving {
			get { return _hasChangesAfterSaving; }
			set {
				_hasChangesAfterSaving = value;
				OnPropertyChanged("HasChangesAfterSaving");
			}
		}

		/// <summary>
		/// Line and Column hold position values set from outside; assigning an equal value is
		/// ignored, so no extra notification fires.
		/// </summary>
		public int Line {
			get { return _line; }
			set {
				if (_line == value) return;
				_line = value;
				OnPropertyChanged("Line");
			}
		}

		public int Column {
			get { return _column; }
			set {
				if (_column == value) return;
				_column = value;
				OnPropertyChanged("Column");
			}
		}
	}
}
