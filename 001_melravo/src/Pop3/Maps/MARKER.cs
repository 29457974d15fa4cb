/*
 * Holds a pair of byte coordinates, x and y, both starting at zero.
 */
namespace Pop3.Maps
{
    public class MARKER
    {
        public byte x;
        public byte y;

        public MARKER()
        {
        }
    }
}
