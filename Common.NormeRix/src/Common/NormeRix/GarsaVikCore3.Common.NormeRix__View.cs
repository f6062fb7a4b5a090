/*
 * Small helpers that return fixed runtime type handles or allocate arrays of a given size, plus an
 * interface for the style settings of a chart drawing tool.
 * SolutionSerializerClientScope.FreeComponent supplies the parameter type arrays, and
 * QueueSiteClientScope.FreeComponent the handle checked by the static constructors of the
 * token-resolving classes.
 */
namespace Common.NormeRix
{
    using System;
    using System.ComponentModel;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using System.Windows.Media;
    using DevExpress.Xpf.Core;
    using GarsaVik.Common.NormeRix.DomainEntities;
    using GarsaVik.Common.NormeRix.NormeRix;
    using GarsaVik.Common.NormeRix.NormeRix.ProgressiveLoader;
    using GarsaVik.Common.NormeRix.Model;
    using GarsaVik.Common.NormeRix.ResourcesLocalization;
    using GarsaVik.Model.Programming.Indicators;
    using GarsaVik.Model.Programming.SimpleModel;
    using GarsaVik.Model.Programming.SimpleModel.Enums;

    internal sealed class AssistantDesignerClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(System.Windows.Media.Brush).TypeHandle;
        }
    }

    internal sealed class BookmarkLayoutClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(String).TypeHandle;
        }
    }

    internal sealed class BookmarkServiceClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(Object).TypeHandle;
        }
    }

    internal sealed class CommandStreamClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(Int32).TypeHandle;
        }
    }

    internal sealed class LineQueueClientScope
    {
        /// <summary>
        /// Returns a zeroed byte array of the given length; a negative length throws
        /// OverflowException.
        /// </summary>
        internal static Byte[] FreeComponent(Int32 versionList)
        {
            return new Byte[versionList];
        }
    }

    internal sealed class MenuItemServiceClientScope
    {
        internal static Object[] FreeComponent(Int32 versionList)
        {
            return new Object[versionList];
        }
    }

    internal sealed class OutlineContextClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(WindowsFormsHost).TypeHandle;
        }
    }

    internal sealed class QueueSiteClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(MulticastDelegate).TypeHandle;
        }
    }

    /// <summary>
    /// Allocates the Type array that the token-resolving classes fill with parameter types; its
    /// entries start as null.
    /// </summary>
    internal sealed class SolutionSerializerClientScope
    {
        internal static Type[] FreeComponent(Int32 versionList)
        {
            return new Type[versionList];
        }
    }

    internal sealed class TemplateDesignerClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(Resources).TypeHandle;
        }
    }

    /// <summary>
    /// Style settings of a drawing tool that notify listeners when they change. Colors, dash styles
    /// and thickness are nullable, so null is a valid value for them; IsEnabled has only a getter,
    /// so it can't be set through this interface.
    /// </summary>
    public interface OutlineHelperClientScope : INotifyPropertyChanged
    {
        #region Properties (11) 

        Nullable<System.Windows.Media.Color> Color1 { get; set; }

        Nullable<System.Windows.Media.Color> Color2 { get; set; }

        Nullable<LineDashStyle> DashStyle1 { get; set; }

        Nullable<LineDashStyle> DashStyle2 { get; set; }

        Nullable<LineThickness> LineThickness { get; set; }

        InstrumentType Type { get; set; }

        String FontFamily { get; set; }

        Double FontSize { get; set; }

        Boolean IsBold { get; set; }

        Boolean IsItalic { get; set; }

        Boolean IsEnabled { get; }

        #endregion Properties 
    }
}
