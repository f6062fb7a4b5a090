/*
 * Carries a version string and a critical flag, both fixed by the constructor, as a view model.
 */
using GarsaVik.Client.ViewModel;


namespace Client.UIX
{
	internal sealed class UpdateNotice : ViewModelBase
	{
		public readonly bool isCritical;
		public readonly string versionText;

		public UpdateNotice(string text, bool flag)
		{
			versionText = text;
			isCritical = flag;
		}
	}
}
