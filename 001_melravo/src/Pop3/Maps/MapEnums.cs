/*
 * Named codes for map objects: bank styles, and byte-sized discovery and trigger kinds.
 */
namespace Pop3.Maps
{
    public enum ObjBank
    {
        Style1 = 0,
        /// <summary>
        /// No style has value 1, so casting 1 to ObjBank yields an unnamed value.
        /// </summary>
        Style2 = 2,
        Style3 = 3,
        Style4 = 4,
        Style5 = 5,
        Style6 = 6,
        Style7 = 7,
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
}
