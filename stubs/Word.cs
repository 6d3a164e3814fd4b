// Stand-in for Word, the host program (Microsoft.Office.Interop.Word): only the members that the
// add-in calls. The thesaurus answers from thesaurus.txt in the program's folder; documents are read
// from .docx files through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdLanguageID { wdEnglishUS = 1033 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdOriginalFormat { wdOriginalDocumentFormat = 1 }
    public enum WdStatistic { wdStatisticPages = 2 }

    public class Application
    {
        // word -> (meaning, part-of-speech code) pairs, read once from thesaurus.txt.
        private static Dictionary<string, List<KeyValuePair<string, int>>> thesaurus;

        public Documents Documents { get; } = new Documents();
        public Selection Selection { get; } = new Selection();

        /// <summary>
        /// In this stub LanguageID is ignored and answers come from thesaurus.txt; real Word
        /// consults its thesaurus for the given language.
        /// </summary>
        public SynonymInfo get_SynonymInfo(string Word, ref object LanguageID)
        {
            if (thesaurus == null)
                thesaurus = LoadThesaurus(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "thesaurus.txt"));
            string word = Word.Trim().ToLowerInvariant();
            // Like Word, an inflected form is looked up under its base form.
            string[] forms = { word, word.TrimEnd('s'), word.EndsWith("ies") ? word.Substring(0, word.Length - 3) + "y" : word,
                               word.EndsWith("ed") ? word.Substring(0, word.Length - 2) : word, word.TrimEnd('d') };
            string known = forms.FirstOrDefault(f => thesaurus.ContainsKey(f));
            return new SynonymInfo(known == null ? new List<KeyValuePair<string, int>>() : thesaurus[known]);
        }

        // Each line: word, a tab, then groups "code:meaning,meaning" separated by ';'.
        private static Dictionary<string, List<KeyValuePair<string, int>>> LoadThesaurus(string path)
        {
            var result = new Dictionary<string, List<KeyValuePair<string, int>>>();
            foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('\t')))
            {
                string[] parts = line.Split('\t');
                result[parts[0]] = parts[1].Split(';').Select(g => g.Split(':'))
                    .SelectMany(g => g[1].Split(',').Select(m => new KeyValuePair<string, int>(m.Trim(), int.Parse(g[0]))))
                    .ToList();
            }
            return result;
        }
    }

    public class SynonymInfo
    {
        private readonly List<KeyValuePair<string, int>> entries;
        internal SynonymInfo(List<KeyValuePair<string, int>> entries) { this.entries = entries; }

        public int MeaningCount { get { return entries.Count; } }
        // Word hands out 1-based arrays.
        public object MeaningList { get { return OneBased(entries.Select(e => (object)e.Key).ToArray()); } }
        public object PartOfSpeechList { get { return OneBased(entries.Select(e => (object)e.Value).ToArray()); } }

        private static Array OneBased(object[] values)
        {
            Array array = Array.CreateInstance(typeof(object), new[] { values.Length }, new[] { 1 });
            for (int i = 0; i < values.Length; i++)
                array.SetValue(values[i], i + 1);
            return array;
        }
    }

    public class Selection
    {
        public string Text { get; set; } = "";
    }

    public class Range
    {
        public string Text { get; internal set; }
    }

    public class Documents
    {
        private readonly List<Document> open = new List<Document>();
        public int Count { get { return open.Count; } }

        /// <summary>
        /// Only FileName is used and only .docx is read; real Word applies options such as ReadOnly
        /// and Visible and opens other formats.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            Document doc = new Document(this);
            using (WordprocessingDocument file = WordprocessingDocument.Open((string)FileName, false))
            {
                var paragraphs = file.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().ToList();
                // Word gives each paragraph followed by '\r'.
                doc.Content.Text = string.Concat(paragraphs.Select(p => p.InnerText + "\r"));
                doc.Pages = 1 + paragraphs.SelectMany(p => p.Descendants<W.Break>()).Count(b => b.Type != null && b.Type.Value == W.BreakValues.Page);
            }
            open.Add(doc);
            return doc;
        }

        internal void Remove(Document doc) { open.Remove(doc); }
    }

    public class Document
    {
        private readonly Documents owner;
        internal int Pages;
        internal Document(Documents owner) { this.owner = owner; }

        public Range Content { get; } = new Range();

        /// <summary>
        /// This stub returns the count Open made, explicit page breaks plus one, for any Statistic
        /// and ignores the footnote argument; real Word lays the document out and returns the
        /// statistic asked for.
        /// </summary>
        public int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes)
        {
            return Pages;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            owner.Remove(this);
        }
    }
}
