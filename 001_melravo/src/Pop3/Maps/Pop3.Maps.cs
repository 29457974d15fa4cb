/*
 * Exposes a native map header and a native file writer to managed code through thin wrapper
 * classes. cHeaderData holds a raw pointer and reads or writes single bytes (and one int) at fixed
 * offsets from it. cMapManager builds that pointer by stepping a fixed number of bytes into its
 * native map, hands out the wrapper through Header, and frees the native map on Dispose.
 * cFileWriter gets a native writer handle in its constructor, passes that handle to every Module1
 * write, seek and position call, and deletes it on Dispose. cBase64String passes a single
 * character test through to Module1.
 */
using melravo;
using BRISATO.IO;
using System;
using System.Runtime.InteropServices;

namespace Pop3.Maps
{

	/// <summary>
	/// Views a block of memory it does not own, with no bounds checks. The layout as read here is:
	/// the level name in bytes 0–31, spell flags in 32–51, building flags in 52–59, spell "not
	/// charging" flags in 60–79, the player count in 80, AI bytes in 81–83, alliance flags in
	/// 84–89, the landscape in 90, an int object style in 92–95, option flags in 96–98, and
	/// two-byte marker pairs from 99 on. No accessor touches byte 91.
	/// </summary>
	public class cHeaderData
	{

		/// <summary>
		/// This pointer is not freed by this class, so it is only valid while the memory that owns
		/// it stays alive.
		/// </summary>
		private unsafe Populous.HDR.cHeaderData* pHdr;

		/// <summary>
		/// Stores the pointer as given, without a null check, and every accessor below dereferences
		/// it directly.
		/// </summary>
		internal unsafe cHeaderData(Populous.HDR.cHeaderData* headerinfo)
		{
			pHdr = headerinfo;
		}

		/// <summary>
		/// Each marker is an (x, y) byte pair at offset 99 + index * 2. For index 3, x is read from
		/// byte 105 and y from byte 106. Nothing limits index, so index 255 reads bytes 609 and
		/// 610.
		/// </summary>
		public unsafe MARKER Marker_Get(byte index)
		{
			MARKER marker = null;
			marker = new MARKER();
			marker.x = *((byte*) (((long) pHdr) + (99 + (index * 2))));
			marker.y = *((byte*) ((((long) pHdr) + (99 + (index * 2))) + 1));
			return marker;
		}

		/// <summary>
		/// Uses the same offset formula as Marker_Get, so a Set followed by a Get with the same
		/// index returns the same x and y.
		/// </summary>
		public unsafe void Marker_Set(byte index, byte x, byte y)
		{
			*((byte*) (((long) pHdr) + (99 + (index * 2)))) = x;
			*((byte*) ((((long) pHdr) + (99 + (index * 2))) + 1)) = y;
		}

		/// <summary>
		/// Each read builds a new cString from the start of the header, cast to sbyte*, with a
		/// length argument of 32. There is no setter.
		/// </summary>
		public unsafe melravo.Text.cString LevelName
		{
			get {
				melravo.Text.cString result = new melravo.Text.cString(((sbyte*) pHdr), 32);
				return result;
			}
		}

		/// <summary>
		/// This shows the pattern every bool flag below follows. The getter treats any nonzero byte
		/// as true. The setter writes the bool through a bool pointer, which stores one byte. The
		/// spell flags take bytes 32 (Blast) through 51 (Teleport), in the order the properties are
		/// declared.
		/// </summary>
		public unsafe bool Blast_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 32))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 32)) = value;
			}
		}

		public unsafe bool Lightning_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 33))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 33)) = value;
			}
		}

		public unsafe bool Tornado_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 34))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 34)) = value;
			}
		}

		public unsafe bool Swarm_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 35))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 35)) = value;
			}
		}

		public unsafe bool Invisibility_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 36))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 36)) = value;
			}
		}

		public unsafe bool Hypnotise_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 37))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 37)) = value;
			}
		}

		public unsafe bool Firestorm_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 38))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 38)) = value;
			}
		}

		public unsafe bool GhostArmy_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 39))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 39)) = value;
			}
		}

		public unsafe bool Erode_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 40))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 40)) = value;
			}
		}

		public unsafe bool Swamp_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 41))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 41)) = value;
			}
		}

		public unsafe bool LandBridge_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 42))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 42)) = value;
			}
		}

		public unsafe bool AngelOfDeath_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 43))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 43)) = value;
			}
		}

		public unsafe bool Earthquake_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 44))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 44)) = value;
			}
		}

		public unsafe bool Flatten_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 45))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 45)) = value;
			}
		}

		public unsafe bool Volcano_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 46))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 46)) = value;
			}
		}

		public unsafe bool Convert_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 47))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 47)) = value;
			}
		}

		public unsafe bool Armageddon_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 48))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 48)) = value;
			}
		}

		public unsafe bool MagicalShield_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 49))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 49)) = value;
			}
		}

		public unsafe bool Bloodlust_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 50))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 50)) = value;
			}
		}

		public unsafe bool Teleport_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 51))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 51)) = value;
			}
		}

		/// <summary>
		/// The charging flags repeat the spell order 28 bytes further on. Blast moves from byte 32
		/// to byte 60, and Teleport moves from byte 51 to byte 79.
		/// </summary>
		public unsafe bool Blast_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 60))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 60)) = value;
			}
		}

		public unsafe bool Lightning_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 61))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 61)) = value;
			}
		}

		public unsafe bool Tornado_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 62))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 62)) = value;
			}
		}

		public unsafe bool Swarm_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 63))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 63)) = value;
			}
		}

		public unsafe bool Invisibility_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 64))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 64)) = value;
			}
		}

		public unsafe bool Hypnotise_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 65))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 65)) = value;
			}
		}

		public unsafe bool Firestorm_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 66))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 66)) = value;
			}
		}

		public unsafe bool GhostArmy_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 67))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 67)) = value;
			}
		}

		public unsafe bool Erode_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 68))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 68)) = value;
			}
		}

		public unsafe bool Swamp_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 69))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 69)) = value;
			}
		}

		public unsafe bool LandBridge_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 70))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 70)) = value;
			}
		}

		public unsafe bool AngelOfDeath_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 71))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 71)) = value;
			}
		}

		public unsafe bool Earthquake_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 72))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 72)) = value;
			}
		}

		public unsafe bool Flatten_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 73))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 73)) = value;
			}
		}

		public unsafe bool Volcano_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 74))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 74)) = value;
			}
		}

		public unsafe bool Convert_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 75))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 75)) = value;
			}
		}

		public unsafe bool Armageddon_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 76))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 76)) = value;
			}
		}

		public unsafe bool MagicalShield_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 77))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 77)) = value;
			}
		}

		public unsafe bool Bloodlust_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 78))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 78)) = value;
			}
		}

		public unsafe bool Teleport_NotCharging
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 79))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 79)) = value;
			}
		}

		/// <summary>
		/// The building flags take bytes 52–59, between the two spell blocks. So their byte order
		/// does not match where they are declared in this class.
		/// </summary>
		public unsafe bool Hut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 52))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 52)) = value;
			}
		}

		public unsafe bool Tower_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 53))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 53)) = value;
			}
		}

		public unsafe bool Temple_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 54))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 54)) = value;
			}
		}

		public unsafe bool SpyHut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 55))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 55)) = value;
			}
		}

		public unsafe bool WarriorHut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 56))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 56)) = value;
			}
		}

		public unsafe bool FirewarriorHut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 57))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 57)) = value;
			}
		}

		public unsafe bool BoatHut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 58))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 58)) = value;
			}
		}

		public unsafe bool BalloonHut_ON
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 59))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 59)) = value;
			}
		}

		/// <summary>
		/// The getter returns the raw byte, which may lie outside 2–4 if the memory already held
		/// such a value. Only the setter clamps.
		/// </summary>
		public unsafe byte Players
		{
			get {
				byte result = (*((byte*) (((long) pHdr) + 80)));
				return result;
			}
			set {
				// Values below 2 are raised to 2, so writing 0 or 1 stores 2.
				if (value < 2)
				{
					value = 2;
				}
				// Values above 4 are lowered to 4, so writing 7 stores 4.
				if (value > 4)
				{
					value = 4;
				}
				*((byte*) (((long) pHdr) + 80)) = value;
			}
		}

		/// <summary>
		/// AI_Red, AI_Yellow and AI_Green are stored unchanged in bytes 81–83, with no range check.
		/// </summary>
		public unsafe byte AI_Red
		{
			get {
				byte result = (*((byte*) (((long) pHdr) + 81)));
				return result;
			}
			set {
				*((byte*) (((long) pHdr) + 81)) = value;
			}
		}

		public unsafe byte AI_Yellow
		{
			get {
				byte result = (*((byte*) (((long) pHdr) + 82)));
				return result;
			}
			set {
				*((byte*) (((long) pHdr) + 82)) = value;
			}
		}

		public unsafe byte AI_Green
		{
			get {
				byte result = (*((byte*) (((long) pHdr) + 83)));
				return result;
			}
			set {
				*((byte*) (((long) pHdr) + 83)) = value;
			}
		}

		/// <summary>
		/// Bytes 84–89 hold one flag for each unordered pair of the four colours, which makes six
		/// pairs. Each pair has a single flag, so BlueRed and RedBlue are the same setting.
		/// </summary>
		public unsafe bool Allies_BlueRed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 84))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 84)) = value;
			}
		}

		public unsafe bool Allies_BlueYellow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 85))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 85)) = value;
			}
		}

		public unsafe bool Allies_BlueGreen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 86))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 86)) = value;
			}
		}

		public unsafe bool Allies_RedYellow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 87))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 87)) = value;
			}
		}

		public unsafe bool Allies_RedGreen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 88))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 88)) = value;
			}
		}

		public unsafe bool Allies_YellowGreen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 89))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 89)) = value;
			}
		}

		/// <summary>
		/// Only the setter limits the value: anything above 36 is stored as 36, so writing 40
		/// stores 36. A byte cannot go below zero, so there is no lower check.
		/// </summary>
		public unsafe byte Landscape
		{
			get {
				byte result = (*((byte*) (((long) pHdr) + 90)));
				return result;
			}
			set {
				if (value > 36)
				{
					value = 36;
				}
				*((byte*) (((long) pHdr) + 90)) = value;
			}
		}

		/// <summary>
		/// Reads and writes a four-byte int at offsets 92–95. The getter casts whatever int is
		/// stored to ObjBank without checking that it matches a defined member.
		/// </summary>
		public unsafe ObjBank ObjectStyle
		{
			get {
				ObjBank result = (ObjBank) (*((int*) (((long) pHdr) + 92)));
				return result;
			}
			set {
				*((int*) (((long) pHdr) + 92)) = ((int) value);
			}
		}

		/// <summary>
		/// God_Mode, Fog_Of_War and No_Guest_Spells take bytes 96–98, which sit directly before the
		/// marker table at 99.
		/// </summary>
		public unsafe bool God_Mode
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 96))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 96)) = value;
			}
		}

		public unsafe bool Fog_Of_War
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 97))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 97)) = value;
			}
		}

		public unsafe bool No_Guest_Spells
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool result = ((*((byte*) (((long) pHdr) + 98))) != 0);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool*) (((long) pHdr) + 98)) = value;
			}
		}
	}

	/// <summary>
	/// Owns the native map held in the base class's pMap and gives access to its header block
	/// through cHeaderData.
	/// </summary>
	public class cMapManager : cMap
	{

		/// <summary>
		/// Created once in the constructor and never replaced, so its pointer always refers to the
		/// map that was present at construction.
		/// </summary>
		private cHeaderData pHeader;

		public unsafe cMapManager()
		{
			// pMap is cast to byte* so that adding 159223 moves by that many bytes rather than by
			// whole structures.
			pHeader = new cHeaderData((Populous.HDR.cHeaderData*)((byte*)pMap + 159223));
		}

		/// <summary>
		/// Frees the native map manager held in pMap through Module1.DeleteMapManager and clears
		/// pMap, so base.Dispose(true) after it finds nothing left to free.
		/// </summary>
		private unsafe void ReleaseMap()
		{
			if (pMap != null)
			{
				Populous.Maps.cMapManager* map = pMap;
				if (map != null)
				{
					Module1.DeleteMapManager(map, 0x1);
				}
				// With pMap cleared, a second call to ReleaseMap skips the delete entirely.
				pMap = null;
			}
		}

		/// <summary>
		/// Returns the same instance on every call. Setting a property on it changes the native map
		/// memory directly.
		/// </summary>
		public cHeaderData Header
		{
			get {
				cHeaderData result = pHeader;
				return result;
			}
		}

		/// <summary>
		/// When disposing, the native map is freed first. The finally block still runs
		/// base.Dispose(true) if ReleaseMap throws. The non-disposing path calls only
		/// base.Dispose(false) and does not call ReleaseMap.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseMap();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}

}

namespace melravo.Text
{

	/// <summary>
	/// IsBase64 passes the signed character straight to Module1.IsBase64Char and returns its answer
	/// unchanged.
	/// </summary>
	public class cBase64String
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsBase64(sbyte c)
		{
			bool result = Module1.IsBase64Char(c);
			return result;
		}
	}
}

namespace melravo.IO
{

	/// <summary>
	/// Wraps a native writer handle that is obtained once, in the constructor. No method checks
	/// pFile, so the read, write, seek and error calls are meant for use before Dispose, which sets
	/// the handle to null.
	/// </summary>
	public class cFileWriter : IDisposable
	{

		private unsafe BRISATO.IO.cFileWriter* pFile;

		/// <summary>
		/// Opens (creates or truncates) the file at szPath for binary writing.
		/// </summary>
		internal unsafe cFileWriter(melravo.Text.cString szPath)
		{
			// The managed string's buffer is converted through Module1.CStringData before it is
			// passed to the native open call.
			pFile = Module1.OpenFileWriter(Module1.CStringData(szPath.pBuf));
		}

		/// <summary>
		/// Reports the native writer's error state. A caller can check it after opening and after a
		/// series of writes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Error()
		{
			bool result = Module1.HasFileWriterError(this.pFile);
			return result;
		}

		/// <summary>
		/// Closes the native file but leaves pFile set. The handle itself is still deleted later,
		/// by Dispose.
		/// </summary>
		public unsafe void CloseFile()
		{
			Module1.CloseFileWriter(this.pFile);
		}

		public unsafe void WriteUInt16(ushort @ushort)
		{
			Module1.WriteFileWriterUInt16(this.pFile, @ushort);
		}

		public unsafe void WriteUInt32(uint @uint)
		{
			Module1.WriteFileWriterUInt32(this.pFile, @uint);
		}

		/// <summary>
		/// Takes a long and casts it to ulong, which keeps the bit pattern. Under C#'s default
		/// unchecked conversion, -1 is written as 18446744073709551615.
		/// </summary>
		public unsafe void WriteUInt64(long @ulong)
		{
			Module1.WriteFileWriterUInt64(this.pFile, ((ulong) @ulong));
		}

		public unsafe void WriteUInt8(byte @byte)
		{
			Module1.WriteFileWriterUInt8(this.pFile, @byte);
		}

		public unsafe void WriteInt16(short shrt)
		{
			Module1.WriteFileWriterInt16(this.pFile, shrt);
		}

		public unsafe void WriteInt32(int int32)
		{
			Module1.WriteFileWriterInt32(this.pFile, int32);
		}

		public unsafe void WriteInt64(long lng)
		{
			Module1.WriteFileWriterInt64(this.pFile, lng);
		}

		public unsafe void WriteInt8(sbyte @sbyte)
		{
			Module1.WriteFileWriterInt8(this.pFile, @sbyte);
		}

		/// <summary>
		/// The managed File_Seek value is cast to the native enum by its underlying number. This
		/// only works while both enums use the same numeric values.
		/// </summary>
		public unsafe void Seek(File_Seek seek_where_from, int amount)
		{
			Module1.SeekFileWriter(this.pFile, (BRISATO.IO.File_Seek) seek_where_from, amount);
		}

		/// <summary>
		/// Asks the native writer for its current offset, which comes back as an int.
		/// </summary>
		public unsafe int Position()
		{
			int result = Module1.TellFileWriter(this.pFile);
			return result;
		}

		/// <summary>
		/// Deletes the native writer and clears pFile, so a repeated call finds null and does
		/// nothing.
		/// </summary>
		private unsafe void ReleaseFile()
		{
			if (pFile != null)
			{
				BRISATO.IO.cFileWriter* file = pFile;
				if (file != null)
				{
					Module1.DeleteFileWriter(file, 0x1);
				}
				pFile = null;
			}
		}

		/// <summary>
		/// Only the disposing path releases the handle. With no finalizer declared in this class,
		/// Dispose(false) does nothing here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseFile();
			}
		}

		/// <summary>
		/// Releases the handle and then suppresses finalization, because no cleanup is left for a
		/// finalizer to do.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
