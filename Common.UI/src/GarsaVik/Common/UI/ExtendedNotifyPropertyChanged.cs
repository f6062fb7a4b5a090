/*
 * Base class for objects that report property changes, either by name, which is first checked
 * against the instance, or by a property expression whose member name is used. The handler is
 * copied to a local before the null check, so a subscriber removed on another thread cannot leave
 * a null delegate to be called.
 */
namespace GarsaVik.Common.UI
{
    using NLog;
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.Serialization;

    [DataContract]
    public class ExtendedNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name is checked before looking for subscribers, so a bad name throws even when
        /// nobody is listening.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.VerifyPropertyName(propertyName);
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = global::Common.UI.DeviceSettingsClientScope.FreeDatabase(propertyName);
                global::Common.UI.StreamTokenClientScope.FreeDatabase(handler, this, e);
            }
        }

        /// <summary>
        /// The name the derived view models call OnPropertyChanged by.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged<TProperty>(Expression<Func<TProperty>> expression)
        {
            this.OnPropertyChanged(expression);
        }

        /// <summary>
        /// Reaches subscribers without going through the virtual OnPropertyChanged(string) or its
        /// name check, so an override of that method does not see these notifications. The
        /// expression is inspected only when a subscriber exists, so a body that is not a property
        /// access, such as a method call, throws only in that case.
        /// </summary>
        public void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> expression)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                MemberExpression memberExpression = global::Common.UI.ImageFactoryClientScope.FreeDatabase(expression) as MemberExpression;
                if ((memberExpression == null) || (global::Common.UI.PageProviderClientScope.FreeDatabase(global::Common.UI.ViewStreamClientScope.FreeDatabase(memberExpression)) != MemberTypes.Property))
                {
                    throw global::Common.UI.PartitionEventArgsClientScope.FreeDatabase(global::Common.UI.ControlOptionsClientScope.FreeDatabase(19650));
                }
                PropertyChangedEventArgs e = global::Common.UI.DeviceSettingsClientScope.FreeDatabase(global::Common.UI.DirectoryOptionsClientScope.FreeDatabase(global::Common.UI.ViewStreamClientScope.FreeDatabase(memberExpression)));
                global::Common.UI.StreamTokenClientScope.FreeDatabase(handler, this, e);
            }
        }

        /// <summary>
        /// Looks the name up against this instance; when the lookup gives null, the name goes into
        /// a message that is logged and then thrown.
        /// </summary>
        public void VerifyPropertyName(string propertyName)
        {
            if (global::Common.UI.TextFileDesignerClientScope.FreeDatabase(global::Common.UI.BookmarkProviderClientScope.FreeDatabase(this), propertyName) == null)
            {
                string message = global::Common.UI.ServerQueueClientScope.FreeDatabase(global::Common.UI.ControlOptionsClientScope.FreeDatabase(19711), propertyName);
                global::Common.UI.AssemblyDesignerClientScope.FreeDatabase(logger, message);
                throw global::Common.UI.EditorHelperClientScope.FreeDatabase(message);
            }
        }

        private static readonly Logger logger = global::Common.UI.StreamAttributeClientScope.FreeDatabase();
    }
}
