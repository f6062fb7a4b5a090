// Stand-in for the DevExpress WPF controls: SpinEdit of DevExpress.Xpf.Editors, a number editor; here
// the text editor whose EditValue follows the typed text.
namespace DevExpress.Xpf.Editors
{
    public partial class SpinEdit : TextEdit
    {
    }
}
