/*
 * Tree node for the list of testing programs. The parameterless constructor makes a folder node.
 * The other constructor builds a leaf from a program-info view model, copying its header, standard
 * flag and type and choosing an icon. Selecting a non-folder node enables its secondary button and
 * deselecting it disables the button again; folder nodes leave that flag alone.
 */
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Model.Client.Development.Compilation.Source;
using System.Windows;

namespace GarsaVik.Client.ViewModel.Testing.Common
{
    public sealed class BinaryTreeViewItem : FileTreeViewItem
    {
        public BinaryTreeViewItem()
        {
            IsFolder = true;
        }

        public BinaryTreeViewItem(IProgramInfoVm info)
        {
            ProgramInfo = info;
            Header = info.Header;
            IsExample = info.IsStandard;
            // The cast maps by numeric value, so it relies on each FileType member having the same
            // number as the matching ProgramType member.
            FileType = (FileType)info.ProgramType;

            // Only Strategy and Application have their own icons; any other program type gets the
            // Unknown icon.
            switch (info.ProgramType)
            {
                case ProgramType.Strategy:
                    Icon = IconType.Strategies;
                    break;
                case ProgramType.Application:
                    Icon = IconType.Application;
                    break;
                default:
                    Icon = IconType.Unknown;
                    break;
            }
        }

        /// <summary>
        /// Backing store for ProgramInfo, which defaults to null; a folder node made by the
        /// parameterless constructor keeps that null.
        /// </summary>
        public static readonly DependencyProperty ProgramInfoProperty =
            DependencyProperty.Register(
                "BinaryFile",
                typeof(IProgramInfoVm),
                typeof(BinaryTreeViewItem),
                new PropertyMetadata(null));

        public IProgramInfoVm ProgramInfo
        {
            get { return (IProgramInfoVm)GetValue(ProgramInfoProperty); }
            set { SetValue(ProgramInfoProperty, value); }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            if (!IsFolder)
            {
                IsSecondaryButtonEnabled = true;
            }
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            if (!IsFolder)
            {
                IsSecondaryButtonEnabled = false;
            }
        }
    }
}
