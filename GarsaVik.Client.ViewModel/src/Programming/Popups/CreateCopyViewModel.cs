using System.IO;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Programming.Popups
{
    /// <summary>
    /// The name of a copy of a program source, and whether a file of that name is already in the
    /// folder the copy goes to.
    /// </summary>
    public sealed class CreateCopyViewModel : ViewModelBase
    {
        private readonly string _targetDir;
        private readonly ProgramSourceFile _source;
        private string _newName;

        public CreateCopyViewModel(string targetDir, ProgramSourceFile source, IUserSourceRepository repository)
        {
            _targetDir = targetDir;
            _source = source;
        }

        public string NewName
        {
            get { return _newName; }
            set
            {
                _newName = value;
                OnPropertyChanged("NewName");
            }
        }

        public bool FileExists()
        {
            var extension = _source.FileInfo == null ? string.Empty : _source.FileInfo.Extension;
            return !string.IsNullOrWhiteSpace(NewName) && File.Exists(Path.Combine(_targetDir, NewName.Trim() + extension));
        }
    }
}
