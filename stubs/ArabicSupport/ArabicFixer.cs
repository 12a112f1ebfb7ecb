// Stand-in for the ArabicSupport library's ArabicFixer (not available here): shapes Arabic/Persian text for a left-to-right renderer.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letter -> (isolated presentation form, number of forms: 1 none, 2 isolated/final, 4 isolated/final/initial/medial).
        static readonly Dictionary<char, (char iso, int forms)> Letters = BuildLetters();

        static Dictionary<char, (char, int)> BuildLetters()
        {
            var map = new Dictionary<char, (char, int)>();
            // Presentation Forms-B lists these letters in order, each followed by its other forms.
            const string arabic = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
            const string counts = "122224242444442222444444444444444224";
            char form = '\uFE80';
            for (int i = 0; i < arabic.Length; i++)
            {
                int n = counts[i] - '0';
                map[arabic[i]] = (form, n);
                form = (char)(form + n);
            }
            // Persian letters from Presentation Forms-A.
            map['پ'] = ('\uFB56', 4);
            map['چ'] = ('\uFB7A', 4);
            map['ژ'] = ('\uFB8A', 2);
            map['ک'] = ('\uFB8E', 4);
            map['گ'] = ('\uFB92', 4);
            map['ی'] = ('\uFBFC', 4);
            map['\u0640'] = ('\u0640', 0); // tatweel: joins both sides, keeps its own shape
            return map;
        }

        static bool IsMark(char c) => (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
        static bool IsArabic(char c) => (c >= '\u0600' && c <= '\u06FF' && !(c >= '\u0660' && c <= '\u0669')) || (c >= '\uFB50' && c <= '\uFEFC');
        static bool IsLtr(char c) => (char.IsLetterOrDigit(c) && !IsArabic(c)) || (c >= '\u0660' && c <= '\u0669');
        static bool JoinsNext(char c) => Letters.TryGetValue(c, out var l) && (l.forms == 4 || l.forms == 0);
        static bool JoinsPrev(char c) => Letters.TryGetValue(c, out var l) && l.forms != 1;

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            bool any = false;
            foreach (char c in text ?? "")
            {
                any |= Letters.ContainsKey(c);
            }
            if (!any)
            {
                return text;
            }
            var src = new StringBuilder();
            foreach (char c in text)
            {
                if (useHinduNumbers && c >= '0' && c <= '9')
                {
                    src.Append((char)('\u0660' + c - '0'));
                }
                else if (showTashkeel || !IsMark(c))
                {
                    src.Append(c);
                }
            }
            string s = Shape(src.ToString());
            var result = new StringBuilder();
            int start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i == s.Length || s[i] == '\n' || s[i] == '\r')
                {
                    result.Append(Reverse(s.Substring(start, i - start)));
                    if (i < s.Length)
                    {
                        result.Append(s[i]);
                    }
                    start = i + 1;
                }
            }
            return result.ToString();
        }

        // Replaces each letter with its joined form; lam followed by an alef becomes one ligature.
        static string Shape(string s)
        {
            var sb = new StringBuilder();
            char prev = ' ';
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!Letters.TryGetValue(c, out var l))
                {
                    sb.Append(c);
                    if (!IsMark(c))
                    {
                        prev = c;
                    }
                    continue;
                }
                bool joinPrev = JoinsPrev(c) && JoinsNext(prev);
                int j = i + 1;
                while (j < s.Length && IsMark(s[j]))
                {
                    j++;
                }
                char next = j < s.Length ? s[j] : ' ';
                int alef = c == 'ل' ? "آأإا".IndexOf(next) : -1;
                if (alef >= 0)
                {
                    sb.Append((char)('\uFEF5' + alef * 2 + (joinPrev ? 1 : 0)));
                    sb.Append(s, i + 1, j - i - 1);
                    i = j;
                    prev = next;
                    continue;
                }
                bool joinNext = JoinsNext(c) && JoinsPrev(next);
                int offset = l.forms == 4 ? (joinPrev ? 1 : 0) + (joinNext ? 2 : 0) : l.forms == 2 && joinPrev ? 1 : 0;
                sb.Append((char)(l.iso + offset));
                prev = c;
            }
            return sb.ToString();
        }

        // Reverses one line into visual order; runs of left-to-right text (with the neutrals inside them) keep their order,
        // combining marks stay after their letter and brackets are mirrored.
        static string Reverse(string s)
        {
            var parts = new List<string>();
            for (int i = 0; i < s.Length;)
            {
                int end = i;
                if (IsLtr(s[i]))
                {
                    for (int j = i; j < s.Length && !IsArabic(s[j]); j++)
                    {
                        if (IsLtr(s[j]))
                        {
                            end = j;
                        }
                    }
                    parts.Add(s.Substring(i, end - i + 1));
                }
                else
                {
                    while (end + 1 < s.Length && IsMark(s[end + 1]))
                    {
                        end++;
                    }
                    int k = "()[]{}<>".IndexOf(s[i]);
                    parts.Add(k >= 0 ? ")(][}{><"[k].ToString() : s.Substring(i, end - i + 1));
                }
                i = end + 1;
            }
            parts.Reverse();
            return string.Concat(parts);
        }
    }
}
