/*
 * Checks the string extensions that cut text between two markers, replace that text, and find or
 * delete lines that follow a line containing a key. Each fact calls the extensions on literal
 * strings and compares the result with expected values, so these expectations are the behaviour a
 * change must keep. Some results are built with Environment.NewLine, so those facts depend on the
 * platform's newline.
 */
using System;
using System.Collections.Generic;
using AlvoTec.StringHel;
using Xunit;

namespace Tests
{
    public class StringHelperTests
    {
        /// <summary>
        /// Rebuilt lines after the removed ones end with this, while the lines before the key keep
        /// their CRLF, so the expected results can mix both endings.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Five CRLF lines with the key on the second, so "next" is one line below it and "value"
        /// is two.
        /// </summary>
        private const string Text = "head\r\nkey: 1\r\nnext\r\nvalue\r\ntail";

        [Fact]
        public void BetweenGivesTextBetweenMarkers()
        {
            Assert.Equal("a", "x[a]y".Between("[", "]"));
            Assert.Equal(new List<string> { "a", "b" }, "[a][b]".BetweenArr("[", "]"));
        }

        [Fact]
        public void BetweenIgnoreCaseMatchesOtherCase()
        {
            // Without the flag the search is case-sensitive, so "a" is not found in "xAby" and the
            // result is empty.
            Assert.Equal("", "xAby".Between("a", "y"));
            Assert.Equal("b", "xAby".Between("a", "y", true));
            Assert.Null("<A>1</A>".BetweenArr("<a>", "</a>"));
            Assert.Equal(new List<string> { "1", "2" }, "<A>1</A><a>2</a>".BetweenArr("<a>", "</a>", true));
        }

        [Fact]
        public void MissingMarkersGiveNullEmptyOrFalse()
        {
            // Two kinds of failure are expected: empty input gives null, and a start marker with
            // no end marker gives an empty list.
            Assert.Null("".BetweenArr("[", "]"));
            Assert.Empty("[a".BetweenArr("[", "]"));
            Assert.Equal(new List<string> { "a" }, "[a][b".BetweenArr("[", "]"));
            Assert.Equal("", "[a".Between("[", "]"));
            Assert.Equal("", "x".SubstitutionSpecifyLocation("n", "[", "]"));
            Assert.Equal("", "[a".SubstitutionSpecifyLocation("n", "[", "]"));
            string result = "old";
            Assert.False("[a".FeatureSubstitution("n", "[", "]", ref result));
            Assert.False("a]".FeatureSubstitution("n", "[", "]", ref result));
            // A failed FeatureSubstitution must leave the ref argument unchanged.
            Assert.Equal("old", result);
            Assert.Null("x".GetStrNexLine("key"));
            Assert.Empty("x".GetSpecifyTheLineOrNexLine("key"));
            Assert.False("x".DelSpecifyTheLineOrNexLine("key", ref result));
            Assert.False("x".DelSpecifyTheLineOrNexLinexNum("key", ref result, 1));
        }

        [Fact]
        public void SubstitutionKeepsMarkersFeatureSubstitutionReplacesThem()
        {
            Assert.Equal("x[n]y", "x[a]y".SubstitutionSpecifyLocation("n", "[", "]"));
            // The markers stay in place with the case they have in the text.
            Assert.Equal("xAny", "xAby".SubstitutionSpecifyLocation("n", "a", "y", true));
            string result = null;
            Assert.True("x<a>y".FeatureSubstitution("Z", "<", ">", ref result));
            Assert.Equal("xZy", result);
        }

        [Fact]
        public void LinesAfterMarker()
        {
            // The returned line keeps its "\r". On LF-only text this method still finds "next",
            // unlike the other line methods.
            Assert.Equal("next\r", Text.GetStrNexLine("key"));
            Assert.Null("head\r\nkey: 1".GetStrNexLine("key"));
            // Maps the key line to the line two below it, skipping "next". When fewer lines
            // follow, the result is empty.
            Assert.Equal(new Dictionary<string, string> { { "key: 1", "value" } }, Text.GetSpecifyTheLineOrNexLine("key"));
            Assert.Empty("key\r\nnext".GetSpecifyTheLineOrNexLine("key"));
        }

        [Fact]
        public void LineMethodsSplitOnCrLfOnly()
        {
            string result = null;
            Assert.Equal("next", "key\nnext\nvalue".GetStrNexLine("key"));
            Assert.Empty("key\nnext\nvalue".GetSpecifyTheLineOrNexLine("key"));
            Assert.False("key\nnext\nvalue".DelSpecifyTheLineOrNexLine("key", ref result));
        }

        [Fact]
        public void DeletesMarkedLineAndNext()
        {
            string result = null;
            Assert.True(Text.DelSpecifyTheLineOrNexLine("key", ref result));
            Assert.Equal("head\r\nvalue" + NL + "tail" + NL, result);
            Assert.False("key\r\nnext".DelSpecifyTheLineOrNexLine("key", ref result));
        }

        [Fact]
        public void DeletesMarkedLineAndXLinesAfterIt()
        {
            string result = null;
            Assert.True(Text.DelSpecifyTheLineOrNexLinexNum("key", ref result, 2));
            Assert.Equal("head\r\ntail" + NL, result);
            // A count of zero still removes the key line, but only that line.
            Assert.True(Text.DelSpecifyTheLineOrNexLinexNum("key", ref result, 0));
            Assert.Equal("head\r\nnext" + NL + "value" + NL + "tail" + NL, result);
        }

        [Fact]
        public void DeleteXLinesFallsBackToTwoWhenTooFewLines()
        {
            string result = null;
            // A count past the end falls back to removing two lines, the same as
            // DelSpecifyTheLineOrNexLine.
            Assert.True(Text.DelSpecifyTheLineOrNexLinexNum("key", ref result, 9));
            Assert.Equal("head\r\nvalue" + NL + "tail" + NL, result);
            Assert.False("key\r\nnext".DelSpecifyTheLineOrNexLinexNum("key", ref result, 9));
        }
    }
}
