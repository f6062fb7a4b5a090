using System.Collections.Generic;
using System.IO;
using System.Text;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using Xunit;

namespace Tests.LayoutControls
{
    /// <summary>
    /// The parts of the HTML report export that run without WPF: the template, the cell text and
    /// the free folder the report goes to.
    /// </summary>
    public class HtmlExportTests
    {
        private class Position
        {
            public Instrument Instrument { get; set; }
        }

        private class Instrument
        {
            public string Name { get; set; }
        }

        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "html-" + Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void TemplateTokensAreReplacedAndCellTextIsEscaped()
        {
            string templatePath = Path.Combine(NewFolder(), "report.html");
            File.WriteAllText(templatePath, "<h1>{title}</h1>{rows}");
            var template = new HTemplate(templatePath);
            var position = new Position { Instrument = new Instrument { Name = "<EUR&USD>" } };
            string cell = DataHelper.RenderHarmlessHtml((string)position.ExGetPropValue("Instrument.Name"));
            template.Tokens["title"] = "Report";
            template.Tokens["rows"] = new StringBuilder().AppendTag("td", new StringBuilder().AppendAttribute("class", "first"), cell).ToString();

            Assert.Equal("<h1>Report</h1><td class=\"first\">&lt;EUR&amp;USD&gt;</td>",
                DataHelper.ReplaceTokens(template.Template, template.Tokens));
            Assert.Throws<KeyNotFoundException>(() => DataHelper.ReplaceTokens("{missing}", template.Tokens));
            Assert.Throws<FileNotFoundException>(() => new HTemplate(templatePath + ".none"));
        }

        [Fact]
        public void ReportFolderAndFileGetFreeNames()
        {
            string folder = Path.Combine(NewFolder(), "Report");
            Assert.Equal(folder, folder.GetFreeFolderName());
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(folder + "(1)");
            Assert.Equal(folder + "(2)", folder.GetFreeFolderName());

            string file = Path.Combine(folder, "report.pdf");
            File.WriteAllText(file, "x");
            Assert.Equal(Path.Combine(folder, "report(1).pdf"), file.GetFreeFileName());
            Assert.Equal(1, new DirectoryInfo(Path.GetDirectoryName(folder)).DirectorySize());
        }
    }
}
