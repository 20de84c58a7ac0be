// Stand-in for the ThaiFontAdjuster text library: a small working replacement. A font without mark
// placement stacks Thai marks in one place, so marks are moved to the positioned forms that such
// fonts carry in the Private Use Area: tone marks lowered where no upper vowel stands, marks
// shifted left over tall consonants, lower vowels lowered under consonants with a tail, and the
// tail taken off the consonants whose tail would touch a lower vowel.
using System.Text;

public static class ThaiFontAdjuster
{
    const string UpperVowels = "\u0E31\u0E34\u0E35\u0E36\u0E37\u0E47\u0E4D";
    const string UpperVowelsLeft = "\uF710\uF701\uF702\uF703\uF704\uF712\uF711";
    const string ToneMarks = "\u0E48\u0E49\u0E4A\u0E4B\u0E4C";
    const string LowerVowels = "\u0E38\u0E39\u0E3A";

    static bool IsConsonant(char c) { return c >= '\u0E01' && c <= '\u0E2E' || c == '\uF700' || c == '\uF70F'; }
    static bool IsTall(char c) { return c == '\u0E1B' || c == '\u0E1D' || c == '\u0E1F' || c == '\u0E2C'; }

    public static string Adjust(string text)
    {
        var result = new StringBuilder(text);
        int baseIndex = -1;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (IsConsonant(c))
            {
                baseIndex = i;
                continue;
            }
            if (baseIndex < 0) continue;
            char consonant = text[baseIndex];
            int upper = UpperVowels.IndexOf(c), tone = ToneMarks.IndexOf(c), lower = LowerVowels.IndexOf(c);
            if (upper >= 0 && IsTall(consonant))
            {
                result[i] = UpperVowelsLeft[upper];
            }
            else if (tone >= 0)
            {
                bool vowelAbove = UpperVowels.IndexOf(text[i - 1]) >= 0 || i + 1 < text.Length && text[i + 1] == '\u0E33';
                if (vowelAbove) result[i] = IsTall(consonant) ? (char)('\uF713' + tone) : c;
                else result[i] = (char)((IsTall(consonant) ? '\uF705' : '\uF70A') + tone);
            }
            else if (lower >= 0)
            {
                if (consonant == '\u0E0E' || consonant == '\u0E0F') result[i] = (char)('\uF718' + lower);
                else if (consonant == '\u0E0D') result[baseIndex] = '\uF70F';
                else if (consonant == '\u0E10') result[baseIndex] = '\uF700';
            }
        }
        return result.ToString();
    }
}
