/*
 * Exercises the map manager through its public members: fresh maps from NewMap, land tiles on a
 * grid indexed 0 to 127, the 2000-slot object table with adding, querying, sorting, deleting and
 * keeping trigger links current, per-kind object properties, header flags and markers, and saving
 * and loading. The file dialog is driven by the MELRAVO_FILE_DIALOG environment variable: when it
 * is set, its value is the chosen path; when it is unset, a save counts as cancelled and a load as
 * failed. Each test builds its own manager, and every test that sets the variable clears it in
 * finally so later tests start without a path.
 */
using System;
using System.IO;
using System.Linq;
using Pop3.Maps;
using Xunit;

public class MapTests
{
    [Fact]
    public void NewMapRaisesEventAndKeepsLandTiles()
    {
        using (cMapManager map = new cMapManager())
        {
            // Counts OnNewMap events, so the test can show that one NewMap call raises the event
            // once.
            int raised = 0;
            map.OnNewMap += () => raised++;
            Assert.True(map.NewMap());
            Assert.Equal(1, raised);
            // LandTile with three arguments writes a tile; with two it reads one back.
            map.LandTile(3, 5, 700);
            map.LandTile(127, 127, 1024);
            Assert.Equal((ushort)700, map.LandTile(3, 5));
            Assert.Equal((ushort)1024, map.LandTile(127, 127));
            // Reading (5, 3) and (4, 5) as 0 shows the write went only to (3, 5), not to the
            // swapped or a neighbouring cell.
            Assert.Equal((ushort)0, map.LandTile(5, 3));
            Assert.Equal((ushort)0, map.LandTile(4, 5));
            Assert.Equal(2000, map.MaxObjects);
            Assert.Equal("", map.MapPath.UnicodeString);
            // A second NewMap must wipe the tiles written above.
            map.NewMap();
            Assert.Equal((ushort)0, map.LandTile(3, 5));
        }
    }

    [Fact]
    public void ObjectsAreAddedQueriedAndSorted()
    {
        using (cMapManager map = new cMapManager())
        {
            map.NewMap();
            Assert.Equal(2000, map.Objects.Length);
            // On an empty table the last free slot is 0.
            Assert.Equal(0, map.Object_GetLastFree());
            // Object_Add returns the slot it used, and slots fill in order from 0.
            Assert.Equal(0, map.Object_Add(1, 1, 0));
            Assert.Equal(1, map.Object_Add(1, 1, 1));
            Assert.Equal(2, map.Object_Add(2, 2, 2));
            Assert.Equal(3, map.Object_Add(1, 1, 170));
            // With slots 0 to 3 filled, the first and last free slot are both 4 and the last
            // object is in slot 3.
            Assert.Equal(4u, map.Object_Count());
            Assert.Equal(4, map.Object_GetFirstFree());
            Assert.Equal(4, map.Object_GetLastFree());
            Assert.Equal(3, map.Object_GetLastObject());

            // The expected tribes show what each flag selection returns: the first flag of the
            // four-flag overload gives tribes 0 and 170, the second and third flags of the
            // six-flag overload give 1 and 2, the sixth alone gives 170, and no flags give an
            // empty array.
            Assert.Equal(new byte[] { 0, 170 }, Array.ConvertAll(map.Object_Query(true, false, false, false), o => o.Tribe));
            Assert.Equal(new byte[] { 1, 2 }, Array.ConvertAll(map.Object_Query(false, true, true, false, false, false), o => o.Tribe));
            Assert.Equal(new byte[] { 170 }, Array.ConvertAll(map.Object_Query(false, false, false, false, false, true), o => o.Tribe));
            Assert.Empty(map.Object_Query(false, false, false, false, false, false));

            int trigger = map.Object_Add(6, 6, 0);
            map.Objects[trigger].ChangeToTrigger();
            // The trigger in slot 4 links to the object in slot 2 by that object's ObjectIDX.
            map.Objects[trigger].IDX(0, (ushort)map.Objects[2].ObjectIDX);
            // Setting Group to 0 frees slot 1. This leaves a gap, and the count drops to 1 until
            // Object_Sort closes it.
            map.Objects[1].Group = 0;
            Assert.True(map.Objects[1].IsFree());
            Assert.Equal(1u, map.Object_Count());
            // Sorting packs objects downward: tribe 2 moves from slot 2 to slot 1, the trigger
            // moves to slot 3 and slot 4 becomes free. The trigger's link follows its target to
            // the target's new ObjectIDX.
            map.Object_Sort();
            Assert.Equal(4u, map.Object_Count());
            Assert.Equal((byte)2, map.Objects[1].Tribe);
            Assert.True(map.Objects[4].IsFree());
            Assert.Equal((ushort)map.Objects[1].ObjectIDX, map.Objects[3].IDX(0));

            // FixTriggers(2, 0) rewrites links equal to 2 as 0, so the trigger's link to the
            // object now in slot 1 reads 0 afterwards.
            map.Object_FixTriggers(2, 0);
            Assert.Equal((ushort)0, map.Objects[3].IDX(0));
        }
    }

    [Fact]
    public void SelectedObjectIsDeletedAndTriggersFollow()
    {
        using (cMapManager map = new cMapManager())
        {
            map.NewMap();
            var deleted = new System.Collections.Generic.List<int>();
            map.OnObjectDeleted += idx => deleted.Add(idx);
            // With nothing selected, the selection reads -1 and deleting does nothing and returns
            // false.
            Assert.Equal(-1, map.Object_CurrentSelected());
            Assert.False(map.Object_DeleteSelected());
            map.Object_Add(1, 1, 0);
            map.Object_Add(1, 1, 1);
            map.Object_Add(1, 1, 2);
            cPop3Object trigger = map.Objects[map.Object_Add(6, 6, 0)];
            trigger.ChangeToTrigger();
            // The trigger links to ObjectIDX 1 and 3: the first object and the third.
            trigger.IDX(0, 1);
            trigger.IDX(1, 3);

            map.Object_Select(0);
            Assert.Equal(0, map.Object_CurrentSelected());
            // Deleting slot 0 fires OnObjectDeleted with ObjectIDX 1 and shifts the other objects
            // down one slot, which frees slot 3. The trigger's links go from {1, 3} to {2, 0}: the
            // link to the deleted object is dropped, and the other is renumbered down by one and
            // moved into the first entry.
            Assert.True(map.Object_DeleteSelected());
            Assert.Equal(new[] { 1 }, deleted);
            Assert.Equal(3u, map.Object_Count());
            Assert.Equal(new byte[] { 1, 2 }, new[] { map.Objects[0].Tribe, map.Objects[1].Tribe });
            Assert.True(map.Objects[3].IsFree());
            Assert.Equal(new ushort[] { 2, 0 }, new[] { map.Objects[2].IDX(0), map.Objects[2].IDX(1) });
        }
    }

    [Fact]
    public void MapIsSavedAndLoadedThroughTheFileDialog()
    {
        // A GUID-named file in the temp folder keeps runs from clashing with files left over from
        // earlier runs.
        string path = Path.Combine(Path.GetTempPath(), "melravo-" + Guid.NewGuid() + ".map");
        try
        {
            using (cMapManager map = new cMapManager())
            using (cMapManager loaded = new cMapManager())
            {
                map.NewMap();
                loaded.NewMap();
                map.LandTile(10, 20, 512);
                map.Object_Add(1, 1, 2);
                cPop3Object trigger = map.Objects[map.Object_Add(6, 6, 0)];
                trigger.ChangeToTrigger();
                trigger.IDX(0, 1);
                map.Header.Players = 3;
                map.Header.Marker_Set(0, 30, 60);
                int saved = 0, read = 0;
                map.OnSaveComplete += () => saved++;
                loaded.OnLoadComplete += () => read++;

                // The variable stands in for the user's choice in the file dialog.
                Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", path);
                // SaveMap(false) with no kept path still goes through the dialog, and MapPath then
                // holds the chosen path.
                Assert.True(map.SaveMap(false));
                Assert.Equal(path, map.MapPath.UnicodeString);
                // Loading into the second manager must restore the tile, both objects, the
                // trigger's link, the player count and marker 0, and it fires one completion event
                // on each side.
                Assert.True(loaded.LoadMap());
                Assert.Equal(new[] { 1, 1 }, new[] { saved, read });
                Assert.Equal(path, loaded.MapPath.UnicodeString);
                Assert.Equal((ushort)512, loaded.LandTile(10, 20));
                Assert.Equal(2u, loaded.Object_Count());
                Assert.Equal((byte)2, loaded.Objects[0].Tribe);
                Assert.Equal((ushort)1, loaded.Objects[1].IDX(0));
                Assert.Equal((byte)3, loaded.Header.Players);
                Assert.Equal(new byte[] { 30, 60 }, new[] { loaded.Header.Marker_Get(0).x, loaded.Header.Marker_Get(0).y });

                // With a path kept, SaveMap(false) writes there without asking.
                Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", null);
                File.Delete(path);
                Assert.True(loaded.SaveMap(false));
                // The file written by the second save is expected to be 159831 bytes long; the
                // bad-file test below uses a file one byte shorter.
                Assert.Equal(159831L, new FileInfo(path).Length);
            }
        }
        finally
        {
            // Clearing the variable and deleting the file also run when an assertion fails.
            // File.Delete does not throw if the file is already gone.
            Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", null);
            File.Delete(path);
        }
    }

    [Fact]
    public void CancelledDialogsAndBadFilesLeaveTheMapAsItWas()
    {
        string path = Path.Combine(Path.GetTempPath(), "melravo-" + Guid.NewGuid() + ".map");
        // 159830 bytes of 0xFF, one byte short of the saved map above, so loading it must fail.
        File.WriteAllBytes(path, Enumerable.Repeat((byte)0xFF, 159830).ToArray());
        try
        {
            using (cMapManager map = new cMapManager())
            {
                map.NewMap();
                map.LandTile(1, 1, 9);
                int cancelled = 0, failed = 0, completed = 0;
                map.OnSaveCancelled += () => cancelled++;
                map.OnLoadFail += () => failed++;
                map.OnSaveComplete += () => completed++;
                map.OnLoadComplete += () => completed++;

                // A save with no path counts as cancelled. A load with no path, with a missing
                // file and with the short file each raise OnLoadFail, which gives 1 cancel, 3
                // failures and no completions.
                Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", null);
                Assert.False(map.SaveMap(true));
                Assert.False(map.LoadMap());
                Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", path + ".missing");
                Assert.False(map.LoadMap());
                Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", path);
                Assert.False(map.LoadMap());
                Assert.Equal(new[] { 1, 3, 0 }, new[] { cancelled, failed, completed });
                // The tile written earlier survives and MapPath stays empty, so no failed load
                // replaced any of the map.
                Assert.Equal((ushort)9, map.LandTile(1, 1));
                Assert.Equal((ushort)0, map.LandTile(0, 0));
                Assert.Equal("", map.MapPath.UnicodeString);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("MELRAVO_FILE_DIALOG", null);
            File.Delete(path);
        }
    }

    [Fact]
    public void ObjectPropertiesRoundTripByKind()
    {
        using (cMapManager map = new cMapManager())
        {
            map.NewMap();
            cPop3Object plain = map.Objects[map.Object_Add(1, 1, 3)];
            plain.X = 12; plain.Y = 34; plain.Angle = 200; plain.Type = 2; plain.Group = 1;
            Assert.Equal(new byte[] { 2, 1, 3, 12, 34, 200 }, new[] { plain.Type, plain.Group, plain.Tribe, plain.X, plain.Y, plain.Angle });
            // The first object sits in slot 0, yet its ObjectIDX is 1.
            Assert.Equal(1, plain.ObjectIDX);
            Assert.False(plain.IsFree());

            cPop3Object trigger = map.Objects[map.Object_Add(6, 6, 0)];
            trigger.ChangeToTrigger();
            // A new trigger starts as an Obelisk with radius, occurrences, worshippers and
            // inactive time at 1, a worship time of 32 and no links, so VacantIDX is 0.
            Assert.Equal(Pop3Obj_TriggerTypes.Obelisk, trigger.TriggerType);
            Assert.Equal(new byte[] { 1, 1, 1, 1 }, new[] { trigger.CellRadius, trigger.Occurrences, trigger.Worshippers, trigger.InactiveTime });
            Assert.Equal((ushort)32, trigger.WorshipTime);
            Assert.Equal(0, trigger.VacantIDX);
            trigger.TriggerType = Pop3Obj_TriggerTypes.Timed;
            trigger.WorshipTime = 500; trigger.Occurrences = 3; trigger.Worshippers = 4; trigger.CellRadius = 5;
            // PlayerOwned set to 9 reads back as 1.
            trigger.PlayerOwned = 9; trigger.Inactive = 1; trigger.InactiveTime = 8;
            // A link of 2000 is accepted; the rules test shows 2001 throws. After writing entries
            // 0, 1 and 9, the test expects IDX(9) and IDX(2) both to read 7 and VacantIDX to be 3.
            trigger.IDX(0, 1); trigger.IDX(1, 2000); trigger.IDX(9, 7);
            Assert.Equal(Pop3Obj_TriggerTypes.Timed, trigger.TriggerType);
            Assert.Equal((ushort)500, trigger.WorshipTime);
            Assert.Equal(new byte[] { 3, 4, 5, 1, 1, 8 }, new[] { trigger.Occurrences, trigger.Worshippers, trigger.CellRadius, trigger.PlayerOwned, trigger.Inactive, trigger.InactiveTime });
            Assert.Equal(new ushort[] { 1, 2000, 7 }, new[] { trigger.IDX(0), trigger.IDX(1), trigger.IDX(9) });
            Assert.Equal(3, trigger.VacantIDX);
            Assert.Equal((ushort)7, trigger.IDX(2));
            // Turning the trigger back into a normal object clears its worship time and links to
            // 0.
            trigger.ChangeToNormalObject();
            Assert.Equal((ushort)0, trigger.WorshipTime);
            Assert.Equal((ushort)0, trigger.IDX(0));

            cPop3Object discovery = map.Objects[map.Object_Add(2, 6, 0)];
            discovery.ChangeToDiscovery(Pop3Obj_DiscoveryTypes.Spell);
            Assert.Equal(Pop3Obj_DiscoveryTypes.Spell, discovery.DiscoveryType);
            discovery.Availability = 4; discovery.Model = 12;
            Assert.Equal((byte)4, discovery.Availability);
            Assert.Equal((byte)12, discovery.Model);
            // Mana belongs only to the Mana discovery kind and Model only to others; asking the
            // wrong kind throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => discovery.Mana);
            discovery.ChangeToDiscovery(Pop3Obj_DiscoveryTypes.Mana);
            discovery.Mana = 50000;
            Assert.Equal(50000L, discovery.Mana);
            Assert.Throws<NotSupportedException>(() => discovery.Model);

            cPop3Object effect = map.Objects[map.Object_Add(24, 7, 0)];
            // An object added with first argument 24 accepts target coordinates, which a plain
            // object refuses in the rules test.
            effect.TargetX = 90; effect.TargetY = 91;
            Assert.Equal(new byte[] { 90, 91 }, new[] { effect.TargetX, effect.TargetY });
        }
    }

    [Fact]
    public void HeaderFieldsRoundTrip()
    {
        using (cMapManager map = new cMapManager())
        {
            map.NewMap();
            cHeaderData header = map.Header;
            // A new map has an empty level name.
            Assert.Equal("", header.LevelName.UnicodeString);
            header.Lightning_ON = true; header.Teleport_ON = true; header.Blast_NotCharging = true;
            header.Hut_ON = true; header.BalloonHut_ON = true;
            header.Players = 3; header.AI_Red = 1; header.AI_Green = 2;
            header.Allies_RedGreen = true; header.Landscape = 12; header.ObjectStyle = ObjBank.Style3;
            header.God_Mode = true; header.No_Guest_Spells = true;
            header.Marker_Set(3, 10, 20);
            // Marker index 255 is accepted like any other.
            header.Marker_Set(255, 7, 8);
            Assert.True(header.Lightning_ON && header.Teleport_ON && header.Blast_NotCharging && header.Hut_ON && header.BalloonHut_ON);
            // Setting one flag leaves the neighbouring flags false, for example
            // Lightning_NotCharging next to Lightning_ON.
            Assert.False(header.Blast_ON || header.Tornado_ON || header.Lightning_NotCharging || header.Tower_ON || header.Fog_Of_War);
            // AI_Yellow was never set and reads 0.
            Assert.Equal(new byte[] { 3, 1, 0, 2, 12 }, new[] { header.Players, header.AI_Red, header.AI_Yellow, header.AI_Green, header.Landscape });
            Assert.True(header.Allies_RedGreen && !header.Allies_BlueRed && !header.Allies_YellowGreen);
            Assert.Equal(ObjBank.Style3, header.ObjectStyle);
            Assert.True(header.God_Mode && header.No_Guest_Spells);
            Assert.Equal(new byte[] { 10, 20 }, new[] { header.Marker_Get(3).x, header.Marker_Get(3).y });
            Assert.Equal(new byte[] { 7, 8 }, new[] { header.Marker_Get(255).x, header.Marker_Get(255).y });
            Assert.Equal((byte)0, header.Marker_Get(2).x);
        }
    }

    [Fact]
    public void MapRulesRefuseOrClampBadValues()
    {
        // Not wrapped in using, so Dispose can be called twice below; the second call must not
        // throw.
        cMapManager map = new cMapManager();
        map.NewMap();
        // Tile coordinates run 0 to 127 and values up to 1024. Past those limits, coordinates
        // throw IndexOutOfRangeException and values throw NotSupportedException.
        Assert.Throws<IndexOutOfRangeException>(() => map.LandTile(128, 0, 1));
        Assert.Throws<IndexOutOfRangeException>(() => map.LandTile(0, 128, 1));
        Assert.Throws<IndexOutOfRangeException>(() => map.LandTile(128, 0));
        Assert.Throws<NotSupportedException>(() => map.LandTile(0, 0, 1025));

        cPop3Object plain = map.Objects[map.Object_Add(1, 1, 5)];
        // Tribe 5 passed to Object_Add is stored as 170, yet the Tribe setter then accepts 255.
        Assert.Equal((byte)170, plain.Tribe);
        plain.Tribe = 255;
        Assert.Equal((byte)255, plain.Tribe);
        // A plain object refuses trigger, discovery and target members and link index 10 with
        // NotSupportedException.
        Assert.Throws<NotSupportedException>(() => plain.WorshipTime);
        Assert.Throws<NotSupportedException>(() => plain.IDX(10, 1));
        Assert.Throws<NotSupportedException>(() => plain.DiscoveryType);
        Assert.Throws<NotSupportedException>(() => plain.TargetX = 1);
        Assert.Throws<NotSupportedException>(() => plain.Model);
        cPop3Object trigger = map.Objects[map.Object_Add(6, 6, 0)];
        // A trigger has no Angle. Reading link 10 is out of range, and link value 2001 throws
        // exactly Exception, which Assert.Throws requires as the exact type.
        Assert.Throws<NotSupportedException>(() => trigger.Angle);
        Assert.Throws<IndexOutOfRangeException>(() => trigger.IDX(10));
        Assert.Throws<Exception>(() => trigger.IDX(0, 2001));

        // Players is clamped to the range 2 to 4: 1 becomes 2 and 7 becomes 4. Landscape 40
        // becomes 36.
        map.Header.Players = 1;
        Assert.Equal((byte)2, map.Header.Players);
        map.Header.Players = 7;
        Assert.Equal((byte)4, map.Header.Players);
        map.Header.Landscape = 40;
        Assert.Equal((byte)36, map.Header.Landscape);

        map.Dispose();
        map.Dispose();
        // A second manager still works after another was disposed twice.
        using (cMapManager other = new cMapManager())
        {
            other.NewMap();
            other.LandTile(1, 1, 5);
            Assert.Equal((ushort)5, other.LandTile(1, 1));
        }
    }
}
