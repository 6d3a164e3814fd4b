/*
 * Checks NLP's tagging, phrase cutting, synonym lookup, query expansion, edit distance and tag
 * filters against exact expected strings, mostly built from Sentence. Through the addin
 * collection, xUnit creates one AddinHost before these tests; its ConnectToHost runs
 * createMissingIndexes, which builds the index folders that the synonym tests read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;
using Xunit;

namespace LordaRen.Tests
{
    [Collection("addin")]
    public class NLPTests
    {
        private const string Sentence = "The recent study shows a strong link between the results.";

        /// <summary>
        /// The argument is unused; asking for it makes xUnit supply the shared fixture.
        /// </summary>
        public NLPTests(AddinHost host) { }

        [Fact]
        public void ContextFreeTextTagsEachType()
        {
            // Mode 1 wraps six of the ten words in <SY> tags; as in every mode here, the output
            // gains a leading space and loses the period.
            Assert.Equal(" The <SY>recent</SY> <SY>study</SY> <SY>shows</SY> a <SY>strong</SY> <SY>link</SY> between the <SY>results</SY>",
                NLP.contextFreeText(Sentence, 1, false, false, false, false));
            // Mode 2 puts one tag on both sides of each word; an ambiguous word gets two choices,
            // in either order, as <NN|VB> and <VB|NN> show.
            Assert.Equal(" <AA>The<AA> <EE>recent<EE> <NN|VB>study<NN|VB> <VB|NN>shows<VB|NN> <AA>a<AA> <EE>strong<EE> <NN|VB>link<NN|VB> <PP>between<PP> <AA>the<AA> <NN|VB>results<NN|VB>",
                NLP.contextFreeText(Sentence, 2, false, false, false, false));
            // The noun and verb lists.
            Assert.Equal(" <AA>The<AA> <EE>recent<EE> <NN>study<NN> <XX>shows<XX> <AA>a<AA> <EE>strong<EE> <NN>link<NN> <PP>between<PP> <AA>the<AA> <NN>results<NN>",
                NLP.contextFreeText(Sentence, 2, true, true, false, false));
            // Then the noun and verb templates.
            Assert.Equal(" <AA>The<AA> <EE>recent<EE> <XX>study<XX> <XX>shows<XX> <AA>a<AA> <EE>strong<EE> <NN>link<NN> <PP>between<PP> <AA>the<AA> <XX>results<XX>",
                NLP.contextFreeText(Sentence, 2, true, true, true, false));
            // The last flag alone narrows study to <NN> after the adjective recent, while shows
            // and the final results stay ambiguous.
            Assert.Equal(" <AA>The<AA> <EE>recent<EE> <NN>study<NN> <VB|NN>shows<VB|NN> <AA>a<AA> <EE>strong<EE> <NN>link<NN> <PP>between<PP> <AA>the<AA> <NN|VB>results<NN|VB>",
                NLP.contextFreeText(Sentence, 2, false, false, false, true));
            Assert.Equal(" <T3>The<T3> <T1>recent<T1> <T1>study<T1> <T3>shows<T3> <T3>a<T3> <T1>strong<T1> <T1>link<T1> <T1>between<T1> <T3>the<T3> <T2>results<T2>",
                NLP.contextFreeText(Sentence, 3, false, false, false, false));
            // Blank lines add nothing; the lines' tokens form one list.
            Assert.Equal(" <AA>The<AA> <EE>recent<EE> <NN>study<NN> <VB|NN>shows<VB|NN>", NLP.contextFreeText("The recent\n\r\nstudy shows", 2, false, false, false, true));
            Assert.Equal("", NLP.contextFreeText(Sentence, 5, false, false, false, false));
        }

        [Fact]
        public void PhrasesAndSnippetsAreCutFromTaggedText()
        {
            string tagged = NLP.contextFreeText(Sentence, 2, true, true, true, false);

            // Mode 0 gives two equal strings: the untagged words up to the final "the", leaving
            // out results.
            Assert.Equal(new[] { "The recent study shows a strong link between the ", "The recent study shows a strong link between the " }, NLP.extractPhrase(tagged, 0));
            // Mode 2 puts one </boun> where each run of <XX> words stood: first study shows, then
            // results.
            Assert.Equal(" The recent  </boun>  a strong link between the  </boun> ", NLP.extractPhrase(tagged, 2)[0]);
            // Mode 3 keeps only the words between the first and last <XX> runs, with spaces
            // elsewhere.
            Assert.Equal("    a strong link between the   ", NLP.extractPhrase(tagged, 3)[0]);
            Assert.Equal(new[] { "recent strong between ", "link ", "The a the ", "study shows results " },
                NLP.extractPhrase(NLP.contextFreeText(Sentence, 3, true, true, true, false), 4));
            Assert.Equal(new[] { "a strong link between", " The recent study shows a strong link between the results" }, NLP.extractPhrase(tagged, 5));
            // A first segment ending in a pronoun keeps its phrase.
            Assert.Equal(new[] { " Recent strong results show everyone", " Recent strong results show everyone the data" },
                NLP.extractPhrase(NLP.contextFreeText("Recent strong results show everyone the data.", 2, false, false, false, false), 1));
            // A phrase holding the marker is marked in the full text.
            Assert.Equal("## The aim of this study is to examine@@ the effect of## sample size on the results",
                NLP.extractPhrase(NLP.contextFreeText("The aim of this study is to examine@@ the effect of sample size on the results.", 2, true, true, true, false), 1).Last());

            // Two words are kept on each side of the </b>-marked word, and " ... " frames the
            // snippet.
            Assert.Equal(new[] { " ...  a strong </b>link</b> between the  ... " }, NLP.highlightPhrase("The recent study shows a strong </b>link</b> between the results."));
            Assert.Equal(new[] { " ... three four five@@ six seven ... " }, NLP.extractPhraseExpand("one two three four five@@ six seven eight nine ten"));
            Assert.Equal(new[] { " one@@ two three ... " }, NLP.extractPhraseExpand("one@@ two three four five"));
        }

        [Fact]
        public void SynonymsComeFromTheThesaurusAndTheCustomIndex()
        {
            // Trailing punctuation and a plural ending do not stop the lookup.
            Assert.True(NLP.isSynonym("studies,"));
            Assert.False(NLP.isSynonym("zebra"));
            // Four synonyms here, while GetSynonyms below gives three ending in inquiry, so the
            // two methods differ.
            Assert.Equal(new[] { "research", "investigation", "examine", "investigate" }, NLP.getSynonymList("study"));
            Assert.Empty(NLP.getSynonymList("zebra"));

            // A noun only when every part of speech is a noun.
            Assert.True(NLP.isNoun("participant"));
            // Study has noun and verb senses, <NN|VB> below, so it is not a noun; the unknown
            // zebra is not one either.
            Assert.False(NLP.isNoun("study"));
            Assert.False(NLP.isNoun("zebra"));

            // The expected tags line up with the stem lists in GlobalVariables: data only in
            // NOUNS_APPROVED, studi in both, examin only in VERBS_APPROVED, student and contrast
            // in neither.
            Assert.Equal(new[] { "<NN>", "<XX>", "<NN|VB>", "<XX>", "<CC>", "<XX>" },
                new[] { "data", "student", "study", "contrast", "examine", "zebra" }.Select(NLP.posTaggingTemplateSearch));

            Assert.Equal(new[] { "research", "investigation", "inquiry" }, NLP.GetSynonyms("study"));
            string index = LuceneLib.addinPath(GlobalVariables.CUSTOM_SYNONYM_INDEX_FOLDER);
            // Without the custom synonym index GetSynonyms gives nothing; the finally restores the
            // folder, since otherwise later tests find no index until createMissingIndexes
            // rebuilds it at the next start.
            Directory.Move(index, index + ".moved");
            try
            {
                Assert.Empty(NLP.GetSynonyms("study"));
            }
            finally
            {
                Directory.Move(index + ".moved", index);
            }
        }

        [Fact]
        public void ExpandAddsStemmedSynonymsFineOrCoarse()
        {
            // Unlike searchIdeas, these calls pass no WordNet searcher and no field name, yet the
            // expected clauses name contents and hold synonyms.
            StandardAnalyzer noStemming = new StandardAnalyzer(LuceneVersion.LUCENE_48);

            // Fine: one group a word, synonyms only for the verb.
            Assert.Equal("(contents:we) (contents:examin contents:inspect^0.5 contents:scrutinis^0.5 contents:studi^0.5) (contents:effect)",
                NLP.Expand("we examine the effect", null, new LuceneLib.CustomAnalyzer(), noStemming, null, 0.5f, true, true).ToString());
            // Coarse mode gives one flat clause list and expands effect too; in both modes the
            // stop word "the" drops out, "we" stays because Lucene's English stop set lacks it,
            // and synonyms carry the 0.5 boost.
            Assert.Equal("contents:we contents:examin contents:inspect^0.5 contents:scrutinis^0.5 contents:studi^0.5 contents:effect contents:impact^0.5 contents:influenc^0.5 contents:caus^0.5",
                NLP.Expand("we examine the effect", null, new LuceneLib.CustomAnalyzer(), noStemming, null, 0.5f, false, true).ToString());
        }

        [Fact]
        public void LevenshteinDistanceCountsEdits()
        {
            Assert.Equal(3, NLP.ComputeLevenshteinDistance("kitten", "sitting"));
            // Null counts as an empty string, so the distance is the other string's length.
            Assert.Equal(3, NLP.ComputeLevenshteinDistance(null, "abc"));
            Assert.Equal(3, NLP.ComputeLevenshteinDistance("abc", ""));
            Assert.Equal(0, NLP.ComputeLevenshteinDistance(null, ""));
        }

        [Fact]
        public void PatternFilterUsesTemplatesInTheMiddleAndDropsAtTheEnds()
        {
            // A middle tag is judged by its neighbours: "<AA> <PP>" is in NOUN_TEMPLATE, so <NN>
            // stays.
            Assert.Equal(new[] { "<AA>", "<NN>", "<PP>" }, NLP.filterNounsVerbs(new List<string> { "<AA>", "<NN>", "<PP>" }));
            // "<PP> <VB>" is not in NOUN_TEMPLATE, so the noun becomes <XX>.
            Assert.Equal(new[] { "<PP>", "<XX>", "<VB>" }, NLP.filterNounsVerbs(new List<string> { "<PP>", "<NN>", "<VB>" }));
            // "<PN> <AA>" is only in VERB_TEMPLATE, and <NN|VB> is kept.
            Assert.Equal(new[] { "<PN>", "<NN|VB>", "<AA>" }, NLP.filterNounsVerbs(new List<string> { "<PN>", "<NN|VB>", "<AA>" }));
            Assert.Equal(new[] { "<AA>", "<XX>", "<AA>" }, NLP.filterNounsVerbs(new List<string> { "<AA>", "<NN|VB>", "<AA>" }));
            // Ends: a noun or noun-or-verb goes; an adjective first clears the last.
            Assert.Equal(new[] { "<XX>", "<PP>", "<XX>" }, NLP.filterNounsVerbs(new List<string> { "<NN>", "<PP>", "<NN|VB>" }));
            Assert.Equal(new[] { "<EE>", "<PP>", "<XX>" }, NLP.filterNounsVerbs(new List<string> { "<EE>", "<PP>", "<VB>" }));
            Assert.Empty(NLP.filterNounsVerbs(new List<string>()));
        }

        [Fact]
        public void NounFilterKeepsArticlePatternsOnly()
        {
            Assert.Equal(new[] { "<AA>", "<NN>", "<PP>" }, NLP.filterNouns(new List<string> { "<AA>", "<NN>", "<PP>" }));
            Assert.Equal(new[] { "<PP>", "<PP>", "<AA>", "<EE>", "<NN>", "<VB>", "<PP>" }, NLP.filterNouns(new List<string> { "<PP>", "<PP>", "<AA>", "<EE>", "<NN>", "<VB>", "<PP>" }));
            // "<PP> <PP>" is in NOUN_TEMPLATE, yet filterNouns drops this noun, so it judges
            // unlike filterNounsVerbs.
            Assert.Equal(new[] { "<PP>", "<XX>", "<PP>" }, NLP.filterNouns(new List<string> { "<PP>", "<NN>", "<PP>" }));
            // Looking back past the start drops the noun.
            Assert.Equal(new[] { "<EE>", "<XX>", "<VB>" }, NLP.filterNouns(new List<string> { "<EE>", "<NN>", "<VB>" }));
        }

        [Fact]
        public void WordSenseNarrowsFromTheNeighboursLeftToRight()
        {
            // <NN|VB> after <EE> becomes <NN>, <EE|NN> between nouns becomes <EE>, and <FF|EE>
            // before a verb becomes <FF>.
            Assert.Equal(new[] { "<AA>", "<EE>", "<NN>", "<EE>", "<NN>", "<FF>", "<VB>", "<PP>" },
                NLP.findWordSense(new List<string> { "<AA>", "<EE>", "<NN|VB>", "<EE|NN>", "<NN>", "<FF|EE>", "<VB>", "<PP>" }));
            // The last tag is never changed.
            Assert.Equal(new[] { "<PP>", "<FF>", "<VB>", "<NN|VB>" }, NLP.findWordSense(new List<string> { "<PP>", "<FF>", "<NN|VB>", "<NN|VB>" }));
        }
    }
}
