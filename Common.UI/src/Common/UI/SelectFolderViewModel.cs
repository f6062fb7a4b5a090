/*
 * A path-picker view model that validates the chosen path and reports the result through
 * INotifyDataErrorInfo. Setting SelectedPath first runs ValidateSelectedPath, which adds or clears
 * an error in the shared NotifyDataErrorInfoHelper and raises ErrorsChanged. Only then is
 * PropertyChanged raised. GetErrors and HasErrors read straight from that helper, so it is the one
 * store of error state. The selection flags, FileMask and IsOpenFile are plain properties that
 * raise no notification.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Common.UI.ResourcesLocalization;

namespace Common.UI
{
    internal sealed class SelectFolderViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        private string selectedPath;
        /// <summary>
        /// Created once per instance and never replaced, so errors recorded by ValidateSelectedPath
        /// are what GetErrors and HasErrors later return.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper errorsHelper = new NotifyDataErrorInfoHelper();
        private bool allowFileSelect;
        private bool allowFolderSelect;
        private bool isDisplayArchives;
        private string fileMask;
        private bool isOpenFile;

        public bool AllowFileSelect
        {
            get { return allowFileSelect; }
            set { allowFileSelect = value; }
        }

        public bool AllowFolderSelect
        {
            get { return allowFolderSelect; }
            set { allowFolderSelect = value; }
        }

        public bool IsDisplayArchives
        {
            get { return isDisplayArchives; }
            set { isDisplayArchives = value; }
        }

        public string ArchiveMask
        {
            // Returns an empty string while IsDisplayArchives is false and a fixed string
            // otherwise. It is computed on each read and raises no notification, so toggling
            // IsDisplayArchives does not refresh a binding on it.
            get { return !IsDisplayArchives ? string.Empty : ControlOptionsClientScope.FreeDatabase(25560); }
        }

        public string FileMask
        {
            get { return fileMask; }
            set { fileMask = value; }
        }

        public string SelectedPath
        {
            get { return selectedPath; }
            set
            {
                selectedPath = value;
                // Validation runs before PropertyChanged, so listeners that react to the new value
                // already find the matching error state.
                ValidateSelectedPath(NotifyDataErrorInfoHelper.GetMethodName(ControlOptionsClientScope.FreeDatabase(25583)));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(25583));
            }
        }

        public bool IsOpenFile
        {
            get { return isOpenFile; }
            // The internal setter lets only code in this assembly change IsOpenFile.
            internal set { isOpenFile = value; }
        }

        protected void ValidateSelectedPath(string propertyName)
        {
            // The path is rejected when it is null, when ClientDictionaryFunctionType returns
            // false for it with a fixed string, or when Validation.IsValidPath rejects it. The
            // null test comes first, so neither call sees null. Every failure records the same
            // resource message, and passing all three tests clears the property's errors.
            if ((SelectedPath == null) || (!ClientDictionaryFunctionType.FreeDatabase(SelectedPath, ControlOptionsClientScope.FreeDatabase(25608)) ||
                                           !Validation.IsValidPath(SelectedPath)))
                errorsHelper.AddError(propertyName, Resources.SelectFolderViewModel_ValidatePath_VirtualFolder, null);
            else
                errorsHelper.RemoveErrors(propertyName);
            // Raised after either branch, so listeners hear of a validation even when the error
            // state did not change.
            RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(25611));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return errorsHelper.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get { return errorsHelper.HasErrors; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// With no ErrorsChanged subscriber nothing is raised at all. The PropertyChanged that
        /// follows ErrorsChanged is raised only inside the subscriber check, so it is skipped in
        /// that case too.
        /// </summary>
        public void RaiseErrorsChanged([CallerMemberName] string propertyName = null)
        {
            var handler = ErrorsChanged;
            if (handler != null)
            {
                PartitionContextClientScope.FreeDatabase(handler, this, FunctionInfoClientScope.FreeDatabase(propertyName));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
            }
        }
    }
}
