/*
 * Collects string constants whose values are exactly their own names, so callers can compare
 * against or pass a shared identifier instead of typing the literal. Because each value equals its
 * name, replacing a literal with the constant changes nothing at run time. As const fields, they
 * are copied into referencing assemblies when those assemblies are built.
 */
namespace BLL
{
    public static class TABS
    {
        /// <summary>
        /// Each value must stay identical to the literal it replaces, including case, because == on
        /// strings compares them ordinally.
        /// </summary>
        public const string A1 = "A1";
        public const string A2 = "A2";
        public const string A3 = "A3";
        public const string A4 = "A4";
        public const string A5 = "A5";
        public const string A6 = "A6";
        public const string B10 = "B10";
        public const string B11 = "B11";
        public const string B12 = "B12";
        public const string B9 = "B9";
        public const string C16 = "C16";
        public const string C17 = "C17";
        public const string C18 = "C18";
        /// <summary>
        /// The CHECK constants also keep the rule that the value equals the name, digits included.
        /// </summary>
        public const string CHECKBASE0 = "CHECKBASE0";
        public const string CHECKBASE1 = "CHECKBASE1";
        public const string CHECKBASE2 = "CHECKBASE2";
        public const string CHECKBASE3 = "CHECKBASE3";
        public const string CHECKCOMPLETO0 = "CHECKCOMPLETO0";
        public const string CHECKLIST2 = "CHECKLIST2";
        public const string CHECKLIST3 = "CHECKLIST3";
        public const string CHECKLIST4 = "CHECKLIST4";
        public const string CHECKLIST5 = "CHECKLIST5";
        public const string CHECKLIST6 = "CHECKLIST6";
        public const string CHECKLIST8 = "CHECKLIST8";
        public const string CHECKLIST9 = "CHECKLIST9";
        public const string PREZZI_MEDI = "PREZZI_MEDI";
        public const string RISORSE_UMANE = "RISORSE_UMANE";
        public const string RC1 = "RC1";
        public const string RC2 = "RC2";
        public const string RC3 = "RC3";
        public const string RC4 = "RC4";
        public const string RC5 = "RC5";
        public const string RMF = "RMF";
        public const string S11 = "S11";
        public const string S12 = "S12";
        public const string S13 = "S13";
        public const string S21 = "S21";
        public const string S22 = "S22";
        public const string S31 = "S31";
        public const string S41 = "S41";
        public const string S42 = "S42";
        public const string S43 = "S43";
        public const string S44 = "S44";
        public const string S45 = "S45";
        public const string S46 = "S46";
        public const string S51 = "S51";
        public const string SL = "SL";

        /// <summary>
        /// A second group, set apart by a blank line, uses whole words as names; the
        /// name-equals-value rule still holds.
        /// </summary>
        public const string AGGIORNAMENTI = "AGGIORNAMENTI";
        public const string SEDI = "SEDI";
        public const string CONSULENZE = "CONSULENZE";
        public const string ANAGRAFICHE = "ANAGRAFICHE";
    }
}
