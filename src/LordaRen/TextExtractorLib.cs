/*
 * Reads text from PDF, Word and plain-text files into a list of strings: one entry per PDF page,
 * one for a whole Word document, and one per 5000-character slice of a text file. Each reader
 * first enforces a size limit, then sends the raw text through declutter_text when
 * GlobalVariables.SENTENCE_DETECTION is true, or through split_text otherwise. declutter_text
 * keeps only lines that pass word-count and character-ratio filters. split_text flattens
 * whitespace and cuts the text into 200-character pieces, each followed by
 * SENTENCE_NODETECT_MARKER. Failures reach callers as a plain Exception carrying only a message.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using AddinExpress.MSO;
using System.Reflection;
using System.Text.RegularExpressions;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Content;
using Microsoft.Office.Interop.Word;
using System.Speech.Synthesis;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis;
using Lucene.Net.QueryParsers.Classic;

namespace LordaRen
{
    class TextExtractorLib
    {
        /// <summary>
        /// Cleans the text with regex replacements, then keeps each line-pattern match that passes
        /// the filters below, in order and followed by "\n". It returns an empty string when no
        /// line passes.
        /// </summary>
        public static string declutter_text(string currentText)
        {
            Regex search_line_pattern = new Regex(GlobalVariables.RE_LINE_PATTERN);
            Regex search_title = new Regex(GlobalVariables.RE_TITLE_PATTERN);
            Regex search_capitalized = new Regex(GlobalVariables.RE_CAPITALIZED_WORDS_PATTERN);
            Regex search_all_capitalized = new Regex(GlobalVariables.RE_ALL_CAPITALIZED_WORDS_PATTERN);
            Regex search_words = new Regex(GlobalVariables.RE_WORDS_PATTERN);
            Regex search_numbers = new Regex(GlobalVariables.RE_NUMBERS_PATTERN);
            Regex search_periods = new Regex(GlobalVariables.RE_PERIOD_PATTERN);
            Regex search_symbols = new Regex(GlobalVariables.RE_SYMBOLS_PATTERN);
            Regex search_multi_space = new Regex("[\\s]{2,}");
            Regex search_multi_space_2 = new Regex(GlobalVariables.RE_MULTI_SPACE_PATTERN);
            Regex rich_text_marker = new Regex(GlobalVariables.RE_MARKER_PATTERN);
            Regex search_word_part_sentence = new Regex(GlobalVariables.RE_RICH_TEXT_PATTERN);

            string new_text = string.Empty;


            //join words hyphenated across line breaks
            currentText = Regex.Replace(currentText, @"-(\n|\r)", "");

            // Removes a hyphen together with all whitespace after it, so "well- known" becomes
            // "wellknown" and "a - b" becomes "a b".
            Regex anti_hyphen = new Regex("-\\s{1,}");
            currentText = anti_hyphen.Replace(currentText, "");

            //remove markers
            currentText = rich_text_marker.Replace(currentText, "");

            // The replacement refers to a group named title, so RE_TITLE_PATTERN must define that
            // group. The matched title is kept and a space is appended after it.
            currentText = search_title.Replace(currentText, "${title} ");

            currentText = search_word_part_sentence.Replace(currentText, "");

            // Wraps the text in newlines so that text at the very start and end is bordered by a
            // line break, like every inner line.
            currentText = "\n" + currentText + "\n";

            foreach (Match match in search_line_pattern.Matches(currentText))
            {

                // Line breaks inside a match become spaces only for counting; the text that is
                // kept is the untouched match.Value.
                string line = Regex.Replace(match.Value, "\\n+|\\r+", " ");

                MatchCollection mc_capitalized = search_capitalized.Matches(line);
                MatchCollection mc_all_capitalized = search_all_capitalized.Matches(line);

                MatchCollection mc_words = search_words.Matches(line);

                // The checks use integer division, so with 12 words a line may have at most 2
                // capitalized and 2 all-capitalized matches. Any line with fewer than 4 words
                // gives a limit of 0 and is rejected.
                if (mc_words.Count > GlobalVariables.MIN_LINE_WORD_COUNT && mc_words.Count < GlobalVariables.MAX_LINE_WORD_COUNT && mc_all_capitalized.Count < mc_words.Count / 4 && mc_capitalized.Count < mc_words.Count / 4)
                {

                    MatchCollection mc_numbers = search_numbers.Matches(line);
                    MatchCollection mc_periods = search_periods.Matches(line);
                    MatchCollection mc_symbols = search_symbols.Matches(line);
                    MatchCollection mc_multi_space = search_multi_space.Matches(line);
                    MatchCollection mc_multi_space_2 = search_multi_space_2.Matches(line);

                    // The symbol and number limits are a quarter of the line's character length.
                    // The multi-space limit is 1.5 times the word count, truncated, so 10 words
                    // allow at most 14 runs of two or more whitespace characters.
                    // RE_MULTI_SPACE_PATTERN may match at most once.
                    if (mc_periods.Count < GlobalVariables.PERIOD_COUNT_THRESHOLD
                        && mc_symbols.Count < line.Length / 4
                        && mc_multi_space.Count < (int)(mc_words.Count * 1.5f)
                        && mc_multi_space_2.Count < 2
                        && mc_numbers.Count < line.Length / 4
                        )
                    {
                        new_text = new_text + match.Value + "\n";
                    }
                }
            }
            return new_text;
        }//declutter_text

        /// <summary>
        /// Collapses line breaks and whitespace runs into single spaces, then appends each
        /// 200-character piece followed by the no-detect marker. Empty input returns an empty
        /// string.
        /// </summary>
        public static string split_text(string currentText)
        {
            string new_text = string.Empty;

            currentText = Regex.Replace(currentText, "\\n+|\\r+", " ");
            currentText = Regex.Replace(currentText, "[\\s]{2,}", " ");

            int textSplitCount = currentText.Length;

            for (int j = 0; j < currentText.Length; j += 200)
            {
                // The last piece takes what remains. For 450 characters the pieces start at 0, 200
                // and 400, and the last one holds 50 characters.
                if (j + 200 > currentText.Length - 1)
                {
                    textSplitCount = currentText.Length - j;
                }
                else
                {
                    textSplitCount = 200;
                }

                new_text += currentText.Substring(j, textSplitCount) + GlobalVariables.SENTENCE_NODETECT_MARKER;
            }
            return new_text;
        }//split_text

        public static List<string> pdf_getText(string filename)
        {

            string new_text = string.Empty;
            PDFFixedDocument doc = null;
            FileStream fs = null;

            try
            {
                // Opens the file read-only but still lets other readers share it.
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                doc = new PDFFixedDocument(fs);
            }
            catch (Exception)
            {
                // The stream is disposed before the rethrow, and any open or parse error is
                // replaced by the same "File error !!" message.
                if (fs != null)
                    fs.Dispose();
                throw new Exception("File error !!");
            }

            try
            {
                // The page limit is checked inside the second try, so the catch below still
                // disposes the stream.
                if (doc.Pages.Count > GlobalVariables.IMPORT_PAGE_LIMIT)
                {
                    throw new Exception("Page limit exceeded !!");
                }

                List<string> arr = new List<string>();

                for (int i = 0; i < doc.Pages.Count; i++)
                {
                    try
                    {
                        PDFContentExtractor textExtractor = new PDFContentExtractor(doc.Pages[i]);

                        new_text = textExtractor.ExtractText();

                    }
                    catch
                    {
                        // A failure on any single page aborts the whole file rather than skipping
                        // that page.
                        throw new Exception("File error !!");
                    }

                    if (GlobalVariables.SENTENCE_DETECTION == true)
                        arr.Add(declutter_text(new_text));
                    else
                        arr.Add(split_text(new_text));
                }
                fs.Dispose();
                return arr;
            }
            catch (Exception f)
            {
                // Disposes the stream, then rethrows only the message, so callers lose the
                // original exception type.
                fs.Dispose();
                throw new Exception(f.Message);
            }

        }//pdf_getText

        /// <summary>
        /// Opens the file in the add-in's running Word application, read-only and invisible.
        /// Missing.Value fills the optional arguments that are not used. The whole document becomes
        /// a single list entry.
        /// </summary>
        public static List<string> word_getText(string filename)
        {
            List<string> arr = new List<string>();

            object fNameObj = filename;
            Microsoft.Office.Interop.Word.Document app_doc = null;

            object missing = System.Reflection.Missing.Value;
            object readOnly = true;
            object isVisible = false;
            object doNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            object originalFormat = Microsoft.Office.Interop.Word.WdOriginalFormat.wdOriginalDocumentFormat;
            object routeDocument = false;

            string new_text = string.Empty;
            string new_excerpt = string.Empty;

            try
            {
                app_doc = AddinModule.CurrentInstance.WordApp.Documents.Open(ref fNameObj, ref missing, ref readOnly,
                                                                ref missing, ref missing, ref missing, ref missing,
                                                                ref missing, ref missing, ref missing, ref missing,
                                                                ref isVisible, ref missing, ref missing, ref missing, ref missing);

                // The page count comes from Word's own statistics, and an over-limit document is
                // closed by the catch below.
                if (app_doc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticPages, false) > GlobalVariables.IMPORT_PAGE_LIMIT)
                {
                    throw new Exception("Too big !!");
                }
                if (GlobalVariables.SENTENCE_DETECTION == true)
                    arr.Add(declutter_text(app_doc.Content.Text));
                else
                    arr.Add(split_text(app_doc.Content.Text));

                if (app_doc != null)
                {
                    app_doc.Close(ref doNotSaveChanges, ref originalFormat, ref routeDocument);
                }
                return arr;
            }
            catch (Exception e)
            {
                // Errors while closing are swallowed so that the original message is the one
                // rethrown.
                if (app_doc != null)
                {
                    try { app_doc.Close(ref doNotSaveChanges, ref originalFormat, ref routeDocument); }
                    catch { }
                }
                throw new Exception(e.Message);
            }
        }//word_getText

        public static List<string> txt_getText(string filename)
        {
            FileInfo fInfo = new FileInfo(filename);
            // The limit is on bytes and is checked before the try, so this exception reaches the
            // caller directly.
            if (fInfo.Length > 200000) //200k limit for text files
            {
                throw new Exception("Too big !!");
            }
            try
            {
                List<string> arr = new List<string>();

                // ISO-8859-1 maps each byte to one character, so at most 200000 characters are
                // read, which gives at most 40 slices.
                StreamReader t = new StreamReader(filename, Encoding.GetEncoding("iso-8859-1"));
                string new_text = t.ReadToEnd();
                t.Close();

                int textSplitCount = new_text.Length;

                // Slices are cut every 5000 characters with no regard to line breaks, so a line
                // can be split across two slices before it is filtered. For 12000 characters the
                // slices hold 5000, 5000 and 2000 characters.
                for (int j = 0; j < new_text.Length; j += 5000)
                {
                    if (j + 5000 > new_text.Length - 1)
                    {
                        textSplitCount = new_text.Length - j;
                    }
                    else
                    {
                        textSplitCount = 5000;
                    }
                    if (GlobalVariables.SENTENCE_DETECTION == true)
                        arr.Add(declutter_text(new_text.Substring(j, textSplitCount)));
                    else
                        arr.Add(split_text(new_text.Substring(j, textSplitCount)));
                }
                return arr;
            }
            catch (Exception ee)
            {
                throw new Exception(ee.Message);
            }
        }//txt_getText
    }
}
