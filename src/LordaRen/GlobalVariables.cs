using System.Collections.Generic;

namespace LordaRen
{
    /// <summary>
    /// Settings shared by the panes, NLP and TextExtractorLib: patterns, limits, word lists, tag
    /// templates, data files, index folders and the pane font.
    /// </summary>
    static class GlobalVariables
    {
        #region Panes and indexes
        public const string PB_FONT = "Microsoft Sans Serif";
        public const float PB_SIZE = 10F;

        // Data files and index folders, relative to the add-in's folder.
        public const string PHRASEBANK_DATA_FILE = "Data\\phrasebank.json";
        public const string SYNONYMS_DATA_FILE = "Data\\synonyms.txt";
        public const string PHRASEBANK_INDEX_FOLDER = "PhrasebankIndex";
        public const string WORDNET_INDEX_FOLDER = "WordnetIndex";
        public const string CUSTOM_SYNONYM_INDEX_FOLDER = "CustomSynonymIndex";
        #endregion

        #region Text import
        // On: imported text is decluttered line by line; off: it is cut into 200-character pieces.
        public static bool SENTENCE_DETECTION = true;
        public const string SENTENCE_NODETECT_MARKER = " </nd> ";
        public const int IMPORT_PAGE_LIMIT = 50;

        // One line between line breaks (declutter_text puts a newline at both ends of the text).
        public const string RE_LINE_PATTERN = @"(?<=[\n\r])[^\n\r]+(?=[\n\r])";
        // A numbered heading such as "2.1 Related work": the number goes, the title stays.
        public const string RE_TITLE_PATTERN = @"(?<=[\n\r]|^)[ \t]*\d+(\.\d+)*\.?[ \t]+(?<title>[A-Z][^\n\r]*)";
        public const string RE_CAPITALIZED_WORDS_PATTERN = @"\b[A-Z][a-z]+\b";
        public const string RE_ALL_CAPITALIZED_WORDS_PATTERN = @"\b[A-Z]{2,}\b";
        public const string RE_WORDS_PATTERN = @"\b[A-Za-z]+\b";
        // Digits and symbols are counted one character at a time.
        public const string RE_NUMBERS_PATTERN = @"\d";
        public const string RE_PERIOD_PATTERN = @"\.";
        public const string RE_SYMBOLS_PATTERN = @"[^\w\s.,;:'""()\-?!]";
        // Column gaps of tables.
        public const string RE_MULTI_SPACE_PATTERN = @"[ \t]{4,}";
        // List bullets and markers.
        public const string RE_MARKER_PATTERN = @"[\u2022\u25AA\u25A0\u25BA\u25E6\u00B6]";
        // Word's cell, manual line, page and field characters.
        public const string RE_RICH_TEXT_PATTERN = @"[\x07\x0B\x0C\x13\x14\x15]";
        public const int MIN_LINE_WORD_COUNT = 4;
        public const int MAX_LINE_WORD_COUNT = 150;
        public const int PERIOD_COUNT_THRESHOLD = 10;
        #endregion

        #region Tagging and phrases
        public static readonly char[] lineSeperators = { '\n', '\r' };
        public static readonly char[] wordSeperators = { ' ', '\t', ',', '.', ';', ':', '!', '?', '(', ')', '"', '[', ']' };
        // Stripped from a word before it is looked up.
        public const string RE_WORD_PATTERN = @"[^A-Za-z\-']";
        // Marks a search hit inside a word; it has no regex metacharacters, so it works both as a
        // pattern and as plain text.
        public const string FRAGMENTER_MARKER_MATCH = "@@";
        public const string FRAGMENTER_MARKER_PHRASE = "##";
        public const int PHRASE_EXPANSION_LENGTH = 2;
        public const int MIN_MULTI_PHRASE_CHAR_COUNT = 10;
        public const int MIN_SINGLE_PHRASE_CHAR_COUNT = 20;
        // When set, filterNounsVerbs keeps the nouns that NOUN_TEMPLATE allows.
        public const bool EXTENDED_TEMPLATE = true;

        public static readonly List<string> ARTICLES = new List<string> { "a", "an", "the" };
        public static readonly List<string> CONJUNCTIONS = new List<string> { "and", "or", "but", "nor", "yet", "so", "because", "although", "while", "whereas" };
        public static readonly List<string> VERBS_COMMON = new List<string> { "is", "are", "was", "were", "be", "been", "being", "has", "have", "had", "do", "does", "did", "can", "could", "will", "would", "should", "may", "might", "must" };
        public static readonly List<string> PRONOUNS = new List<string> { "i", "we", "you", "he", "she", "it", "they", "this", "these", "those", "that", "our", "their", "its", "us", "them" };
        public static readonly List<string> PREPOSITIONS = new List<string> { "of", "in", "on", "at", "to", "for", "from", "by", "with", "about", "into", "between", "through", "during", "than", "as" };

        // Stems as PorterStemmer1.Stem gives them.
        public static readonly List<string> NOUNS_APPROVED = new List<string> { "studi", "research", "result", "effect", "evid", "find", "sampl", "particip", "data", "aim", "role", "field", "subject", "paper", "survei", "interview", "link", "increas", "detail", "summari" };
        public static readonly List<string> VERBS_APPROVED = new List<string> { "studi", "examin", "investig", "show", "suggest", "explor", "confirm", "collect", "increas", "chang", "link", "record", "focus", "analys", "complet", "need", "research", "find", "aim", "sampl", "survei", "interview", "detail" };

        // "<previous tag> <next tag>" pairs around a noun or a noun-or-verb that keep it.
        public static readonly List<string> NOUN_TEMPLATE = new List<string> { "<AA> <PP>", "<EE> <PP>", "<AA> <VB>", "<EE> <VB>", "<AA> <CN>", "<EE> <CN>", "<PP> <PP>", "<PN> <VB>", "<PN> <PP>" };
        public static readonly List<string> VERB_TEMPLATE = new List<string> { "<PN> <AA>", "<NN> <AA>", "<PN> <PP>", "<NN> <PP>", "<VB> <PP>", "<VB> <AA>", "<FF> <AA>", "<PN> <NN>", "<NN> <NN>" };
        #endregion
    }
}
