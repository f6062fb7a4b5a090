using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel.Reports.SaveDocuments;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using Xunit;

namespace Tests.ViewModel
{
    public class ReportDocumentsTests
    {
        private static string TemplateFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(HtmlReport).Assembly.Location), "reports", HtmlReport.TemplateFolderName); }
        }

        [Fact]
        public void TheHtmlTemplateHoldsOnlyTokensTheSaverCanFill()
        {
            var page = File.ReadAllText(Path.Combine(TemplateFolder, HtmlReport.TemplateFileName));
            var tokens = Regex.Matches(page, @"\{(.+?)\}").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.Contains("Criterion", tokens);
            Assert.Contains("Opened", tokens);
            Assert.All(tokens, t => Assert.Matches("^[A-Za-z]+$", t));

            var filled = DataHelper.ReplaceTokens(page, tokens.ToDictionary(t => t, t => "<i>" + t + "</i>"));
            Assert.DoesNotContain("{", filled);
            Assert.Contains("<i>Closed</i>", filled);
        }

        [Fact]
        public void APdfTableIsRenderedThroughMigraDocCore()
        {
            var document = new Document();
            document.Styles["Normal"].Font.Name = "DejaVu Sans";
            var table = document.AddSection().AddTable();
            table.Borders.Width = 0.8;
            table.AddColumn(Unit.FromPoint(260));
            table.AddColumn(Unit.FromPoint(130)).Format.Alignment = ParagraphAlignment.Right;
            var header = table.AddRow();
            header.HeadingFormat = true;
            header.Cells[0].AddParagraph("Criterion");
            header.Cells[1].AddParagraph("Profit");
            for (var i = 0; i < 60; i++)
            {
                var row = table.AddRow();
                row.Cells[0].AddParagraph("Deal " + i);
                row.Cells[1].AddParagraph((i * 1.5).ToString("N2"));
            }

            var renderer = new PdfDocumentRenderer(true) { Document = document };
            renderer.RenderDocument();
            Assert.True(renderer.PdfDocument.PageCount >= 2);
            using (var pdf = new MemoryStream())
            {
                renderer.PdfDocument.Save(pdf, false);
                var head = System.Text.Encoding.ASCII.GetString(pdf.ToArray(), 0, 5);
                Assert.Equal("%PDF-", head);
            }
        }
    }
}
