/*
 * Tests two parts of the fastJSON code. JSONParameters.FixValues must turn global types off when
 * extensions are off. JSON.Beautify must turn compact or loosely spaced JSON into one fixed
 * layout, with four spaces of indent per nesting level and string contents left as they are. These
 * tests use no engine state, so the class does not derive from EngineTest.
 */
using System;
using FenleNix.fastJSON;
using Xunit;

namespace Tests
{
    public class JsonTests
    {
        /// <summary>
        /// Expected text is joined with Environment.NewLine, because Beautify's output is compared
        /// against it with that line ending.
        /// </summary>
        private static string Lines(params string[] lines)
        {
            return string.Join(Environment.NewLine, lines);
        }

        [Fact]
        public void FixValuesTurnsGlobalTypesOffWithoutExtensions()
        {
            JSONParameters parameters = new JSONParameters { UseExtensions = false };
            parameters.FixValues();

            Assert.False(parameters.UsingGlobalTypes);
        }

        [Fact]
        public void BeautifyIndentsNestingAndDropsWhitespaceOutsideStrings()
        {
            string expected = Lines(
                "{",
                "    \"a\" : {",
                "        \"b\" : [",
                "            1,",
                "            2",
                "        ]",
                "    },",
                "    \"c\" : 3",
                "}");

            Assert.Equal(expected, JSON.Beautify("{\"a\":{\"b\":[1,2]},\"c\":3}"));
            // This input has tabs, CR/LF pairs and spaces around every token, yet it must give the
            // same output as the compact input above.
            Assert.Equal(expected, JSON.Beautify(" {\n\t\"a\" : { \"b\": [ 1 , 2 ] } ,\r\n \"c\":3 } "));
        }

        [Fact]
        public void BeautifyKeepsStringsWhole()
        {
            // The brackets, colon and comma inside a string value must not start new lines or
            // change the indent.
            Assert.Equal(Lines("{", "    \"a\" : \"[x, y: {z}]\"", "}"), JSON.Beautify("{\"a\":\"[x, y: {z}]\"}"));
            // The escaped quote must not end the string; otherwise the comma after hi would break
            // the line.
            Assert.Equal(Lines("[", "    \"say \\\"hi, you\\\"\"", "]"), JSON.Beautify("[\"say \\\"hi, you\\\"\"]"));
            // An apostrophe inside a double-quoted string must not be taken as a string edge, so
            // the array after it is still indented.
            Assert.Equal(
                Lines("{", "    \"a\" : \"it's, ok\",", "    \"b\" : [", "        1,", "        2", "    ]", "}"),
                JSON.Beautify("{\"a\":\"it's, ok\",\"b\":[1,2]}"));
        }
    }
}
