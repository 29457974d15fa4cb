using melravo.Text;

public class dmkpdllinfo
{
    public dmkpdllinfo()
    {
    }

    /// <summary>
    /// Author is declared first because the fields below it read it during static initialization.
    /// </summary>
    public static cString Author = new cString("Sam Example");
    public static cString Website = new cString("http://author.example");
    /// <summary>
    /// The concatenation relies on cString turning into text; field order keeps Author set before
    /// this line runs.
    /// </summary>
    public static cString Copyright = new cString("Copyright (c) " + Author + " 2009");
    public static cString Description = new cString("A wrapper dll for native C++ classes and code, written and wrapped by: " + Author);
}
