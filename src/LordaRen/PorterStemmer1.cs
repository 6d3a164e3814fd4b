using Lucene.Net.Tartarus.Snowball.Ext;

namespace LordaRen
{
    /// <summary>
    /// Stems a word with the Snowball Porter stemmer, the same one CustomAnalyzer indexes with, so a
    /// stemmed lower-case word equals the indexed term.
    /// </summary>
    class PorterStemmer1
    {
        private readonly PorterStemmer stemmer = new PorterStemmer();

        public string Stem(string word)
        {
            stemmer.SetCurrent(word);
            stemmer.Stem();
            return stemmer.Current;
        }
    }
}
