/*
 * Wraps CreateAppCopyViewModel behind the ICreateAppCopyDialog members. The accounts, app number
 * and colors go to the base constructor, and every property then reads or writes the view model
 * directly. Callers can preset the account and the available colors, then read back the chosen
 * color, tabs and default-tab flag. They also drive IsProgressView and ProgressValue to move the
 * dialog into its progress state.
 */
using System.Collections.Generic;
using GarsaVik.Client.Localization;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	/// <summary>
	/// Creates a copy of the application for a chosen account and color, then can switch to a
	/// progress view.
	/// </summary>
	internal sealed class CreateAppCopyDialog : BaseDialog<CreateAppCopyViewModel, CreateAppCopyView>, ICreateAppCopyDialog
	{
		public CreateAppCopyDialog(IEnumerable<Account> accounts, int appNumber, AppColor[] colors)
			: base(accounts, appNumber, colors)
		{
			Title = ResourcesLocalization.Resources.Dialogs_CreateAppCopy_Header;
		}

		/// <summary>
		/// SelectedColor, SelectedTabs and IsDefaultTabSettings are read-only here and are read
		/// back once the user has chosen.
		/// </summary>
		public AppColor SelectedColor
		{
			get
			{
				return ViewModel.SelectedColor;
			}
		}

		public AppColor[] AvailableColors
		{
			get
			{
				return ViewModel.AvaibleColors;
			}
			set
			{
				ViewModel.AvaibleColors = value;
			}
		}

		public Account SelectedAccount
		{
			get
			{
				return ViewModel.SelectedAccount;
			}
			set
			{
				ViewModel.SelectedAccount = value;
			}
		}

		public string SelectedTabs
		{
			get
			{
				return ViewModel.SelectedTabs;
			}
		}

		/// <summary>
		/// The progress flag and value are stored only on the view model. This class keeps no copy,
		/// so a read always returns the view model's current state.
		/// </summary>
		public bool IsProgressView
		{
			get
			{
				return ViewModel.IsProgressView;
			}
			set
			{
				ViewModel.IsProgressView = value;
			}
		}

		public double ProgressValue
		{
			get
			{
				return ViewModel.ProgressValue;
			}
			set
			{
				ViewModel.ProgressValue = value;
			}
		}

		/// <summary>
		/// Same effect as setting AvailableColors.
		/// </summary>
		public void SetAvailableColors(AppColor[] colors)
		{
			AvailableColors = colors;
		}

		public bool IsDefaultTabSettings
		{
			get
			{
				return ViewModel.IsDefaultTabSettings;
			}
		}

		#region TemplateFactoryClientScope: the names its callers use
		/// <summary>
		/// Each explicit interface member forwards to the public property above. Where the public
		/// property has no setter (color, default-tab flag, tabs), the interface member has none
		/// either.
		/// </summary>
		Account global::Common.UI.TemplateFactoryClientScope.OpenAction { get { return SelectedAccount; } set { SelectedAccount = value; } }
		AppColor global::Common.UI.TemplateFactoryClientScope.ClearBuilder { get { return SelectedColor; } }
		bool global::Common.UI.TemplateFactoryClientScope.CloseAction { get { return IsDefaultTabSettings; } }
		string global::Common.UI.TemplateFactoryClientScope.ExtractProcess { get { return SelectedTabs; } }
		bool global::Common.UI.TemplateFactoryClientScope.ListTextFile { get { return IsProgressView; } set { IsProgressView = value; } }
		double global::Common.UI.TemplateFactoryClientScope.BuildDialog { get { return ProgressValue; } set { ProgressValue = value; } }
		/// <summary>
		/// A method-form entry to the AvailableColors setter for callers of this interface.
		/// </summary>
		void global::Common.UI.TemplateFactoryClientScope.CloseEditor(AppColor[] colors) { SetAvailableColors(colors); }
		#endregion
	}
}
