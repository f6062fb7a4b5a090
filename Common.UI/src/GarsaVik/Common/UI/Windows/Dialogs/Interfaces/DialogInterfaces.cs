using Common.UI;

namespace GarsaVik.Common.UI.Windows.Dialogs.Interfaces
{
    /// <summary>
    /// The dialogs that DialogFactory hands out and that have no other interface in this part.
    /// </summary>
    public interface IDebugDialog : ActivityInfoClientScope
    {
    }

    public interface ICreateAppCopyDialog : TemplateFactoryClientScope
    {
    }

    public interface IProgressWithTextDialog : ActivityResolverClientScope
    {
    }
}
