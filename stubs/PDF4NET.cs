// Stand-in for PDF4NET (O2S.Components.PDF4NET): opens a PDF and extracts the text of a page,
// handing the work on to PdfPig.
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace O2S.Components.PDF4NET
{
    public class PDFFixedDocument
    {
        public PDFFixedDocument(Stream stream)
        {
            PdfDocument document = PdfDocument.Open(stream);
            Pages = new PDFPageCollection(document);
        }

        public PDFPageCollection Pages { get; }
    }

    public class PDFPageCollection
    {
        private readonly PdfDocument document;
        internal PDFPageCollection(PdfDocument document) { this.document = document; }

        public int Count { get { return document.NumberOfPages; } }

        public PDFPage this[int index] { get { return new PDFPage(document, index + 1); } }
    }

    public class PDFPage
    {
        internal readonly PdfDocument Document;
        internal readonly int Number;
        internal PDFPage(PdfDocument document, int number) { Document = document; Number = number; }
    }
}

namespace O2S.Components.PDF4NET.Content
{
    public class PDFContentExtractor
    {
        private readonly PDFPage page;
        public PDFContentExtractor(PDFPage page) { this.page = page; }

        // The page's text in reading order, one line of the page a line.
        public string ExtractText()
        {
            return ContentOrderTextExtractor.GetText(page.Document.GetPage(page.Number));
        }
    }
}
