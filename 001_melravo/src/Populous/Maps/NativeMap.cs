using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Populous.Maps
{
    /// <summary>
    /// One 55-byte object record. Bytes: 0 type, 1 group (0 = free slot), 2 tribe, 4 x, 6 y,
    /// 7 angle / trigger kind / discovery kind, 8 cell radius / target x, 9 availability,
    /// 10 occurrences, 11 worshippers, 12 target y, 35 inactive, 36 player owned, 37 inactive time.
    /// Triggers keep their 10 ushort slots at 13 to 32 and the worship time at 33; discoveries
    /// keep the model at 13 and the mana (a long) at 14.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 55), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cPop3Object
    {
    }

    /// <summary>
    /// The native map: a heap pointer at +0, the 128 x 128 land heights (ushort) from +8, the
    /// 2000 object records from +49223, the header block at +159223, the path at +159989 and the
    /// selected object at +160252.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 160256), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cMapManager
    {
        [FieldOffset(159989)]
        public sbyte SaveAdujustmentsInPath;

        [FieldOffset(160252)]
        public int SelectedObject;
    }

    /// <summary>
    /// Byte offsets inside an object record.
    /// </summary>
    public enum Pop3Obj_ByteIndices
    {
        Data0 = 0, Data1 = 1, Data2 = 2, Data3 = 3, Data4 = 4, Data5 = 5, Data6 = 6, Data7 = 7,
        x08 = 8, x09 = 9, x0A = 10, x0B = 11, x0C = 12,
        x23 = 35, x24 = 36, x25 = 37,
    }

    /// <summary>
    /// The 10 trigger slots of a trigger record.
    /// </summary>
    public enum Pop3Object_T_IDX_INDICES
    {
        IDX_0, IDX_1, IDX_2, IDX_3, IDX_4, IDX_5, IDX_6, IDX_7, IDX_8, IDX_9,
    }

    public enum Pop3Obj_DiscoveryTypes : byte
    {
        Building = 2,
        Mana = 6,
        Spell = 11,
    }

    public enum Pop3Obj_TriggerTypes : byte
    {
        Stonehead = 0,
        Timed = 1,
        PlayerDeath = 2,
        Obelisk = 3,
        VaultofKnowledge = 4,
        Gargoyle = 5,
    }

    public enum Pop3Tribe : byte
    {
        Blue = 0,
        Red = 1,
        Yellow = 2,
        Green = 3,
        WildMen = 170,
        Neutral = 255,
    }
}
