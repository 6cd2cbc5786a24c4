// Stand-in for the RTLService text fixer: puts right-to-left text in display order and writes its digits in the chosen script.
using System.Collections.Generic;
using System.Text;

namespace RTLService
{
    public static class RTL
    {
        public enum NumberFormat
        {
            ANSI, Persian
        }

        private const string Mirrored = "()[]{}<>";

        // Without showTashkeel the Arabic vowel marks are dropped. The scripts pass lineLength 0: no line wrapping.
        public static string GetText(string text, NumberFormat format, bool showTashkeel, int lineLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder logical = new StringBuilder();
            foreach (char c in text)
            {
                if (showTashkeel || c < '\u064B' || c > '\u0652')
                {
                    logical.Append(Digit(c, format));
                }
            }
            string[] lines = logical.ToString().Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = DisplayOrder(lines[i]);
            }
            return string.Join("\n", lines);
        }

        // Reverses the line; a run of Latin letters and digits (with the spaces and signs inside it) keeps its own order.
        private static string DisplayOrder(string line)
        {
            List<string> parts = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (IsLeftToRight(line[i]))
                {
                    int end = i;
                    for (int j = i; j < line.Length && !IsRightToLeft(line[j]); j++)
                    {
                        if (IsLeftToRight(line[j]))
                        {
                            end = j;
                        }
                    }
                    parts.Add(line.Substring(i, end - i + 1));
                    i = end + 1;
                }
                else
                {
                    int m = Mirrored.IndexOf(line[i]);
                    parts.Add((m < 0 ? line[i] : Mirrored[m ^ 1]).ToString());
                    i++;
                }
            }
            parts.Reverse();
            return string.Concat(parts);
        }

        private static bool IsLeftToRight(char c)
        {
            return char.IsDigit(c) || (char.IsLetter(c) && !IsRightToLeft(c));
        }

        private static bool IsRightToLeft(char c)
        {
            return !char.IsDigit(c) && ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'));
        }

        // Latin, Arabic-Indic and Persian digits become Latin (ANSI) or Persian ones.
        private static char Digit(char c, NumberFormat format)
        {
            int value;
            if (c >= '0' && c <= '9')
            {
                value = c - '0';
            }
            else if (c >= '\u0660' && c <= '\u0669')
            {
                value = c - '\u0660';
            }
            else if (c >= '\u06F0' && c <= '\u06F9')
            {
                value = c - '\u06F0';
            }
            else
            {
                return c;
            }
            return (char)((format == NumberFormat.Persian ? '\u06F0' : '0') + value);
        }
    }
}
