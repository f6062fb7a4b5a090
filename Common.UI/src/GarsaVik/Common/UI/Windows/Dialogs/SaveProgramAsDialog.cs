/*
 * Presents a save-as form. The file name, the list of file types and the current type go to the
 * base constructor, and every property then reads or writes SaveAsViewModel. FullPath is derived
 * in the view model from the folder and the file name. PrepareToShow makes sure UserFolder exists
 * and creates it if needed. If creation throws, it shows a message dialog and returns false
 * instead of the base result. The explicit interface region forwards each member to the matching
 * public property.
 */
using System.Collections.Generic;
using System.IO;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	/// <summary>
	/// Save-as dialog that picks a file name, a file type and a target folder. The constructor
	/// arguments are passed to the base dialog.
	/// </summary>
	internal sealed class SaveProgramAsDialog : BaseDialog<SaveAsViewModel, SaveAsView>, ISaveProgramAsDialog
	{
		public SaveProgramAsDialog(string fileName, List<FileType> fileTypes, FileType fileType)
			: base(fileName, fileTypes, fileType)
		{
			SetDesiredWidth(537);
			Title = ResourcesLocalization.Resources.Dialogs_SaveAs_Title;
		}

		public string FileName
		{
			get
			{
				return ViewModel.FileName;
			}
			set
			{
				ViewModel.FileName = value;
			}
		}

		public FileType FileType
		{
			get
			{
				return ViewModel.SelectedFileType;
			}
			set
			{
				ViewModel.SelectedFileType = value;
			}
		}

		public bool CheckBoxIsVisible
		{
			get
			{
				return ViewModel.CheckBoxIsVisible;
			}
			set
			{
				ViewModel.CheckBoxIsVisible = value;
			}
		}

		public bool CanceledAndExpiredPositionsCheckBoxIsVisible
		{
			get
			{
				return ViewModel.CanceledAndExpiredPositionsCheckBoxIsVisible;
			}
			set
			{
				ViewModel.CanceledAndExpiredPositionsCheckBoxIsVisible = value;
			}
		}

		public string UserFolder
		{
			get
			{
				return ViewModel.Folder;
			}
			set
			{
				ViewModel.Folder = value;
			}
		}

		public bool CheckBoxIsChecked
		{
			get
			{
				return ViewModel.CheckBoxIsChecked;
			}
			set
			{
				ViewModel.CheckBoxIsChecked = value;
			}
		}

		public bool CanceledAndExpiredPositionsCheckBoxIsChecked
		{
			get
			{
				return ViewModel.CanceledAndExpiredPositionsCheckBoxIsChecked;
			}
			set
			{
				ViewModel.CanceledAndExpiredPositionsCheckBoxIsChecked = value;
			}
		}

		/// <summary>
		/// Read-only. The view model builds it from the folder and the file name.
		/// </summary>
		public string FullPath
		{
			// There is no setter. Changing UserFolder or FileName is the only way to change this
			// value through this class.
			get { return ViewModel.FullPath; }
		}

		public object TopContent
		{
			get
			{
				return ViewModel.TopContent;
			}
			set
			{
				ViewModel.TopContent = value;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return ViewModel.ErrorMessage;
			}
			set
			{
				ViewModel.ErrorMessage = value;
			}
		}

		/// <summary>
		/// Makes sure the target folder exists before the base dialog extracts the result.
		/// </summary>
		protected override bool PrepareToShow()
		{
			// Directory.Exists returns false for a null or invalid path as well, so such input
			// also goes to CreateDirectory and fails there.
			if (!Directory.Exists(UserFolder))
			{
				// Every exception from CreateDirectory is caught regardless of its kind, such as
				// access denied or a malformed path.
				try
				{
					// The returned DirectoryInfo is not used; only the created folder matters.
					// CreateDirectory also creates missing parents, so a path like a\b\c succeeds
					// when only a exists.
					var directory = Directory.CreateDirectory(UserFolder);
				}
				catch
				{
					// The message dialog is cast to IDialog so that Open can be called on it. Its
					// result is ignored.
					var dialog = (IDialog)DialogsFactory.CreateMessageDialog(CommonMessage.DirectoryCreateError);
					dialog.Open();
					// Returning false here skips base.PrepareToShow, so the base preparation never
					// runs when the folder could not be created.
					return false;
				}
			}
			// This is reached when the folder already existed or was just created.
			return base.PrepareToShow();
		}

		#region EmulatorListClientScope: the names its callers use
		string global::Common.UI.EmulatorListClientScope.ExitAssembly { get { return FileName; } set { FileName = value; } }
		FileType global::Common.UI.EmulatorListClientScope.HideAssembly { get { return FileType; } set { FileType = value; } }
		bool global::Common.UI.EmulatorListClientScope.SplitWindow { get { return CheckBoxIsVisible; } set { CheckBoxIsVisible = value; } }
		bool global::Common.UI.EmulatorListClientScope.ClearAssembly { get { return CanceledAndExpiredPositionsCheckBoxIsVisible; } set { CanceledAndExpiredPositionsCheckBoxIsVisible = value; } }
		string global::Common.UI.EmulatorListClientScope.SelectContext { get { return UserFolder; } set { UserFolder = value; } }
		bool global::Common.UI.EmulatorListClientScope.CheckEmulator { get { return CheckBoxIsChecked; } set { CheckBoxIsChecked = value; } }
		bool global::Common.UI.EmulatorListClientScope.UpdateNode { get { return CanceledAndExpiredPositionsCheckBoxIsChecked; } set { CanceledAndExpiredPositionsCheckBoxIsChecked = value; } }
		/// <summary>
		/// Read-only, matching FullPath, which has no setter.
		/// </summary>
		string global::Common.UI.EmulatorListClientScope.NavigateEditor { get { return FullPath; } }
		object global::Common.UI.EmulatorListClientScope.SplitReference { get { return TopContent; } set { TopContent = value; } }
		string global::Common.UI.EmulatorListClientScope.UpdateClient { get { return ErrorMessage; } set { ErrorMessage = value; } }
		#endregion
	}
}
