/*
 * Reads all of standard input and turns every line ending into CR LF. It then calls each
 * StringHelper extension once, in a fixed order, and prints one labelled line per result. Between
 * and BetweenArr are shown both case-sensitive and with ignoreCase. The methods that return a bool
 * also print the string they gave back through ref. Each result is quoted with CR and LF written
 * as escapes, so a multi-line result stays on one line, and null prints as null.
 */
using System;
using System.Collections.Generic;
using AlvoTec.StringHel;

namespace AlvoTec.StringHel.Example
{
    /// <summary>
    /// Reads text from standard input and prints what each StringHelper method gives for the
    /// left and right markers passed as arguments; the line-based methods use the left marker.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any other number of arguments prints the usage line to standard error and returns
            // exit code 1 before any input is read.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono AlvoTec.StringHel.Example.exe LEFT RIGHT < text");
                return 1;
            }
            string left = args[0];
            string right = args[1];
            // The line-based helpers split on "\r\n" only, so every line ending is made one.
            string text = Console.In.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");

            Console.WriteLine("Between: " + Show(text.Between(left, right)));
            Console.WriteLine("Between ignoreCase: " + Show(text.Between(left, right, true)));
            Console.WriteLine("BetweenArr: " + Show(text.BetweenArr(left, right)));
            Console.WriteLine("BetweenArr ignoreCase: " + Show(text.BetweenArr(left, right, true)));
            Console.WriteLine("SubstitutionSpecifyLocation \"NEW\": " + Show(text.SubstitutionSpecifyLocation("NEW", left, right)));
            string result = null;
            bool done = text.FeatureSubstitution("NEW", left, right, ref result);
            Console.WriteLine("FeatureSubstitution \"NEW\": " + done + " " + Show(result));
            Console.WriteLine("GetStrNexLine: " + Show(text.GetStrNexLine(left)));
            // Prints one line per returned pair, and nothing at all for this method when the
            // collection is empty.
            foreach (KeyValuePair<string, string> pair in text.GetSpecifyTheLineOrNexLine(left))
            {
                Console.WriteLine("GetSpecifyTheLineOrNexLine: " + Show(pair.Key) + " => " + Show(pair.Value));
            }
            // The ref target is reset before each call of this kind, so a call that leaves it
            // unassigned prints null rather than the previous method's string.
            result = null;
            done = text.DelSpecifyTheLineOrNexLine(left, ref result);
            Console.WriteLine("DelSpecifyTheLineOrNexLine: " + done + " " + Show(result));
            result = null;
            done = text.DelSpecifyTheLineOrNexLinexNum(left, ref result, 3);
            Console.WriteLine("DelSpecifyTheLineOrNexLinexNum 3: " + done + " " + Show(result));
            return 0;
        }

        private static string Show(string value)
        {
            // For example, the text a, CR, LF, b prints as "a\r\nb", with the quotes and with
            // two-character escapes in place of the line break.
            return value == null ? "null" : "\"" + value.Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }

        private static string Show(List<string> values)
        {
            // Each item goes through the string overload, so null items print as null. The items
            // are joined as ["a", "b"], and a null list prints null.
            return values == null ? "null" : "[" + string.Join(", ", values.ConvertAll(Show)) + "]";
        }
    }
}
