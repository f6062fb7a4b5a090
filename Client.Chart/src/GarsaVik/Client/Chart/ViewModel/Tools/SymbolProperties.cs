using System;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Xml.Serialization;
using Client.Chart;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Provides all properties for the symbol tool.
    /// </summary>
    [DataContract]
    public class SymbolProperties : global::GarsaVik.Client.Chart.ViewModel.Tools.TextProperties
    {
        /// <summary>
        /// Backing delegate for nodeHeader; the add and remove accessors replace it only through a
        /// compare-and-swap loop, and it is null while no handler is attached.
        /// </summary>
        private EventHandler<global::Client.Chart.SelectionTree> nodeHeaderHandlers;

        /// <summary>
        /// Creates a new instance of the global::GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties type.
        /// </summary>
        public SymbolProperties()
        {
        }

        /// <summary>
        /// Creates a new instance of the global::GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties type with the specified properties.
        /// </summary>
        /// <param name="chartToolProperties">The properties from which to create the new properties.</param>
        public SymbolProperties(global::GarsaVik.Model.Client.Chart.IChartToolProperties chartToolProperties)
            : base(chartToolProperties)
        {
        }

        /// <summary>
        /// Creates a new instance of the global::GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties type with the specified properties.
        /// </summary>
        /// <param name="textToolProperties">The properties from which to create the new properties.</param>
        public SymbolProperties(global::GarsaVik.Client.Chart.ViewModel.Tools.TextProperties textToolProperties)
            : base(textToolProperties)
        {
        }

        /// <summary>
        /// Compares this properties instance with another and returns false if the symbol properties differ; otherwise the result of the base comparison.
        /// </summary>
        /// <param name="propertiesCount">The properties to compare.</param>
        /// <param name="properties">The properties to compare with.</param>
        /// <returns>False if the symbol properties differ; otherwise the result of the base comparison.</returns>
        internal override bool AttachOutline(global::Client.Chart.ChartToolsUndoRedoManager.ToolSnapshot propertiesCount, global::Client.Chart.ChartToolsUndoRedoManager.ToolSnapshot properties)
        {
            // The base comparison runs first so its result is returned whenever both sides are
            // symbol properties and no symbol field below differs.
            var hasDifferences = base.AttachOutline(propertiesCount, properties);
            // Either cast yields null when that side is not SymbolProperties; the symbol checks
            // are then skipped and only the base result counts.
            var symBaseProps = propertiesCount.snapshotProperties as global::GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties;
            var symCompareProps = properties.snapshotProperties as global::GarsaVik.Client.Chart.ViewModel.Tools.SymbolProperties;
            if (symBaseProps != null && symCompareProps != null)
            {
                // Local copies are needed because the section id is passed by ref; this keeps the
                // compared instances untouched.
                var baseSectionId = symBaseProps.ChartSectionId;
                var compareSectionId = symCompareProps.ChartSectionId;
                // Any single mismatch returns false at once. The section ids count as different if
                // only one side passes the first check, or if both pass and the values from the
                // second call differ.
                if (symBaseProps.IsRay != symCompareProps.IsRay
                    || !global::Client.Chart.ProcessAttribute.FreeDatabase(symBaseProps.FillStyle.Color, symCompareProps.FillStyle.Color)
                    || global::Client.Chart.AssemblyLayout.FreeDatabase(ref baseSectionId) != global::Client.Chart.AssemblyLayout.FreeDatabase(ref compareSectionId)
                    || (global::Client.Chart.AssemblyLayout.FreeDatabase(ref baseSectionId) && !global::Client.Chart.NodeEditor.FreeDatabase(global::Client.Chart.DockingPaneProvider.FreeDatabase(ref baseSectionId), global::Client.Chart.DockingPaneProvider.FreeDatabase(ref compareSectionId)))
                    || !global::Client.Chart.ConnectionList.FreeDatabase(symBaseProps.FontFamily, symCompareProps.FontFamily)
                    || symBaseProps.FontSize != symCompareProps.FontSize
                    || symBaseProps.IsBold != symCompareProps.IsBold
                    || symBaseProps.IsItalic != symCompareProps.IsItalic
                    || symBaseProps.IsRay != symCompareProps.IsRay
                    || symBaseProps.IsSubscribedOnPriceChanged != symCompareProps.IsSubscribedOnPriceChanged
                    || !global::Client.Chart.ConnectionList.FreeDatabase(symBaseProps.Text, symCompareProps.Text))
                {
                    // False here overrides whatever the base comparison returned.
                    return false;
                }
            }
            return hasDifferences;
        }

        /// <summary>
        /// Copies all properties from the specified object.
        /// </summary>
        /// <param name="chartTool">The other object to copy all properties from.</param>
        public override void ExtractAction(object chartTool)
        {
            // The base copies its own properties first; the text-related values below are then
            // laid on top.
            base.ExtractAction(chartTool);
            // The cast targets TextProperties, not SymbolProperties, so plain text properties can
            // also be copied from; any other object only gets the base copy.
            var symbolProperties = chartTool as global::GarsaVik.Client.Chart.ViewModel.Tools.TextProperties;
            if (symbolProperties != null)
            {
                Text = symbolProperties.Text;
                FontFamily = symbolProperties.FontFamily;
                FontSize = symbolProperties.FontSize;
                IsItalic = symbolProperties.IsItalic;
                IsBold = symbolProperties.IsBold;
            }
        }

        /// <summary>
        /// Occurs when the header property has changed.
        /// </summary>
        public event EventHandler<global::Client.Chart.SelectionTree> nodeHeader
        {
            add
            {
                // Lock-free add: read the current list, build a combined delegate, and publish it
                // only if no other thread replaced the field meanwhile.
                var nodeHeader2 = nodeHeaderHandlers;
                EventHandler<global::Client.Chart.SelectionTree> nodeHeader3;
                do
                {
                    nodeHeader3 = nodeHeader2;
                    EventHandler<global::Client.Chart.SelectionTree> nodeHeader4;
                    nodeHeader4 = (EventHandler<global::Client.Chart.SelectionTree>)global::Client.Chart.ViewHelper.FreeDatabase(nodeHeader3, value);
                    nodeHeader2 = global::System.Threading.Interlocked.CompareExchange(ref nodeHeaderHandlers, nodeHeader4, nodeHeader3);
                    // The loop repeats while CompareExchange returns a list other than the one
                    // combined against, meaning a concurrent add or remove won the race.
                    continue;
                } while (nodeHeader2 != nodeHeader3);
            }

            remove
            {
                // Lock-free remove, using the same compare-and-swap retry as add, so concurrent
                // subscribers are never lost.
                var nodeHeader2 = nodeHeaderHandlers;
                EventHandler<global::Client.Chart.SelectionTree> nodeHeader3;
                do
                {
                    nodeHeader3 = nodeHeader2;
                    EventHandler<global::Client.Chart.SelectionTree> nodeHeader4;
                    nodeHeader4 = (EventHandler<global::Client.Chart.SelectionTree>)global::Client.Chart.PageCollection.FreeDatabase(nodeHeader3, value);
                    nodeHeader2 = global::System.Threading.Interlocked.CompareExchange(ref nodeHeaderHandlers, nodeHeader4, nodeHeader3);
                    continue;
                } while (nodeHeader2 != nodeHeader3);
            }
        }

        /// <summary>
        /// Invokes all event handlers for the HeaderChanged event.
        /// </summary>
        /// <param name="old">The property which fires the event.</param>
        /// <param name="historyParameter">The value to pass to the event handler.</param>
        /// <param name="idx">The index for field.</param>
        public virtual void TestVector(object old, string historyParameter, long idx = 0L)
        {
            // A local copy is taken so a handler removed on another thread after the null check
            // cannot cause a null call.
            var nodeHeaderHandler = nodeHeaderHandlers;
            if (nodeHeaderHandler != null)
            {
                // Each call builds a new SelectionTree carrying the given text and index; idx
                // defaults to 0.
                global::Client.Chart.ContextSet.FreeDatabase(nodeHeaderHandler, old, new global::Client.Chart.SelectionTree(historyParameter, idx));
            }
        }
    }
}
