/*
 * Seek origins; cFileReader.Seek casts these values straight to the native seek enum.
 */
namespace melravo.IO
{
    public enum File_Seek
    {
        Seek_Current = 1,
        Seek_End = 2,
        Seek_Begin = 0,
    }
}
