/*
 * Covers the seeded random generator, the message box wrapper and the Win32 helper class. The
 * message box tests expect each call to answer at once with its default button. The directory test
 * changes the process-wide current directory and restores it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melravo.Numbers;
using melravo.Text;
using melravo.Win32;
using Xunit;

public class Win32Tests
{
    [Fact]
    public void RandomNumbersRepeatForASeedAndStayInRange()
    {
        CRAND.Seed(42);
        int[] first = Enumerable.Range(0, 5).Select(_ => CRAND.Rand()).ToArray();
        // Reseeding with the same value must repeat the same five numbers.
        CRAND.Seed(42);
        Assert.Equal(first, Enumerable.Range(0, 5).Select(_ => CRAND.Rand()).ToArray());
        Assert.All(Enumerable.Range(0, 1000).Select(_ => CRAND.Rand()), v => Assert.InRange(v, 0, CRAND.Max));
        // Rand(5, 10) includes both ends; 1000 draws are expected to hit 5 and 10 at least once.
        int[] values = Enumerable.Range(0, 1000).Select(_ => CRAND.Rand(5, 10)).ToArray();
        Assert.All(values, v => Assert.InRange(v, 5, 10));
        Assert.Contains(5, values);
        Assert.Contains(10, values);
        Assert.Equal(32767, CRAND.Max);
        Assert.True(CRAND.Time() > 0);
    }

    [Fact]
    public void MessageBoxAnswersWithItsDefaultButton()
    {
        // With Button2 as the default on Yes/No, the answer is No; the single-argument call gives
        // OK.
        Assert.Equal(DialogResult.No, MsgBox.Show(new cString("Save?"), new cString("Question"),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2));
        Assert.Equal(DialogResult.OK, MsgBox.Show(new cString("Done")));
        Assert.Equal(DialogResult.Retry, MsgBox.Show(IntPtr.Zero, new cString("Again?"), new cString("Disk"),
            MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2));
    }

    [Fact]
    public void Win32HelpersSetDirectoryAndDescribeThemselves()
    {
        string before = Directory.GetCurrentDirectory();
        // The trailing separator is trimmed so the text matches what GetCurrentDirectory returns.
        string temp = Path.GetFullPath(Path.GetTempPath()).TrimEnd('/');
        try
        {
            WinAPIInterop.CurrentDirectory = new cString(temp);
            Assert.Equal(temp, Directory.GetCurrentDirectory());
        }
        finally
        {
            // Restores the directory so later tests that use relative paths are not affected.
            Directory.SetCurrentDirectory(before);
        }
        Assert.Contains("Sam Example", WinAPIInterop.AboutText());
        Assert.Contains("Copyright (c) Sam Example 2009", WinAPIInterop.AboutText());
        Assert.Equal(260L, WinAPIInterop.MaxPath);
        Assert.Equal(new IntPtr(-1), WinAPIInterop.INVALID_HANDLE);
        // A null list view makes EnableLVDblBuf throw NullReferenceException.
        Assert.Throws<NullReferenceException>(() => WinAPIInterop.EnableLVDblBuf(null));
    }
}
