/*
 * Checks how TextCommandParser reads key=value lines: both line endings, the first of duplicate
 * keys, lines with no or two '=', case-sensitive booleans, non-integers for int reads, and keys
 * and values kept unstripped.
 */
using Xunit;

namespace TorreMex.Tests
{
    public class TextCommandParserTests
    {
        [Fact]
        public void ReadsKeyValueLines()
        {
            var reply = new TextCommandParser("a=1\r\nb=x=y\nnoequals\n\na=2\nflag=YES\nspaced= yes\nf=2.5\n n=3\0\0");
            Assert.Equal(1, reply.GetIntValue("a", -1));           // the first value of a key is kept
            Assert.Equal("none", reply.GetStringValue("b", "none")); // two '=' in a line
            Assert.Equal("none", reply.GetStringValue("noequals", "none"));
            Assert.True(reply.GetBoolValue("flag", false));
            Assert.False(reply.GetBoolValue("spaced", false));
            Assert.Equal(-1, reply.GetIntValue("f", -1));
            Assert.Equal("3\0\0", reply.GetStringValue(" n", ""));
            Assert.Equal(7, reply.GetIntValue("missing", 7));
        }
    }
}
