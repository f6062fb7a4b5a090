/*
 * Keeps the name and comment a user enters for a saved parameter set, together with their length
 * errors. Each setter returns early when TemplateProviderClientScope.FreeDatabase matches the new
 * value against the stored one. Otherwise it stores the value, raises a change notice and re-runs
 * that field's check. Validate re-checks the name and succeeds only while HasErrors is false, so
 * it can be called before the dialog accepts input, even if Name was never set.
 */
using Resources = GarsaVik.Common.UI.ResourcesLocalization.Resources;

namespace Common.UI
{
	/// <summary>
	/// View model for naming a saved parameter set. Errors for both fields go through the inherited
	/// Validator.
	/// </summary>
	internal sealed class CreateParametersSetViewModel : BaseModalWindowVM
	{
		private string name;

		private string comment;

		/// <summary>
		/// Last formatted maximum-length message for the name, kept so that exact text can be
		/// removed before a message with the current length replaces it.
		/// </summary>
		private string nameLengthError;

		private string commentLengthError;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (TemplateProviderClientScope.FreeDatabase(value, name))
				{
					return;
				}
				name = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21195));
				ValidateName();
			}
		}

		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				if (TemplateProviderClientScope.FreeDatabase(value, comment))
				{
					return;
				}
				comment = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21204));
				// A length above 160, as measured by DiskInfoFunctionType.FreeDatabase, puts the
				// current length into the message (e.g. 175). The old message is removed first, so
				// only one length error stays on the field.
				if (!WindowStackFunctionType.FreeDatabase(Comment) && DiskInfoFunctionType.FreeDatabase(Comment) > 160)
				{
					Validator.RemoveError(ControlOptionsClientScope.FreeDatabase(21204), (object)commentLengthError);
					OnErrorsChanged(ControlOptionsClientScope.FreeDatabase(21204));
					commentLengthError = NetworkInvokerClientScope.FreeDatabase(Resources.Dialogs_CreateParametersSet_Error_CommentLength, (object)DiskInfoFunctionType.FreeDatabase(Comment));
					Validator.AddError(ControlOptionsClientScope.FreeDatabase(21204), (object)commentLengthError, (string)null);
				}
				else
				{
					Validator.RemoveError(ControlOptionsClientScope.FreeDatabase(21204), (object)commentLengthError);
				}
				OnErrorsChanged(ControlOptionsClientScope.FreeDatabase(21204));
			}
		}

		public bool Validate()
		{
			ValidateName();
			return !HasErrors;
		}

		private void ValidateName()
		{
			// The Dialogs_CreateParametersSet_Error_NameLength error follows
			// WindowStackFunctionType.FreeDatabase(Name) alone, independent of the 32 limit
			// checked below.
			if (WindowStackFunctionType.FreeDatabase(Name))
			{
				Validator.AddError(ControlOptionsClientScope.FreeDatabase(21195), (object)Resources.Dialogs_CreateParametersSet_Error_NameLength, (string)null);
			}
			else
			{
				Validator.RemoveError(ControlOptionsClientScope.FreeDatabase(21195), (object)Resources.Dialogs_CreateParametersSet_Error_NameLength);
			}
			// Same pattern as the comment check but with a limit of 32; both name errors can be
			// cleared in one call and then announced together by the final OnErrorsChanged.
			if (!WindowStackFunctionType.FreeDatabase(Name) && DiskInfoFunctionType.FreeDatabase(Name) > 32)
			{
				Validator.RemoveError(ControlOptionsClientScope.FreeDatabase(21195), (object)nameLengthError);
				OnErrorsChanged(ControlOptionsClientScope.FreeDatabase(21195));
				nameLengthError = NetworkInvokerClientScope.FreeDatabase(Resources.Dialogs_CreateParametersSet_Error_MaxNameLength, (object)DiskInfoFunctionType.FreeDatabase(Name));
				Validator.AddError(ControlOptionsClientScope.FreeDatabase(21195), (object)nameLengthError, (string)null);
			}
			else
			{
				Validator.RemoveError(ControlOptionsClientScope.FreeDatabase(21195), (object)nameLengthError);
			}
			OnErrorsChanged(ControlOptionsClientScope.FreeDatabase(21195));
		}
	}
}
