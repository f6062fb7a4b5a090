/*
 * Tree item for the program source browser: an item is either a folder, created with no file, or a
 * leaf built from a ProgramSourceFile that takes its header, example flag, file type and icon from
 * that file. Only non-folder items enable the secondary button, and only while selected.
 */
using System.Windows;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.ViewModel.Programming.Common {
    public sealed class SourceTreeViewItem : FileTreeViewItem {
        public static readonly DependencyProperty SourceFileProperty =
            DependencyProperty.Register( "SourceFile", typeof(ProgramSourceFile), typeof(SourceTreeViewItem), new PropertyMetadata( null ) );

        /// <summary>
        /// Folder items carry no SourceFile.
        /// </summary>
        public SourceTreeViewItem() {
            IsFolder = true;
        }

        public SourceTreeViewItem(ProgramSourceFile file) {
            SourceFile = file;
            Header = file.Name;
            IsExample = file.IsStandard;
            // The enum cast converts by underlying numeric value.
            FileType = (FileType)file.Type;
            // Indicators and expert advisors get their own icons; every other program type shows
            // the script icon.
            switch ( file.Type ) {
                case ProgramType.Indicator:
                    Icon = BaseTreeViewItem.IconType.Indicator;
                    break;
                case ProgramType.ExpertAdvisor:
                    Icon = BaseTreeViewItem.IconType.Expert;
                    break;
                default:
                    Icon = BaseTreeViewItem.IconType.Script;
                    break;
            }
        }

        public ProgramSourceFile SourceFile {
            get { return (ProgramSourceFile) GetValue( SourceFileProperty ); }
            set { SetValue( SourceFileProperty, value ); }
        }

        /// <summary>
        /// Folders leave the secondary button state untouched on selection and unselection.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e) {
            base.OnSelected( e );
            if ( !IsFolder )
                IsSecondaryButtonEnabled = true;
        }

        protected override void OnUnselected(RoutedEventArgs e) {
            base.OnUnselected( e );
            if ( !IsFolder )
                IsSecondaryButtonEnabled = false;
        }
    }
}
