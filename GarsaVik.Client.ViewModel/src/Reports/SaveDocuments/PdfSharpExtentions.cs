/*
 * Finds the content area of a rendered MigraDoc document. It calls the non-public GetRenderInfos
 * method on the formatted document by reflection, passing 1, then reads LayoutInfo.ContentArea's
 * X, Y, Width and Height through DataHelper into an XRect.
 */
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using System.Reflection;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    internal static class PdfSharpExtentions
    {
        public static XRect RenderSize(this DocumentRenderer doc)
        {
            // The result is dynamic so that its first element can be indexed without naming its
            // internal element type.
            dynamic l = doc.FormattedDocument
                .GetType()
                .GetMethod("GetRenderInfos", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(doc.FormattedDocument, new object[] { 1 });
            var contentArea = DataHelper.ExGetPropValue(l[0], "LayoutInfo.ContentArea");

            return new XRect(
                DataHelper.ExGetPropValue(contentArea, "X"),
                DataHelper.ExGetPropValue(contentArea, "Y"),
                DataHelper.ExGetPropValue(contentArea, "Width"),
                DataHelper.ExGetPropValue(contentArea, "Height")
                );
        }
    }
}
