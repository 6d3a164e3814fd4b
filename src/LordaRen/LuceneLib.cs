/*
 * createMissingIndexes turns the shipped phrase bank JSON and synonyms file into index folders
 * through writeIndex, but only where a folder is missing. All three indexes are written with
 * CustomAnalyzer, so their stemmed terms match queries analyzed the same way. searchIdeas opens
 * the phrase bank and WordNet folders, has NLP.Expand widen the text with synonyms, and folds the
 * ranked hits into distinct ideas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Snowball;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Tartarus.Snowball.Ext;
using Lucene.Net.Util;
using Newtonsoft.Json.Linq;

namespace LordaRen
{
    /// <summary>
    /// Builds the phrase bank and synonym indexes from the shipped data and searches them.
    /// </summary>
    class LuceneLib
    {
        /// <summary>
        /// Standard tokenizer, lower case, English stop words and the Snowball Porter stemmer.
        /// </summary>
        public class CustomAnalyzer : Analyzer
        {
            protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
            {
                // Lower-casing runs before the stop filter, whose English list is lower case, so
                // "The" is dropped; the stemmer runs last, so "studies" is tested as a stop word
                // before it becomes "studi".
                Tokenizer source = new StandardTokenizer(LuceneVersion.LUCENE_48, reader);
                TokenStream result = new LowerCaseFilter(LuceneVersion.LUCENE_48, source);
                result = new StopFilter(LuceneVersion.LUCENE_48, result, StopAnalyzer.ENGLISH_STOP_WORDS_SET);
                return new TokenStreamComponents(source, new SnowballFilter(result, new PorterStemmer()));
            }
        }

        public static string addinPath(string folder)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }

        /// <summary>
        /// Builds each index folder that is missing: the phrase bank index (one document a
        /// template) and, from the synonyms file, the custom synonym and WordNet indexes.
        /// </summary>
        public static void createMissingIndexes()
        {
            // Only existence is checked: an existing folder is never rebuilt, so a changed data
            // file takes effect only after its index folder is deleted.
            if (!System.IO.Directory.Exists(addinPath(GlobalVariables.PHRASEBANK_INDEX_FOLDER)))
            {
                // The JSON is read as categories, each an object of ideas, each an array of
                // template strings, with one document per template: a category holding one idea
                // with two templates yields two documents. The category and idea fields are
                // StringFields, stored whole for exact TermQuery matches, while contents is
                // analyzed.
                writeIndex(GlobalVariables.PHRASEBANK_INDEX_FOLDER, JObject.Parse(File.ReadAllText(addinPath(GlobalVariables.PHRASEBANK_DATA_FILE))).Properties()
                    .SelectMany(cat => ((JObject)cat.Value).Properties()
                    .SelectMany(idea => idea.Value.Select(template => new Document {
                        new StringField("category", cat.Name, Field.Store.YES),
                        new StringField("idea", idea.Name, Field.Store.YES),
                        new TextField("contents", (string)template, Field.Store.YES) }))));
            }
            foreach (string folder in new[] { GlobalVariables.CUSTOM_SYNONYM_INDEX_FOLDER, GlobalVariables.WORDNET_INDEX_FOLDER })
            {
                if (!System.IO.Directory.Exists(addinPath(folder)))
                {
                    // Both synonym folders receive the same documents, one per non-blank line of
                    // the synonyms file, trimmed.
                    writeIndex(folder, File.ReadAllLines(addinPath(GlobalVariables.SYNONYMS_DATA_FILE)).Where(l => l.Trim() != "")
                        .Select(group => new Document { new TextField("synonym", group.Trim(), Field.Store.YES) }));
                }
            }
        }

        private static void writeIndex(string folder, IEnumerable<Document> documents)
        {
            using (FSDirectory dir = FSDirectory.Open(new DirectoryInfo(addinPath(folder))))
            using (IndexWriter writer = new IndexWriter(dir, new IndexWriterConfig(LuceneVersion.LUCENE_48, new CustomAnalyzer())))
            {
                writer.AddDocuments(documents);
                writer.Commit();
            }
        }

        /// <summary>
        /// Expands the text with thesaurus synonyms, searches the phrase bank index and returns up
        /// to max distinct ideas of the hits, best first.
        /// </summary>
        public static List<string> searchIdeas(string text, string phrasebankFolder, string wordnetFolder, int max)
        {
            List<string> ideas = new List<string>();
            using (FSDirectory phrasebankDir = FSDirectory.Open(new DirectoryInfo(addinPath(phrasebankFolder))))
            using (FSDirectory wordnetDir = FSDirectory.Open(new DirectoryInfo(addinPath(wordnetFolder))))
            using (DirectoryReader phrasebankReader = DirectoryReader.Open(phrasebankDir))
            using (DirectoryReader wordnetReader = DirectoryReader.Open(wordnetDir))
            {
                IndexSearcher searcher = new IndexSearcher(phrasebankReader);
                Query query = NLP.Expand(text, new IndexSearcher(wordnetReader), new CustomAnalyzer(),
                    new StandardAnalyzer(LuceneVersion.LUCENE_48), "contents", 0.5f, false, true);
                // MaxDoc + 1 asks for more hits than the index holds, so every match is ranked
                // before ideas are picked.
                foreach (ScoreDoc hit in searcher.Search(query, phrasebankReader.MaxDoc + 1).ScoreDocs)
                {
                    string idea = searcher.Doc(hit.Doc).Get("idea");
                    // Each idea keeps the rank of its best hit: ideas A, A, B, C in hit order with
                    // max 2 give [A, B]; later hits are still read but add nothing.
                    if (ideas.Count < max && !ideas.Contains(idea))
                        ideas.Add(idea);
                }
            }
            return ideas;
        }
    }
}
