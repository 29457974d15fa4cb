/*
 * Checks the ANSI string class: building, joining with other instances and with .NET strings,
 * copying, appending from raw sbyte pointers, searching, in-place edits and character
 * classification. The file also covers the base64 character test, the stored game path and the
 * library information strings. The assembly attribute turns off xUnit's parallel running for every
 * test class, because the tests share process-wide state such as the dialog environment variable,
 * the global game path and the random seed.
 */
using System;
using melravo.Text;
using Pop3;
using Pop3.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StringTests
{
    [Fact]
    public unsafe void AnsiStringsBuildJoinCompareSearchAndClassify()
    {
        cString hello = new cString("Hello");
        cString world = new cString(" World");
        cString joined = hello + world;
        Assert.Equal("Hello World", joined.UnicodeString);
        // Joining builds a new value and leaves hello unchanged.
        Assert.Equal("Hello", hello.UnicodeString);
        // Adding a .NET string on either side gives a result equal to a plain string.
        Assert.Equal("Hello!", hello + "!");
        Assert.Equal(">Hello", ">" + hello);
        Assert.Equal("Hello World", hello.op_Addition(" World").UnicodeString);
        Assert.Equal("Hello World", hello.op_Addition(world).UnicodeString);
        Assert.Equal("Hello World", new cString(joined).UnicodeString);
        Assert.True(joined.EqualTo(new cString("Hello World")));
        Assert.True(joined.NotEqualTo(new cString("Hello Worle")));

        cString copy = new cString("x");
        // op_Assign returns the same instance it changed.
        Assert.Same(copy, copy.op_Assign("abc"));
        Assert.Equal("Hello", copy.op_Assign(hello).UnicodeString);
        copy.Append(world);
        sbyte* tail = stackalloc sbyte[] { 33, 63, 46, 0 };
        // Appending with a count takes only the first 2 bytes; appending without one reads up to
        // the 0 terminator, giving "!?!?." at the end.
        copy.Append(tail, 2);
        copy.Append(tail);
        Assert.Equal("Hello World!?!?.", copy.UnicodeString);
        Assert.Equal(16u, copy.GetStringLength());
        // The buffer is one longer than the string, 17 against 16, for the terminator.
        Assert.Equal(17u, copy.GetBufferLength());

        Assert.Equal(6, joined.IndexOf(new cString("World")));
        // Starting at 5 skips the 'o' at 4 and finds the one at 7.
        Assert.Equal(7, joined.IndexOf(new cString("o"), 5));
        Assert.True(joined.Contains(new cString("lo W")));
        Assert.True(joined.StartsWith(new cString("Hell")));
        Assert.True(joined.EndsWith(new cString("orld")));
        Assert.False(joined.StartsWith(new cString("World")));
        Assert.False(joined.EndsWith(new cString("Hello")));
        Assert.Equal((sbyte)'W', joined.Char(6));
        *joined.op_Subscript(0) = (sbyte)'J';
        Assert.Equal("Jello World", joined.UnicodeString);
        Assert.Equal(new sbyte[] { 72, 101, 108, 108, 111 }, hello.ToCharArray());

        Assert.Equal((sbyte)'a', cString.CharToLower((sbyte)'A'));
        Assert.Equal((sbyte)'Z', cString.CharToUpper((sbyte)'z'));
        Assert.True(cString.IsUpperCase((sbyte)'Q') && !cString.IsUpperCase((sbyte)'q'));
        Assert.True(cString.IsLowerCase((sbyte)'q') && !cString.IsLowerCase((sbyte)'Q'));
        Assert.True(cString.IsDigit((sbyte)'7') && !cString.IsDigit((sbyte)'x'));
        Assert.True(cString.IsAlpha((sbyte)'x') && !cString.IsAlpha((sbyte)'7'));
        Assert.True(cString.IsAlNum((sbyte)'7') && cString.IsAlNum((sbyte)'x') && !cString.IsAlNum((sbyte)'-'));
        Assert.True(new cString("abc123").IsAlNum() && cString.IsAlNum(new cString("abc123")));
        Assert.False(new cString("abc 123").IsAlNum());
        Assert.True(new cString("2009").IsNumber() && cString.IsNumber(new cString("2009")));

        Assert.Equal("", cString.Empty.UnicodeString);
        Assert.Equal("", cString.EmptyString().UnicodeString);
        copy.Clear();
        Assert.Equal(0u, copy.GetStringLength());
        hello.Dispose();
        // A second Dispose must not throw.
        hello.Dispose();
    }

    [Fact]
    public void AnsiStringErrorPathsGiveMissOrFalse()
    {
        cString text = new cString("abcdef");
        Assert.Equal(-1, text.IndexOf(new cString("xyz")));
        Assert.Equal(-1, text.IndexOf(new cString("a"), 1));
        // A start index equal to the length, 6, gives -1 instead of throwing.
        Assert.Equal(-1, text.IndexOf(new cString("a"), 6));
        cString cleared = new cString("abc");
        cleared.Clear();
        Assert.Equal(-1, cleared.IndexOf(new cString("a")));
        Assert.False(text.Contains(new cString("abcdefg")));
        Assert.False(text.StartsWith(new cString("abcdefg")));
        Assert.False(new cString("12a").IsNumber());
        Assert.False(text.EqualTo(new cString("abcde")));
        // EqualTo is false both for a shorter string and for one of equal length that differs in
        // its last character.
        Assert.False(text.EqualTo(new cString("abcdeg")));
    }

    [Fact]
    public void Base64CharacterTest()
    {
        foreach (char c in "AZaz09+/")
            Assert.True(cBase64String.IsBase64((sbyte)c));
        foreach (char c in "=-_ .")
            Assert.False(cBase64String.IsBase64((sbyte)c));
    }

    [Fact]
    public void GamePathIsKeptUntilSetAgain()
    {
        // The setter method and the property share one stored value.
        GlobalVariables.SetPopulousPath(new cString("/games/pop3"));
        Assert.Equal("/games/pop3", GlobalVariables.GetPopulousPath().UnicodeString);
        GlobalVariables.PopulousPath = new cString("/other");
        Assert.Equal("/other", GlobalVariables.PopulousPath.UnicodeString);
    }

    [Fact]
    public void LibraryInformationReadsRight()
    {
        Assert.Equal("Sam Example", dmkpdllinfo.Author.UnicodeString);
        Assert.Equal("http://author.example", dmkpdllinfo.Website.UnicodeString);
        Assert.Equal("Copyright (c) Sam Example 2009", dmkpdllinfo.Copyright.UnicodeString);
        Assert.Equal("A wrapper dll for native C++ classes and code, written and wrapped by: Sam Example", dmkpdllinfo.Description.UnicodeString);
        Assert.Equal("Robin Sample", ScriptCompiler.OriginalAuthor.UnicodeString);
        // No script has been compiled, so the last log is empty.
        Assert.Equal("", ScriptCompiler.GetLastLog().UnicodeString);
    }
}
