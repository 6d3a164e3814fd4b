/*
 * Tags the words of a piece of text with two-letter part-of-speech codes from Word's thesaurus,
 * reached through AddinModule.CurrentInstance.WordApp. It then prunes those tags with neighbour
 * templates and approved word lists, cuts the tagged text into phrases and highlight snippets, and
 * expands Lucene queries with thesaurus meanings. contextFreeText is the hub: it splits text into
 * lines and tokens and tags each token through posTagging, isSynonym or GetSynonyms. It can then
 * run filterNounsVerbs and findWordSense over the tag list, and it emits each token wrapped on
 * both sides by the same tag, such as <NN>house<NN>. extractPhrase and highlightPhrase consume
 * that tagged form, so the doubled tag and the <XX> code for rejected words are conventions they
 * share. Each Word thesaurus call sits in a try block, and a failure returns a default (false, an
 * empty list, or the cleaned word itself) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;

using Lucene.Net.Search;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Analysis;
using Lucene.Net.Store;
using Lucene.Net.Index;
using Lucene.Net.Util;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;

using System.IO;

namespace LordaRen
{
    /// <summary>
    /// Has no fields; callers use the static members, which read their settings from
    /// GlobalVariables and, for thesaurus lookups, use the Word application object reached through
    /// AddinModule.CurrentInstance.
    /// </summary>
    class NLP
    {
        public NLP()
        { }
        
        private string GetContextFreeWords(string text)
        {

            return text;
        }


        private string ExpandQuery(string text)
        {

            return text;
        }

        /// <summary>
        /// Reports whether Word's US English thesaurus lists at least one meaning for the cleaned
        /// word; any exception from the Word call gives false.
        /// </summary>
        public static bool isSynonym(string word)
        {
            // The language ID is boxed into an object because get_SynonymInfo takes it by
            // reference.
            object _lID = WdLanguageID.wdEnglishUS;
            // Characters matched by RE_WORD_PATTERN are deleted first, so the thesaurus sees the
            // word without them.
            string wordTemp = Regex.Replace(word, GlobalVariables.RE_WORD_PATTERN, "");
            SynonymInfo meanings;
            try
            {
                meanings = AddinModule.CurrentInstance.WordApp.get_SynonymInfo(wordTemp, ref _lID);
            }
            catch (Exception exc)
            {
                return false;
            }
            // Zero listed meanings gives false, the same answer as a failed lookup.
            if (meanings.MeaningCount > 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns the thesaurus meaning entries for the cleaned word as strings, in the
        /// thesaurus's order; a failed Word call yields an empty list. Expand stems these entries
        /// and adds them to queries as alternative terms.
        /// </summary>
        public static List<string> getSynonymList(string word)
        {
            List<string> _synList = new List<string>();
            object _lID = WdLanguageID.wdEnglishUS;
            string wordTemp = Regex.Replace(word, GlobalVariables.RE_WORD_PATTERN, "");
            Array meanings;
            try
            {
                meanings = AddinModule.CurrentInstance.WordApp.get_SynonymInfo(wordTemp, ref _lID).MeaningList as Array;

            }
            catch (Exception exc)
            {
                return _synList;
            }
            if (meanings.Length >= 1)
            {
                // The loop reads indices 1 through Length, matching the 1-based array that Word
                // returns.
                for (int j = 1; j <= meanings.Length; j++)
                {
                    _synList.Add(meanings.GetValue(j).ToString());
                }
            }

            return _synList;
        }

        /// <summary>
        /// Logic:- read all 'part of speech' values of the word. The word is taken as a noun
        /// only if every 'part of speech' value is a noun
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        public static bool isNoun( string word )
        {
            // Starts false, so an empty part-of-speech list and a failed lookup both report
            // not-a-noun.
            bool isNoun = false;
            string wordTemp = Regex.Replace(word, GlobalVariables.RE_WORD_PATTERN, "");
            object _lID = WdLanguageID.wdEnglishUS;
            SynonymInfo meanings;
            try
            {
                meanings = AddinModule.CurrentInstance.WordApp.get_SynonymInfo(wordTemp, ref _lID);
            }
            catch (Exception exc)
            {
                return isNoun;
            }

            Array partsOfSpeech = meanings.PartOfSpeechList as Array;

            for (int j = 1; j <= partsOfSpeech.Length; j++)
            {
                // Value 1 is the noun entry, the same index that maps to NN in the posLUT tables
                // below; the first other value clears the flag and ends the scan.
                if ((int)partsOfSpeech.GetValue(j) == 1)
                {
                    isNoun = true;
                }
                else
                {
                    isNoun = false;
                    break;
                }
            }

            return isNoun;
        }



        /// <summary>
        /// Parse selectText to remove brackets, punctuations, etc.
        /// There a three type of ways to assign type to parsed text
        /// 1) Assign <SY></SY> to expand synonyms
        /// 2) Any PartOfSpeech
        /// 3) Assign <T1></T1> to word belonging to Most Similar Text
        ///               <T2></T2> Similar Text
        ///               <T3></T3> Least Similar Text
        ///               <T4></T4> Does not belong to context of text
        /// </summary>
        /// <param name="selectText"></param>
        /// <param name="type">1,2,3</param>
        /// <returns></returns>
        public static string contextFreeText(string selectText, int type, bool applyNounListFilter, bool applyVerbListFilter, bool applyNounVerbPatternFilter, bool applySenseClassifier)
        {
            // Output is built as ' ' + tag + token + tag, with the same tag on both sides, e.g. '
            // <NN>cat<NN>'; the regexes in extractPhrase depend on that doubled tag. For type 1
            // tokens are appended inside the token loop and tags stays empty, so the second loop
            // adds nothing.
            string contextFreeText = string.Empty;

            // tags, synFlags and tokenTexts are parallel lists: entry i of each describes the same
            // token across all lines, and the filters below keep the list length, so index i stays
            // aligned.
            List<string> tags = new List<string>();

            List<bool> synFlags = new List<bool>();

            List<string> tokenTexts = new List<string>();

            string _tempTaggingParsedText = string.Empty;
            string _tempContextParsedText = string.Empty;

            // Blank lines are skipped, and tokens from the remaining lines go into the same flat
            // lists, so line breaks do not survive into the output.
            string[] lines = selectText.Split(GlobalVariables.lineSeperators);

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim() != "")
                {
                    _tempTaggingParsedText = string.Empty;
                    _tempContextParsedText = string.Empty;

                    if (type == 3)
                    {
                        // Type 3 builds its reference text by tagging the whole selectText as type
                        // 2 and extracting mode 1 phrases. It keeps every fragment except the
                        // last, which extractPhrase appends as the full marked-up text. The value
                        // depends only on selectText, so each non-blank line recomputes the same
                        // result.
                        List<string> frags = extractPhrase(NLP.contextFreeText(selectText, 2, false, false, false, false), 1);
                        for (int j = 0; j < frags.Count - 1; j++)
                        {
                            _tempContextParsedText += frags[j];
                        }
                    }

                    string[] tokens = lines[i].Split(GlobalVariables.wordSeperators, StringSplitOptions.RemoveEmptyEntries);

                    for (int j = 0; j < tokens.Length; j++)
                    {
                        if (type == 1)
                        {
                            if (isSynonym(tokens[j]))
                            {
                                contextFreeText = contextFreeText + " <SY>" + tokens[j] + "</SY>";
                            }
                            else
                            {
                                contextFreeText = contextFreeText + " " + tokens[j];
                            }
                        }
                        else if (type == 2)
                        {
                            // Type 2 only collects tags here; wrapping happens after the optional
                            // filters, so they can change a tag before it is written.
                            tags.Add(posTagging(tokens[j], applyNounListFilter, applyVerbListFilter));
                            tokenTexts.Add(tokens[j]);
                        }
                        else if (type == 3)
                        {
                            // A token counts as having synonyms only when the Lucene synonym index
                            // yields more than one other term.
                            if (GetSynonyms(tokens[j]).Count > 1)
                            {
                                synFlags.Add(true);
                            }
                            else
                            {
                                synFlags.Add(false);
                            }
                            tags.Add(posTagging(tokens[j], applyNounListFilter, applyVerbListFilter));
                            tokenTexts.Add(tokens[j]);
                        }
                    }

                }
            }

            // posTaggedTokens is the same list object as tags, and both filters change and return
            // their argument, so later reads of posTaggedTokens see the filtered tags.
            List<string> posTaggedTokens = tags;

            if (applyNounVerbPatternFilter)
            {
                tags = filterNounsVerbs(tags);
            }
            if (applySenseClassifier)
            {
                tags = findWordSense(tags);
            }

            string _meaningTag = string.Empty;

            for (int i = 0; i < tags.Count; i++)
            {
                if (type == 3)
                {

                    // The exact single tags <EE>, <FF>, <VB> and <PP> get <T1> when the token text
                    // appears in the reference text and <T2> otherwise. This is a substring test,
                    // so 'cat' also matches inside 'catalog'.
                    if (tags[i].CompareTo("<EE>") == 0 || tags[i].CompareTo("<FF>") == 0 || tags[i].CompareTo("<VB>") == 0 || tags[i].CompareTo("<PP>") == 0)
                    {
                        if (_tempContextParsedText.Contains(tokenTexts[i]))
                        {
                            _meaningTag = "<T1>";
                        }
                        else
                        {
                            _meaningTag = "<T2>";
                        }
                    }
                    else
                    {
                        // The branches run in order and the first match decides. A token tagged
                        // <NN|VB> with synonyms and found in the reference text gets <T1>, and the
                        // same tag without synonyms falls through to <T3>. A token tagged <XX>
                        // reaches the <T4> branch whatever its synonym flag, since the earlier
                        // tests look for other codes.
                        if (tags[i].Contains("<NN|VB>") && synFlags[i])
                        {
                            if (_tempContextParsedText.Contains(tokenTexts[i]))
                            {
                                _meaningTag = "<T1>";
                            }
                            else
                            {
                                _meaningTag = "<T2>";
                            }
                        }
                        else if ((tags[i].Contains("EE") || tags[i].Contains("FF") || tags[i].Contains("PP")) &&
                            !tags[i].Contains("NN") && synFlags[i])
                        {
                            if (_tempContextParsedText.Contains(tokenTexts[i]))
                            {
                                _meaningTag = "<T1>";
                            }
                            else
                            {
                                _meaningTag = "<T2>";
                            }
                        }
                        else if (posTaggedTokens[i].Contains("<NN|VB>") && synFlags[i])
                        {
                            _meaningTag = "<T2>";
                        }
                        else if (tags[i].Contains("<NN>") && synFlags[i])
                        {
                            _meaningTag = "<T2>";
                        }
                        else if ((tags[i].Contains("EE") || tags[i].Contains("FF") || tags[i].Contains("PP")) &&
                            !tags[i].Contains("NN") && !synFlags[i])
                        {
                            _meaningTag = "<T2>";
                        }
                        else if (posTaggedTokens[i].Contains("<NN|VB>") && !synFlags[i])
                        {
                            _meaningTag = "<T3>";
                        }
                        else if (tags[i].Contains("XX"))
                        {
                            _meaningTag = "<T4>";
                        }
                        else
                        {
                            // Remaining tags such as <AA>, <PN>, <CN> or <CC> fall to <T3>.
                            _meaningTag = "<T3>";
                        }
                    }

                    // The token is wrapped in its <Tn> code on both sides; extractPhrase mode 4
                    // groups the words by these codes.
                    contextFreeText = contextFreeText + " " + _meaningTag + tokenTexts[i] + _meaningTag;
                    
                }
                else
                {
                    // For type 2 the token is wrapped in its own part-of-speech tag.
                    contextFreeText = contextFreeText + " " + tags[i] + tokenTexts[i] + tags[i];
                }

                
            }



            return contextFreeText;
        }

        /// <summary>
        /// Rewrites tags in the caller's list in place and returns that same list. Decisions read
        /// neighbours from tagListResult, a copy taken first, so a tag already turned into
        /// &lt;XX&gt; in this pass does not sway the next position.
        /// </summary>
        public static List<string> filterNounsVerbs(List<string> tagList)
        {
            List<string> tagListResult = new List<string>(tagList);


            #region Pattern Filter
            // Only interior positions have two neighbours; the first and last tags are handled
            // after the loop.
            for (int i = 1; i < tagList.Count - 1; i++)
            {
                try
                {
                    // An interior <NN> survives only if the string 'previous next', e.g. '<AA>
                    // <PP>', is found in NOUN_TEMPLATE; otherwise it becomes <XX>.
                    if (tagListResult[i].CompareTo("<NN>") == 0)
                    {
                        String _temp = tagListResult[i - 1] + " " + tagListResult[i + 1];
                        if (!GlobalVariables.NOUN_TEMPLATE.Contains(_temp))
                        {
                            tagList[i] = "<XX>";
                        }
                        else
                        {
                            tagList[i] = "<NN>";
                        }
                    }
                    else if (tagListResult[i].CompareTo("<EE|VB>") != 0 && tagListResult[i].CompareTo("<EE>") != 0 && tagListResult[i].CompareTo("<NN|VB>") == 0)
                    {
                        // For <NN|VB> the same neighbour key is looked up in VERB_TEMPLATE; a miss
                        // marks the position <XX> and a hit leaves it unchanged.
                        String _temp = tagListResult[i - 1] + " " + tagListResult[i + 1];
                        if (!GlobalVariables.VERB_TEMPLATE.Contains(_temp))
                        {
                            tagList[i] = "<XX>";
                        }
                    }

                }
                catch (Exception exc)
                {
                    // Any exception during a lookup also marks the position <XX>.
                    tagList[i] = "<XX>";
                }

                // Without EXTENDED_TEMPLATE an interior <NN>, <EE|NN> or <EE> is rejected
                // regardless of the template outcome, because this check runs after the lookup.
                if (!GlobalVariables.EXTENDED_TEMPLATE)
                {
                    if (tagList[i].CompareTo("<NN>") == 0 || tagList[i].CompareTo("<EE|NN>") == 0 || tagList[i].CompareTo("<EE>") == 0)
                    {
                        tagList[i] = "<XX>";
                    }
                }

            }

            // A first tag of <NN> or <NN|VB> is rejected. The last tag is rejected if it is <NN>
            // or <NN|VB>, or if the first tag is <EE> or <EE|NN>. An empty list throws on index 0
            // and is returned unchanged, and a one-element list has no interior and comes straight
            // here.
            try
            {
                if (tagListResult[0].CompareTo("<NN>") == 0 || tagListResult[0].CompareTo("<NN|VB>") == 0)
                {
                    tagList[0] = "<XX>";
                }

                if (tagListResult[tagList.Count - 1].CompareTo("<NN>") == 0 ||
                    tagListResult[tagList.Count - 1].CompareTo("<NN|VB>") == 0 ||
                    tagListResult[0].CompareTo("<EE>") == 0 ||
                    tagListResult[0].CompareTo("<EE|NN>") == 0)
                {
                    tagList[tagList.Count - 1] = "<XX>";
                }
            }
            catch (Exception exc)
            {
            }

            #endregion

            return tagList;
        }

        /// <summary>
        /// Keeps an interior &lt;NN&gt; only in two shapes: an AA tag, zero to three EE tags, the
        /// noun and a PP tag; or an AA tag, one to three EE tags, the noun, a VB tag and a PP tag.
        /// Any other &lt;NN&gt; becomes &lt;XX&gt;. Tags are tested with Contains, so
        /// '&lt;EE|NN&gt;' counts as EE. The list is changed in place and returned.
        /// </summary>
        public static List<string> filterNouns(List<string> tagList)
        {
            for (int i = 1; i < tagList.Count - 1; i++)
            {
                if (tagList[i].CompareTo("<NN>") == 0)
                {
                    try
                    {
                        if (tagList[i - 1].Contains("AA") && tagList[i + 1].Contains("PP"))
                        {
                            continue;
                        }
                        // Shapes are tried from shortest to longest. One that reaches before index
                        // 0 or past the end throws, and the catch rejects the noun, so at i = 1
                        // only the AA, noun, PP shape can keep it.
                        if (tagList[i - 2].Contains("AA") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("PP"))
                        {
                            continue;
                        }
                        if (tagList[i - 3].Contains("AA") && tagList[i - 2].Contains("EE") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("PP"))
                        {
                            continue;
                        }
                        if (tagList[i - 4].Contains("AA") && tagList[i - 3].Contains("EE") && tagList[i - 2].Contains("EE") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("PP"))
                        {
                            continue;
                        }


                        if (tagList[i - 2].Contains("AA") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("VB") && tagList[i + 2].Contains("PP"))
                        {
                            continue;
                        }
                        if (tagList[i - 3].Contains("AA") && tagList[i - 2].Contains("EE") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("VB") && tagList[i + 2].Contains("PP"))
                        {
                            continue;
                        }
                        if (tagList[i - 4].Contains("AA") && tagList[i - 3].Contains("EE") && tagList[i - 2].Contains("EE") && tagList[i - 1].Contains("EE") && tagList[i + 1].Contains("VB") && tagList[i + 2].Contains("PP"))
                        {
                            continue;
                        }
                        tagList[i] = "<XX>";
                    }
                    catch (Exception exc)
                    {
                        tagList[i] = "<XX>";
                    }
                }
            }

            return tagList;
        }

        /// <summary>
        /// Narrows ambiguous tags at interior positions by a neighbour. A tag containing NN after
        /// an exact &lt;EE&gt; becomes &lt;NN&gt;, and one containing VB after &lt;FF&gt; becomes
        /// &lt;VB&gt;. One containing EE before an exact &lt;NN&gt; becomes &lt;EE&gt;, and one
        /// containing FF before &lt;VB&gt; becomes &lt;FF&gt;. The list is rewritten in place from
        /// left to right, so a tag resolved at i is what position i + 1 sees on its left.
        /// </summary>
        public static List<string> findWordSense(List<string> tagList)
        {
            for (int i = 1; i < tagList.Count - 1; i++)
            {
                // Example: for [<AA>, <EE>, <EE|NN>, <PP>], index 1 stays <EE> because '<EE|NN>'
                // does not contain '<NN>', and index 2 follows <EE> and becomes <NN>.
                if (tagList[i].Contains("NN") && tagList[i - 1].Contains("<EE>"))
                {
                    tagList[i] = "<NN>";
                }
                else if (tagList[i].Contains("VB") && tagList[i - 1].Contains("<FF>"))
                {
                    tagList[i] = "<VB>";
                }
                else if (tagList[i].Contains("EE") && tagList[i + 1].Contains("<NN>"))
                {
                    tagList[i] = "<EE>";
                }
                else if (tagList[i].Contains("FF") && tagList[i + 1].Contains("<VB>"))
                {
                    tagList[i] = "<FF>";
                }
            }

            return tagList;
        }

        /// <summary>
        /// Returns a strict tag for one word. It gives &lt;NN&gt; or &lt;NN|VB&gt; only when the
        /// stemmed lower-case word is in NOUNS_APPROVED or VERBS_APPROVED, and &lt;XX&gt; when that
        /// word is unapproved or has no parts of speech. Every other combination, including a
        /// single non-noun code, gives &lt;CC&gt;. A failed Word call returns the cleaned word, not
        /// a tag.
        /// </summary>
        public static string posTaggingTemplateSearch(String word)
        {
            // Fragment markers and RE_WORD_PATTERN characters are removed first, so marked-up
            // words are looked up bare.
            string tempWord = Regex.Replace(word, GlobalVariables.FRAGMENTER_MARKER_MATCH, "");
            tempWord = Regex.Replace(tempWord, GlobalVariables.RE_WORD_PATTERN, "");

            PorterStemmer1 _stemmer = new PorterStemmer1();

            // Word's part-of-speech values index this table directly, so value 1 gives NN and
            // value 3 gives VB.
            String[] posLUT = new String[] {  
                                            "EE","NN","FF","VB","PN","CN","PP",
                                            "IJ","ID","OO","AA"
                                            };
            object _lID = WdLanguageID.wdEnglishUS;

            SynonymInfo meanings;
            try
            {
                meanings = AddinModule.CurrentInstance.WordApp.get_SynonymInfo(tempWord, ref _lID);
            }
            catch (Exception exc)
            {
                return tempWord;
            }

            Array partsOfSpeech = meanings.PartOfSpeechList as Array;

            string _posTag = "";
            string[] _posTagList = new String[partsOfSpeech.Length];

            string delim = "|";


            for (int j = 1; j <= partsOfSpeech.Length; j++)
            {
                _posTagList[j - 1] = posLUT[(int)partsOfSpeech.GetValue(j)];
            }

            // Distinct keeps first-seen order, so the joined tag follows Word's listing. Values
            // [1, 3, 1] give 'NN|VB', while [3, 1] give 'VB|NN', which matches neither approved
            // form and ends as <CC>.
            _posTagList = _posTagList.Distinct().ToArray();

            for (int i = 0; i < _posTagList.Length; i++)
            {
                _posTag += _posTagList[i];
                if (i != _posTagList.Length - 1)
                {
                    _posTag += delim;
                }
            }

            if (_posTag == posLUT[1])
            {
                // Approval is checked on the Porter stem of the lower-cased word, so list entries
                // only match in stemmed form.
                if (GlobalVariables.NOUNS_APPROVED.Contains(_stemmer.Stem(tempWord.ToLower())))
                {
                    _posTag = "<" + posLUT[1] + ">";
                }
                else
                {
                    _posTag = "<XX>";
                }
            }
            else if (_posTag == posLUT[1] + delim + posLUT[3])
            {
                if (GlobalVariables.VERBS_APPROVED.Contains(_stemmer.Stem(tempWord.ToLower())))
                {
                    _posTag = "<" + posLUT[1] + delim + posLUT[3] + ">";
                }
                else
                {
                    _posTag = "<XX>";
                }
            }
            else if (String.IsNullOrWhiteSpace(_posTag))
            {
                _posTag += "<XX>";
            }
            else
            {
                //
                // Combine multiple parts of speech
                //
                _posTag = "<CC>";
            }

            return _posTag;
        }

        /// <summary>
        /// Returns the word's codes joined by '|' inside angle brackets, e.g. '&lt;NN|VB&gt;' for a
        /// word listed as noun and verb, or '&lt;XX&gt;' when nothing applies. Unlike
        /// posTaggingTemplateSearch it keeps mixed combinations such as '&lt;EE|NN&gt;'. The two
        /// flags let the approved noun and verb lists override the thesaurus, and a failed Word
        /// call returns the cleaned word itself.
        /// </summary>
        public static string posTagging(string word, bool applyNounListFilter, bool applyVerbListFilter )
        {
            string tempWord = Regex.Replace(word, GlobalVariables.FRAGMENTER_MARKER_MATCH, "");
            tempWord = Regex.Replace(tempWord, GlobalVariables.RE_WORD_PATTERN, "");

            String[] posLUT = new String[] {  
                                            "EE","NN","FF","VB","PN","CN","PP",
                                            "IJ","ID","OO","AA"
                                            };
            object _lID = WdLanguageID.wdEnglishUS;

            PorterStemmer1 _stemmer = new PorterStemmer1();
            Array partsOfSpeech;

            try
            {
                partsOfSpeech = AddinModule.CurrentInstance.WordApp.get_SynonymInfo(tempWord, ref _lID).PartOfSpeechList as Array;
            }
            catch (Exception exc)
            {
                return tempWord;
            }

            string _posTag = "";
            string[] _posTagList = new String[partsOfSpeech.Length];

            string delim = "|";


            for (int j = 1; j <= partsOfSpeech.Length; j++)
            {
                // A value outside posLUT throws here, and the array is then emptied. Every later
                // write then fails too, so the word ends with no thesaurus codes and falls through
                // to the closed word lists below.
                try
                {
                    _posTagList[j - 1] = posLUT[(int)partsOfSpeech.GetValue(j)];
                }
                catch ( Exception exc )
                {
                    _posTagList = new string[0];
                }
            }

            _posTagList = _posTagList.Distinct().ToArray();

            for (int i = 0; i < _posTagList.Length; i++)
            {
                _posTag += _posTagList[i];
                if (i != _posTagList.Length - 1)
                {
                    _posTag += delim;
                }
            }

            // With the noun filter on, a tag with NN as the whole code or as part of a combination
            // collapses to NN if the stem is approved, else to XX. Example: 'NN|VB' for an
            // approved stem becomes 'NN', and the verb filter then finds no VB to test.
            if (applyNounListFilter)
            {
                if (_posTag == posLUT[1] || _posTag.Contains(posLUT[1] + delim) ||
                 _posTag.Contains(delim + posLUT[1]))
                {
                    if (GlobalVariables.NOUNS_APPROVED.Contains(_stemmer.Stem(tempWord.ToLower())))
                    {
                        _posTag = "NN";
                    }
                    else
                    {
                        _posTag = "XX";
                    }
                }
            }
            if (applyVerbListFilter)
            {
                // The verb filter only reacts to VB inside a combination ('VB|' or '|VB'), so a
                // lone 'VB' is left as it is. An approved stem becomes 'NN|VB' and an unapproved
                // one 'XX'.
                if (_posTag.Contains(posLUT[3] + delim) || _posTag.Contains(delim + posLUT[3]))
                {
                    if (GlobalVariables.VERBS_APPROVED.Contains(_stemmer.Stem(tempWord.ToLower())))
                    {
                        _posTag = posLUT[1] + delim + posLUT[3];
                    }
                    else
                    {
                        _posTag = "XX";
                    }
                }
            }

            // Words with no thesaurus codes are looked up, lower-cased, in closed lists, and the
            // first match wins: ARTICLES gives AA, CONJUNCTIONS CN, VERBS_COMMON VB, PRONOUNS PN
            // and PREPOSITIONS PP.
            if (String.IsNullOrWhiteSpace(_posTag))
            {
                if (GlobalVariables.ARTICLES.Contains(tempWord.ToLower()))
                {
                    _posTag += posLUT[10];
                }
                else if (GlobalVariables.CONJUNCTIONS.Contains(tempWord.ToLower()))
                {
                    _posTag += posLUT[5];
                }
                else if (GlobalVariables.VERBS_COMMON.Contains(tempWord.ToLower()))
                {
                    _posTag += posLUT[3];
                }
                else if (GlobalVariables.PRONOUNS.Contains(tempWord.ToLower()))
                {
                    _posTag += posLUT[4];
                }
                else if (GlobalVariables.PREPOSITIONS.Contains(tempWord.ToLower()))
                {
                    _posTag += posLUT[6];
                }

            }

            if ( !String.IsNullOrWhiteSpace(_posTag) )
            {
                return "<" + _posTag + ">";
            }
            else
            {
                return "<XX>";
            }
        }

        /// <summary>
        /// Builds one highlight snippet from text whose highlighted spans are bounded by
        /// '&lt;/b&gt;' on both sides. It strips the markers, tags the plain text with all noun and
        /// verb filters, splits it into segments through extractPhrase mode 2, restores the
        /// markers, and keeps only segments holding a highlight. The result is a one-element list
        /// with the kept segments joined by ' ... ', or an empty string.
        /// </summary>
        public static List<string> highlightPhrase(string text)
        {
            List<string> _temp = new List<string>();
            List<string> frags = extractPhrase(contextFreeText(Regex.Replace(text, "</b>", ""), 2, true, true, true, false), 2);

            // Each distinct marked span is found again by its plain text, escaped so it matches
            // literally, and wrapped back in markers. The replace hits every occurrence of that
            // text in the segments.
            foreach (string match in Regex.Matches(text, "</b>.*?</b>").Cast<Match>().Select(m => m.Value).Distinct().ToArray())
            {
                frags[0] = Regex.Replace(frags[0], Regex.Escape(Regex.Replace(match, "</b>", "")), match);
            }

            // Mode 2 joined segments with ' </boun> ', so splitting on it recovers them.
            string[] tempSeqs = Regex.Split(frags[0], @" </boun> ");

            frags[0] = string.Empty;
            int _count = 0;
            foreach (string seq in tempSeqs)
            {
                // A segment is kept only if it holds a highlight and is longer than
                // MIN_MULTI_PHRASE_CHAR_COUNT after trimming, with markers counted.
                if (seq.Contains("</b>") && seq.Trim().Length > GlobalVariables.MIN_MULTI_PHRASE_CHAR_COUNT)
                {
                    frags[0] = frags[0] + seq + " ... ";
                    _count++;
                }
            }
            // A lone kept segment shorter than MIN_SINGLE_PHRASE_CHAR_COUNT plus 5 characters,
            // marker and ellipsis text included, is dropped, which leaves an empty snippet.
            if (_count == 1 && frags[0].Trim().Length < GlobalVariables.MIN_SINGLE_PHRASE_CHAR_COUNT + 5)
            {
                frags[0] = string.Empty;
            }

            // A snippet whose first visible letter is lower case begins mid-sentence, so it gets a
            // leading ellipsis.
            if (frags[0].Trim().Length > 0 && char.IsLower(Regex.Replace(frags[0], @"</b>", "").Trim().ToCharArray()[0]))
            {
                frags[0] = " ... " + frags[0];
            }

            _temp.Add(frags[0]);

            return _temp;
        }

        /// <summary>
        /// Cuts a context window around marked words: each word containing the
        /// FRAGMENTER_MARKER_MATCH text keeps PHRASE_EXPANSION_LENGTH words on each side, and each
        /// gap becomes ' ... '. Example: with a length of 2, ten words and a marker in word 5,
        /// words 3 to 7 are kept and the result is ' ... w3 w4 w5 w6 w7 ... '.
        /// </summary>
        public static List<string> extractPhraseExpand(string text)
        {
            List<string> _temp = new List<string>();
            int lstart, lend;

            string[] textWords = Regex.Split(text, @"\s{1,}");
            int[] flags = new int[textWords.Length];

            for (int i = 0; i < textWords.Length; i++)
            {
                if (textWords[i].Contains(GlobalVariables.FRAGMENTER_MARKER_MATCH))
                {
                    
                    // The window is clipped to the array bounds, so markers near either end get a
                    // shorter window.
                    if (i - GlobalVariables.PHRASE_EXPANSION_LENGTH < 0)
                    {
                        lstart = 0;
                    }
                    else
                    {
                        lstart = i - GlobalVariables.PHRASE_EXPANSION_LENGTH;
                    }
                    if ( i + GlobalVariables.PHRASE_EXPANSION_LENGTH > textWords.Length - 1 )
                    {
                        lend = textWords.Length - 1;
                    }
                    else
                    {
                        lend = i + GlobalVariables.PHRASE_EXPANSION_LENGTH;
                    }

                    for ( int j=lstart;j<=lend;j++)
                    {
                        // Marked words get flag 2 and window words flag 1, and overlapping windows
                        // never demote a marked word; both values are kept in the output alike.
                        if (flags[j] != 2)
                        {
                            flags[j] = 1;
                        }
                    }
                    flags[i] = 2;
                }
            }

            string snippet = string.Empty;
            for (int i = 0; i < textWords.Length; i++)
            {
                if (flags[i] != 0)
                {
                    snippet = snippet + " " + textWords[i];
                }
                else
                {
                    // Each dropped word adds three spaces, so even a one-word gap becomes a run of
                    // at least three whitespace characters for the replace below.
                    snippet += "   ";
                }
            }
            snippet = Regex.Replace(snippet, @"\s{3,}", " ... ");
            _temp.Add(snippet);
            
            return _temp;
        }


        /// <summary>
        /// Extraction modes
        /// 0 - extracts nouns, verbs, etc and removes articles, pronouns, etc and return for all cases.
        /// 1 - returns the same without framentation
        /// 2 - returns the same with framentation
        /// 3 - returns the same with framentation
        /// 4 - For type 4 : Returns 4 sentences consisting of meaning text meaning
        /// </summary>
        /// <param name="taggedText"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static List<string> extractPhrase(string taggedText, int mode)
        {
            // Every mode reads the doubled-tag form built by contextFreeText and strips tags with
            // '<[A-Z|]+>' before returning text. Modes 0, 2 and 3 return their string twice and
            // mode 4 returns four strings. Any other mode, including 1, returns the phrase matches
            // followed by the whole untagged text as the last entry.
            List<string> result = new List<string>();
            string temp = string.Empty;

            // Matches one <XX>-tagged word from its opening tag to the identical closing tag,
            // lazily so it stops at the first one.
            string _unMatchablePhraseTag = "(<XX>).+?(\\1)";

            // Counts code letters inside a match, tags included, so each tagged word contributes
            // its code twice.
            Regex wordRegex = new Regex(@"EE|FF|NN|NA|VB");

            int _wordCount;

            if (mode == 0)
            {
                _wordCount = 0;

                // The tag classes leave out X, so <XX> cannot start or end a match. Because .+ is
                // greedy and text from contextFreeText has no line breaks, a match runs from the
                // first such tag to the last, and <XX> words between them stay in.
                Regex regexMode0 = new Regex(@"(<[A-WY-Z\|]{0,}>).+(<[A-WY-Z\|]{0,}>)");

                MatchCollection matches1 = regexMode0.Matches(taggedText);
                string s = string.Empty;

                foreach (Match m in matches1)
                {
                    s = s + (Regex.Replace(m.Value, @"<[A-Z|]+>", "")) + " ";
                }
                
                result.Add(s);
                result.Add(s);
                
                return result;
            }


            if (mode == 2)
            {
                // Each <XX>-tagged word is a boundary. Pieces of at least 8 characters, counted
                // with their tags, are untagged and joined with ' </boun> ', which highlightPhrase
                // splits on; '<NN>cat<NN>' is 11 characters and passes.
                string _boundryTag = "<XX>.*?<XX>";
                string[] _seqLines = Regex.Split(taggedText, _boundryTag);

                string _temp = string.Empty;
                foreach (string l in _seqLines)
                {
                    if (l.Trim().Length >= 8 )
                    {
                        _temp = _temp + (Regex.Replace(l, @"<[A-Z|]+>", "")) + " </boun> ";
                    }
                }

                result.Add(_temp);
                result.Add(_temp);

                return result;
            }

            if (mode == 3)
            {
                _wordCount = 0;

                // The lookbehind and lookahead take the text between two <XX>-tagged alphabetic
                // words without consuming them, so each pair of neighbouring rejected words bounds
                // one match; <XX> words inside are then removed.
                Regex regex3 = new Regex(@"(?<=(<XX>[A-Za-z]+<XX>)).*?(?=<XX>[A-Za-z]+<XX>)");
                
                MatchCollection matches3 = regex3.Matches(taggedText);

                string s = string.Empty;

                foreach (Match m in matches3)
                {
                    string _phrase = Regex.Replace(m.Value, @"(<XX>).+?(<XX>)", "");
                    s = s + (Regex.Replace(_phrase, @"<[A-Z|]+>", "")) + "  ";
                }
                result.Add(s);
                result.Add(s);
                return result;
            }
            
            if (mode == 4)
            {
                string _temp1 = string.Empty;
                string _temp2 = string.Empty;
                string _temp3 = string.Empty;
                string _temp4 = string.Empty;

                // Mode 4 gathers words by their <T1> to <T4> codes from contextFreeText type 3, in
                // that order, each list space-separated.
                Regex regexT1 = new Regex(@"(<T1>).+?(<T1>)");
                foreach (Match m1 in regexT1.Matches(taggedText))
                {
                    _temp1 = _temp1 + (Regex.Replace(m1.Value, @"<T1>", "")) + " ";
                }

                Regex regexT2 = new Regex(@"(<T2>).+?(<T2>)");
                foreach (Match m2 in regexT2.Matches(taggedText))
                {
                    _temp2 = _temp2 + (Regex.Replace(m2.Value, @"<T2>", "")) + " ";
                }

                Regex regexT3 = new Regex(@"(<T3>).+?(<T3>)");
                foreach (Match m3 in regexT3.Matches(taggedText))
                {
                    _temp3 = _temp3 + (Regex.Replace(m3.Value, @"<T3>", "")) + " ";
                }

                Regex regexT4 = new Regex(@"(<T4>).+?(<T4>)");
                foreach (Match m4 in regexT4.Matches(taggedText))
                {
                    _temp4 = _temp4 + (Regex.Replace(m4.Value, @"<T4>", "")) + " ";
                }

                result.Add(_temp1);
                result.Add(_temp2);
                result.Add(_temp3);
                result.Add(_temp4);

                return result;
            }


            // A phrase must contain at least two code hits from wordRegex, and a single tagged
            // noun already gives two.
            _wordCount = 2;

            // regex1 takes the first segment up to its last PP or PN tag, and regex2 takes a later
            // segment from a PP, PN, AA or VB tag to its last PP or PN tag. Example: '<AA>the<AA>
            // <NN>cat<NN> <PP>on<PP>' matches regex2 whole, has two NN hits, and yields 'the cat
            // on'.
            Regex regex1 = new Regex(@".*((<[A-Z\|]{0,}PP[A-Z\|]{0,}>)|(<[A-Z\|]{0,}PN[A-Z\|]{0,}>))");
            Regex regex2 = new Regex(@"((<[A-Z\|]{0,}PP[A-Z\|]{0,}>)|(<[A-Z\|]{0,}PN[A-Z\|]{0,}>)|(<[A-Z\|]{0,}AA[A-Z\|]{0,}>)|(<[A-Z\|]{0,}VB[A-Z\|]{0,}>)).*((<[A-Z\|]{0,}PP[A-Z\|]{0,}>)|(<[A-Z\|]{0,}PN[A-Z\|]{0,}>))");

            // Splits on <XX>-tagged words. Because the pattern has capture groups, Regex.Split
            // also puts the captured '<XX>' strings into the array, and those match neither regex.
            string[] seqLines = Regex.Split(taggedText, _unMatchablePhraseTag);

            for (int i = 0; i < seqLines.Length; i++)
            {
                if ( i == 0)
                {
                    foreach (Match m in regex1.Matches(seqLines[i]))
                    {
                        if (wordRegex.Matches(m.Value).Count >= _wordCount)
                        {
                            result.Add(Regex.Replace(m.Value, @"<[A-Z|]+>", ""));
                        }
                    }
                }
                else if (i == seqLines.Length - 1)
                {
                    foreach (Match m in regex2.Matches(seqLines[i]))
                    {
                        if (wordRegex.Matches(m.Value).Count >= _wordCount)
                        {
                            result.Add(Regex.Replace(m.Value, @"<[A-Z|]+>", ""));
                        }
                    }
                }
                else
                {
                    MatchCollection _matches = regex2.Matches(seqLines[i]);
                    foreach (Match m in _matches)
                    {
                        if (wordRegex.Matches(m.Value).Count >= _wordCount)
                        {
                            result.Add(Regex.Replace(m.Value, @"<[A-Z|]+>", ""));
                        }
                    }
                }
            }

            

            // temp is the full text without tags. Phrases containing the fragment marker are
            // wrapped in FRAGMENTER_MARKER_PHRASE on both sides, but only when the phrase occurs
            // exactly once in temp, so its position is unambiguous.
            temp = Regex.Replace(taggedText, @"<[A-Z|]+>", "");

            for (int i = 0; i < result.Count; i++)
            {

                if (result[i].Contains(GlobalVariables.FRAGMENTER_MARKER_MATCH))
                {
                    Regex regex0 = new Regex(Regex.Escape(result[i]));
                    MatchCollection matches0 = regex0.Matches(temp);
                    if (matches0.Count == 1)
                    {
                        foreach (Match m0 in matches0)
                        {
                            temp = temp.Insert(m0.Index, GlobalVariables.FRAGMENTER_MARKER_PHRASE);
                            // The closing marker goes after the phrase, shifted by the length of
                            // the opening marker just inserted.
                            temp = temp.Insert(m0.Index + m0.Length + GlobalVariables.FRAGMENTER_MARKER_PHRASE.Length, GlobalVariables.FRAGMENTER_MARKER_PHRASE);
                        }
                    }
                }
            }
            // The marked full text is always the last entry, and contextFreeText type 3 relies on
            // this when it drops the last fragment.
            result.Add(temp);

            return result;
        }

        /// <summary>
        /// Counts the fewest single-character insertions, deletions and substitutions that turn s
        /// into t, using a table of (n+1) by (m+1) ints; null counts as empty. Example: 'kitten' to
        /// 'sitting' gives 3.
        /// </summary>
        public static int ComputeLevenshteinDistance(string s, string t)
        {
            if (string.IsNullOrEmpty(s))
            {
                if (string.IsNullOrEmpty(t))
                    return 0;
                return t.Length;
            }

            if (string.IsNullOrEmpty(t))
            {
                return s.Length;
            }

            int n = s.Length;
            int m = t.Length;
            int[,] d = new int[n + 1, m + 1];

            // initialize the top and left of the table to 0, 1, 2, ...
            for (int i = 0; i <= n; d[i, 0] = i++) ;
            // Row 0 starts at j = 1 because d[0,0] is already set; in 'd[0, j] = j++' the index is
            // evaluated first, so each cell stores its own j.
            for (int j = 1; j <= m; d[0, j] = j++) ;

            for (int i = 1; i <= n; i++)
            {
                for (int j = 1; j <= m; j++)
                {
                    // d[i,j] is the distance between the first i characters of s and the first j
                    // of t, taken as the cheapest of a deletion, an insertion, or a substitution
                    // that is free when the characters match.
                    int cost = (t[j - 1] == s[i - 1]) ? 0 : 1;
                    int min1 = d[i - 1, j] + 1;
                    int min2 = d[i, j - 1] + 1;
                    int min3 = d[i - 1, j - 1] + cost;
                    d[i, j] = Math.Min(Math.Min(min1, min2), min3);
                }
            }
            return d[n, m];
        }

        /// <summary>
        /// Looks the word up in a Lucene index in CUSTOM_SYNONYM_INDEX_FOLDER under the
        /// application's base directory, parsing it as a query on the 'synonym' field with
        /// CustomAnalyzer. From up to 50 hits by relevance, it splits each hit's stored 'synonym'
        /// value on spaces. It collects, in hit order, every new non-blank term that differs from
        /// the word when case is ignored. Failing to list the folder, open the index or parse the
        /// word yields an empty list.
        /// </summary>
        public static List<string> GetSynonyms(string word)
        {
            List<string> resultTerms = new List<string>();
        
            string[] _indexFileList = null;
            IndexReader _tempReader = null;
            IndexSearcher _tempSearcher = null;


            LuceneLib.CustomAnalyzer a = new LuceneLib.CustomAnalyzer();

            QueryParser queryParser = new QueryParser(LuceneVersion.LUCENE_48, "synonym", a);

            Lucene.Net.Store.Directory _indexDir;


            _indexDir = FSDirectory.Open(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + @"\"+GlobalVariables.CUSTOM_SYNONYM_INDEX_FOLDER));

            


            try
            {
                // Listing the files serves as an existence check; a missing folder throws and the
                // method returns an empty list.
                _indexFileList = System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + @"\" + GlobalVariables.CUSTOM_SYNONYM_INDEX_FOLDER);
            }
            catch (Exception exc)
            {
                return resultTerms;
            }

            TopDocs _topDocs = null;

            if (_indexFileList != null)
            {
                try
                {
                    _tempReader = DirectoryReader.Open(_indexDir);
                    _tempSearcher = new IndexSearcher(_tempReader);

                    Query query = queryParser.Parse(word);

                    _topDocs = _tempSearcher.Search(query,null,50,Sort.RELEVANCE);
                }
                catch (Exception exc)
                {
                    // On failure the reader, if opened, and the directory are released before
                    // returning.
                    if (_tempReader != null)
                        _tempReader.Dispose();
                    _indexDir.Dispose();
                    return resultTerms;
                }
            }


            if (_topDocs != null)
            {
                for (int i = 0; i < _topDocs.ScoreDocs.Length; i++)
                {
                    try
                    {
                        // A hit whose stored field is missing or unreadable is skipped by the
                        // empty catch, and the other hits still count.
                        foreach (string synonym in Regex.Split(_tempSearcher.Doc(_topDocs.ScoreDocs[i].Doc).Get("synonym"), @" "))
                        {
                            if (!resultTerms.Contains(synonym) &&
                                !String.IsNullOrWhiteSpace(synonym) &&
                                0 != String.Compare(word, synonym, StringComparison.OrdinalIgnoreCase))
                            {
                                resultTerms.Add(synonym);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Reader and directory are released once all hits are read.
            if (_tempReader != null)
                _tempReader.Dispose();
            if (_indexDir != null)
                _indexDir.Dispose();

            return resultTerms;
        }

        /// <summary>
        /// Builds a Lucene query from free text. Terms come from a_noStemming, deduplicated in
        /// order, and each is stemmed with the Porter stemmer and optionally added as a term
        /// clause. Its Word thesaurus meanings, also stemmed, are added with the given boost, and
        /// every clause is SHOULD, so any one can match. In fine search each word gets its own
        /// inner query, and only words tagged exactly &lt;PP&gt;, &lt;PN&gt;, &lt;CN&gt;,
        /// &lt;EE&gt;, &lt;FF&gt; or &lt;VB&gt; are expanded; otherwise every word's meanings go
        /// into one flat query.
        /// </summary>
        public static Query Expand(String query, IndexSearcher syns, Analyzer a, Analyzer a_noStemming,
            String field, float boost, bool isFineSearch, bool includeOrginalTerms)
        {

            List<string> _originalTerms = new List<string>();
            List<string> terms = new List<string>();
            
            // Defaults are the field 'contents' and a StandardAnalyzer for a; a_noStemming has no
            // default, so it must not be null.
            if (field == null)
                field = "contents";

            if (a == null)
                a = new StandardAnalyzer(LuceneVersion.LUCENE_48);

            PorterStemmer1 _stemmer = new PorterStemmer1();

            Lucene.Net.Analysis.TokenStream stream = a.GetTokenStream(field, new StringReader(query));
            Lucene.Net.Analysis.TokenStream stream_noStemStream = a_noStemming.GetTokenStream(field, new StringReader(query));

            ICharTermAttribute ta = stream_noStemStream.AddAttribute<ICharTermAttribute>();

            // Tokens are read in the TokenStream order Reset, IncrementToken, End, then Dispose,
            // taking the text from the term attribute.
            stream_noStemStream.Reset();
            while (stream_noStemStream.IncrementToken())
            {
                string txt = ta.ToString();
                // Repeated tokens are kept once, so 'cat cat' produces a single group.
                if (!_originalTerms.Contains(txt))
                {
                    _originalTerms.Add(txt);
                    terms.Add(txt);
                }
            }
            stream_noStemStream.End();
            stream_noStemStream.Dispose();
            stream.Dispose();

            BooleanQuery queryTop = new BooleanQuery();

            // One inner query per distinct term, filled by i in the same order as _originalTerms.
            BooleanQuery[] queryGroupByWord = new BooleanQuery[_originalTerms.Count];

            int i = 0;
            foreach (string termToken in _originalTerms)
            {
                BooleanQuery tempBooleanQuery_in = new BooleanQuery();
                queryGroupByWord[i] = tempBooleanQuery_in;
                if (includeOrginalTerms)
                {
                    // With includeOrginalTerms the stemmed term goes into both the flat and the
                    // per-word query, so either returned form contains it.
                    queryTop.Add(new TermQuery(new Term(field, _stemmer.Stem(termToken))), Occur.SHOULD);
                    tempBooleanQuery_in.Add(new TermQuery(new Term(field, _stemmer.Stem(termToken))), Occur.SHOULD);
                }

                // The tag comes from posTagging without list filters; a failed lookup returns the
                // bare word, which matches none of the codes below, so that word is not expanded
                // in fine search.
                string temppos = posTagging(termToken, false, false);
                List<string> _synList = getSynonymList(termToken);

                if (isFineSearch)
                {
                    // Only these exact single codes qualify, so combined tags such as <NN|VB>, and
                    // <NN> itself, never get meanings in fine search.
                    if (temppos.CompareTo("<PP>") == 0 || 
                    temppos.CompareTo("<PN>") == 0 ||
                    temppos.CompareTo("<CN>") == 0 ||
                    temppos.CompareTo("<EE>") == 0 ||
                    temppos.CompareTo("<FF>") == 0 ||
                    temppos.CompareTo("<VB>") == 0) 
                    {
                        for (int j = 0; j < _synList.Count; j++)
                        {
                            TermQuery _txt = new TermQuery(new Term(field, _stemmer.Stem(_synList[j])));
                            _txt.Boost = boost;
                            tempBooleanQuery_in.Add(_txt,
                                Occur.SHOULD);
                        }
                    }
                }
                else
                {
                    // Coarse search expands every word, whatever its tag, into the flat query.
                    for (int j = 0; j < _synList.Count; j++)
                    {
                        TermQuery _txt = new TermQuery(new Term(field, _stemmer.Stem(_synList[j])));
                        _txt.Boost = boost;
                        queryTop.Add(_txt,
                        Occur.SHOULD);
                    }
                }
                i++;
            }

            //final boolean Query for multiword queries
            if (isFineSearch)
            {
                // Fine search returns an OR of the per-word groups; a group is empty when
                // includeOrginalTerms is false and the word had no qualifying meanings.
                BooleanQuery resultQuery = new BooleanQuery();
                foreach (BooleanQuery _query in queryGroupByWord)
                {
                    resultQuery.Add(_query, Occur.SHOULD);
                }
                return resultQuery;
            }
            else
            {
                return queryTop;
            }
        }
    }
}
