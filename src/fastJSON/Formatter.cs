/*
 * Re-indents a JSON string: PrettyPrint copies it character by character, breaking lines after
 * opening brackets and commas and before closing brackets, indenting by nesting depth with the
 * shared Indent string, and dropping whitespace outside quotes. A quote character opens a string
 * until the same unescaped quote appears, and inside it every character is copied as is; IsEscaped
 * decides escaping by counting backslashes.
 */
using System.Text;

namespace FenleNix.fastJSON
{
    internal static class Formatter
    {
        public static string Indent = "    ";

        public static void AppendIndent(StringBuilder sb, int count)
        {
            for (; count > 0; --count) sb.Append(Indent);
        }

        public static bool IsEscaped(StringBuilder sb, int index)
        {
            bool escaped = false;
            // Counts the backslashes directly before index; an odd count means escaped, so a quote
            // after two backslashes ends the string and one after three does not.
            while (index > 0 && sb[--index] == '\\')
                escaped = !escaped;
            return escaped;
        }

        public static string PrettyPrint(string input)
        {
            StringBuilder output = new StringBuilder(input.Length * 2);
            char? quote = null;
            int depth = 0;

            for (int i = 0; i < input.Length; ++i)
            {
                char ch = input[i];

                switch (ch)
                {
                    case '{':
                    case '[':
                        output.Append(ch);
                        if (quote == null)
                        {
                            output.AppendLine();
                            // For {"a":1} the output is {, then a line indented once holding "a" :
                            // 1, then } on its own line at depth zero.
                            AppendIndent(output, ++depth);
                        }
                        break;
                    case '}':
                    case ']':
                        if (quote != null)
                            output.Append(ch);
                        else
                        {
                            output.AppendLine();
                            // Unbalanced input can push depth below zero; AppendIndent then writes
                            // nothing because its loop needs a positive count.
                            AppendIndent(output, --depth);
                            output.Append(ch);
                        }
                        break;
                    case '"':
                    case '\'':
                        output.Append(ch);
                        if (quote != null)
                        {
                            // Only the quote that opened the string closes it.
                            // The quote was just appended at Length - 1. Backslashes are copied
                            // verbatim, so the output holds the same escapes as the input.
                            if (ch == quote && !IsEscaped(output, output.Length - 1))
                                quote = null;
                        }
                        else quote = ch;
                        break;
                    case ',':
                        output.Append(ch);
                        if (quote == null)
                        {
                            output.AppendLine();
                            AppendIndent(output, depth);
                        }
                        break;
                    case ':':
                        if (quote != null)
                            output.Append(ch);
                        else
                            output.Append(" : ");
                        break;
                    default:
                        if (quote != null || !char.IsWhiteSpace(ch))
                            output.Append(ch);
                        break;
                }
            }

            return output.ToString();
        }
    }

}
