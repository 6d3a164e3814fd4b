/*
 * Writes throwaway PDF, Word and text files to the temp folder, then checks that each extractor
 * returns cleaned text and rejects oversized or unreadable input with a fixed message. Pdf() and
 * Docx() build real files with the PdfPig writer and the Open XML SDK. The text test changes the
 * global sentence-detection flag and restores it in a finally block, because that static value is
 * shared with every other test in the "addin" collection. The Word tests also check that the
 * host's Word instance has no documents left open.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace LordaRen.Tests
{
    [Collection("addin")]
    public class TextExtractorLibTests
    {
        private const string Prose1 = "The results show a clear link between the two groups in this study.";
        private const string Prose2 = "the second page holds one more line of plain prose for the test.";
        private readonly AddinHost host;

        public TextExtractorLibTests(AddinHost host) { this.host = host; }

        private static string TempFile(string extension)
        {
            // A GUID name keeps each test's files apart; the tests never delete them.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        /// <summary>
        /// Each inner array is one page. Line i is drawn in 10-point Helvetica at x 25 and y 700 -
        /// 20i, so the third line sits at y 660.
        /// </summary>
        private static string Pdf(params string[][] pages)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (string[] lines in pages)
            {
                PdfPageBuilder page = builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
                for (int i = 0; i < lines.Length; i++)
                    page.AddText(lines[i], 10, new PdfPoint(25, 700 - 20 * i), font);
            }
            string path = TempFile(".pdf");
            File.WriteAllBytes(path, builder.Build());
            return path;
        }

        /// <summary>
        /// The paragraphs come first, then pageBreaks extra paragraphs that each hold a page break.
        /// The result is pageBreaks + 1 pages, which is one page over the limit when pageBreaks
        /// equals IMPORT_PAGE_LIMIT.
        /// </summary>
        private static string Docx(int pageBreaks, params string[] paragraphs)
        {
            string path = TempFile(".docx");
            // Disposing the document saves the package, which is why the path is returned only
            // after the using block ends.
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                Body body = new Body(paragraphs.Select(p => new Paragraph(new Run(new Text(p)))));
                for (int i = 0; i < pageBreaks; i++)
                    body.AppendChild(new Paragraph(new Run(new Break { Type = BreakValues.Page })));
                doc.AddMainDocumentPart().Document = new Document(body);
            }
            return path;
        }

        [Fact]
        public void PdfGivesOneCleanedEntryAPageAndRejectsBadFiles()
        {
            // Each page yields one entry ending in "\n". The capitalised heading on the first page
            // is expected to be dropped.
            Assert.Equal(new[] { Prose1 + "\n", Prose2 + "\n" }, TextExtractorLib.pdf_getText(Pdf(new[] { "Results And Discussion", Prose1 }, new[] { Prose2 })));

            Assert.Equal("Page limit exceeded !!", Assert.Throws<Exception>(() =>
                TextExtractorLib.pdf_getText(Pdf(Enumerable.Repeat(new[] { Prose1 }, GlobalVariables.IMPORT_PAGE_LIMIT + 1).ToArray()))).Message);

            string notPdf = TempFile(".pdf");
            // Plain text saved under a .pdf name is expected to fail with the file error.
            File.WriteAllText(notPdf, Prose1);
            Assert.Equal("File error !!", Assert.Throws<Exception>(() => TextExtractorLib.pdf_getText(notPdf)).Message);
        }

        [Fact]
        public void WordDocumentIsCleanedAndClosed()
        {
            Assert.Equal(new[] { Prose1 + "\n" }, TextExtractorLib.word_getText(Docx(0, "1 Introduction", Prose1)));
            // A count of zero shows the extractor closed the document it opened.
            Assert.Equal(0, host.Word.Documents.Count);

            Assert.Equal("Too big !!", Assert.Throws<Exception>(() => TextExtractorLib.word_getText(Docx(GlobalVariables.IMPORT_PAGE_LIMIT, Prose1))).Message);
            // The document must be closed even when extraction throws.
            Assert.Equal(0, host.Word.Documents.Count);
        }

        [Fact]
        public void TextFileComesIn5000CharacterBlocksUnder200000Bytes()
        {
            string path = TempFile(".txt");
            // Takes the first 12000 characters, which at up to 5000 per block splits into 5000,
            // 5000 and 2000, giving three entries.
            File.WriteAllText(path, string.Concat(Enumerable.Repeat(Prose1 + "\n", 200)).Substring(0, 12000));
            Assert.Equal(3, TextExtractorLib.txt_getText(path).Count);

            // This flag is static and shared, so the finally block sets it back for the tests that
            // run later.
            GlobalVariables.SENTENCE_DETECTION = false;
            try
            {
                string last = TextExtractorLib.txt_getText(path)[2];
                string[] pieces = last.Split(new[] { GlobalVariables.SENTENCE_NODETECT_MARKER }, StringSplitOptions.None);
                // 2000 characters, line breaks turned into spaces: ten pieces of 200, then nothing after the last marker.
                Assert.Equal(Enumerable.Repeat(200, 10).Concat(new[] { 0 }), pieces.Select(p => p.Length));
            }
            finally
            {
                GlobalVariables.SENTENCE_DETECTION = true;
            }

            // 'a' is one byte in the UTF-8 that File.WriteAllText uses, so this file is 200001
            // bytes, one over the size limit.
            File.WriteAllText(path, new string('a', 200001));
            Assert.Equal("Too big !!", Assert.Throws<Exception>(() => TextExtractorLib.txt_getText(path)).Message);
        }

        [Fact]
        public void DeclutterKeepsProseAndDropsHeadingsTablesSymbolsAndPeriods()
        {
            // Lines are joined with "\r" so that declutter_text treats each test line as a
            // separate line.
            string text = string.Join("\r", new[] {
                "Results And Discussion",
                "This Line Has Far Too Many Capital Words In It For Prose",
                "the values were 1234 5678 9012 3456 7890 1234 and 5678 in all",
                "the ### *** %%% $$$ &&& line is full of odd marks here",
                "one. two. three. four. five. six. seven. eight. nine. ten.",
                "2.1 This sentence comes after a section number and stays here.",
                "\u2022 the bullet marker goes from this line of prose as well",
                Prose1 });

            // Only three lines survive: the section-numbered line with its number removed and a
            // trailing space, the bullet line with only its leading space left, and Prose1. The
            // heading, the capitalised line, the number-heavy line, the symbol line and the line
            // of short period-ended words are all dropped.
            Assert.Equal("This sentence comes after a section number and stays here. \n"
                + " the bullet marker goes from this line of prose as well\n" + Prose1 + "\n", TextExtractorLib.declutter_text(text));
        }
    }
}
