/*
 * Two user controls for the profile editor that take their view model through the constructor and
 * set it as DataContext before loading their markup. ProfileItemView also accepts drag-and-drop.
 * While a client instrument is dragged over it, the cursor becomes a closed hand. On drop, the
 * instrument's Id goes to the item view model's SelectInstrumentCommand and the drag preview is
 * closed.
 */
using Client.UIX;
using GarsaVik.Client.LayoutControls.Tools.Drag;
using Model.Client;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cursors = GarsaVik.Client.LayoutControls.Tools.Theme.Cursors;

namespace GarsaVik.Client.UIX.States.Views
{
    public partial class ProfileView : UserControl
    {
        public ProfileView(object viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
     
    }

    /// <summary>
    /// Елемент в редакторі представлень
    /// </summary>
    public partial class ProfileItemView : UserControl
    {
        public ProfileItemView(object viewModel)
        {
            DataContext = viewModel;
           
            InitializeComponent();
        
            // Only a DragDTO whose Type is ClientInstrument is handled; anything else shows the
            // No cursor.
            DragOver += OnDragOver;
            Drop += OnDragDrop;
            AllowDrop = true;
        }

        /// <summary>
        /// For rejected data, e.Effects is left unchanged and only the cursor signals refusal.
        /// </summary>
        private static void OnDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragDTO)))
            {
                var data = (DragDTO)e.Data.GetData(typeof(DragDTO));
                if (data.Type == typeof(ClientInstrument))
                {
                    // Accepts whatever effects the drag source allows, so the drop is not refused.
                    e.Effects = e.AllowedEffects;
                    Mouse.SetCursor(Cursors.ClosedHand);
                    return;
                }
            }
            Mouse.SetCursor(System.Windows.Input.Cursors.No);
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragDTO)))
            {
                var data = (DragDTO)e.Data.GetData(typeof(DragDTO));
                if (data.Type == typeof(ClientInstrument))
                {
                    // Reports no effect back to the drag source once the drop has been handled
                    // here.
                    e.Effects = DragDropEffects.None;
                    // If DataContext is not a ViewItemViewModel, the command is skipped but the
                    // drag preview is still closed.
                    var currentViewModel = DataContext as ViewItemViewModel;
                    if (currentViewModel != null)
                        currentViewModel.SelectInstrumentCommand.Execute(data.Id);
                    DragablePreviewHelper.OnClose(sender, null);
                }
            }
        }
    }
}
