/*
 * Exercises the library from the caller's side in three independent parts. First it builds a map,
 * edits its land, objects and header, and reads them back. Then it writes three integers to a
 * temporary file, reopens it to read them and deletes it. Last it joins two ANSI strings. The
 * using blocks close the writer before the reader opens the same path, and close the reader before
 * File.Delete runs.
 */
using System;
using System.IO;
using melravo.IO;
using melravo.Text;
using Pop3.Maps;

// What a caller of melravo does: build a map, edit it, read it back; write and read a binary
// file; join two ANSI strings.
class Program
{
    static void Main()
    {
        using (cMapManager map = new cMapManager())
        {
            // The handler is attached before NewMap so the message prints for this first map.
            map.OnNewMap += () => Console.WriteLine("new map created");
            map.NewMap();
            map.LandTile(10, 20, 512);
            map.LandTile(11, 20, 1024);
            // Tile (0,0) was never set, so it shows the value NewMap left there.
            Console.WriteLine("land (10,20) = {0}, (11,20) = {1}, (0,0) = {2}",
                map.LandTile(10, 20), map.LandTile(11, 20), map.LandTile(0, 0));

            // Object_Add returns an index into Objects, which the next lines use to move that
            // record.
            int blue = map.Object_Add(1, 1, 0);
            map.Objects[blue].X = 40;
            map.Objects[blue].Y = 50;
            map.Object_Add(1, 1, 1);
            int trigger = map.Object_Add(6, 6, 0);
            map.Objects[trigger].ChangeToTrigger();
            // Trigger slots hold ushort values, so the object index is narrowed to 16 bits to fit
            // slot 0.
            map.Objects[trigger].IDX(0, (ushort)map.Objects[blue].ObjectIDX);
            Console.WriteLine("objects: {0}; blue object at ({1},{2}); trigger slot 0 -> object {3}",
                map.Object_Count(), map.Objects[blue].X, map.Objects[blue].Y, map.Objects[trigger].IDX(0));
            Console.WriteLine("red objects: {0}", map.Object_Query(false, true, false, false).Length);

            map.Header.Players = 3;
            map.Header.Landscape = 7;
            map.Header.Blast_ON = true;
            map.Header.Marker_Set(0, 30, 60);
            MARKER marker = map.Header.Marker_Get(0);
            Console.WriteLine("header: players {0}, landscape {1}, blast {2}, marker 0 at ({3},{4})",
                map.Header.Players, map.Header.Landscape, map.Header.Blast_ON, marker.x, marker.y);
        }

        string path = Path.Combine(Path.GetTempPath(), "melravo-example.bin");
        using (cFileWriter writer = cFile.OpenWrite(new cString(path)))
        {
            writer.WriteUInt16(4660);
            writer.WriteInt32(-123456);
            // -1 becomes all ones across the 8 bytes, which read back as ulong.MaxValue.
            writer.WriteUInt64(-1);
        }
        using (cFileReader reader = cFile.OpenRead(new cString(path)))
        {
            // Arguments run left to right, so the reads follow the write order, over 2 + 4 + 8 =
            // 14 bytes.
            Console.WriteLine("file: {0} bytes, read {1}, {2}, {3}",
                reader.FileSize(), reader.ReadUInt16(), reader.ReadInt32(), reader.ReadUInt64());
        }
        File.Delete(path);

        Console.WriteLine("string: " + (new cString("Hello, ") + new cString("world")).UnicodeString);
    }
}
