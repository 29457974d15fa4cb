/*
 * Gives managed callers access to two kinds of native data: text held by native string objects,
 * and records for map objects. cString owns a pointer to one native string, passes its work to
 * Module1 helpers, and frees that string on Dispose. The operators that mix cString with managed
 * strings build temporary cStrings and dispose them before returning. cPop3Object reads and writes
 * a native record at fixed byte offsets or through helpers, and most properties first check the
 * record's kind and throw NotSupportedException when it does not match. Stats only holds counters,
 * and GlobalVariables passes a game path held in a cString to the native side.
 */
using BRISATO.Text;
using Microsoft.VisualC;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace melravo.Text
{
	public partial class cString : IDisposable
	{
		/// <summary>
		/// Native string owned by this wrapper. It is created in the constructor, deleted by
		/// Release, and set to null afterwards, so every member that dereferences it must only run
		/// before Dispose.
		/// </summary>
		internal unsafe BRISATO.Text.cString* pBuf;

		/// <summary>
		/// Allocates a fresh native string and then copies the template's content into it, so the
		/// two wrappers never share a buffer and each must be disposed separately.
		/// </summary>
		public unsafe cString(cString cstrTemplate)
		{
			this.pBuf = cString.NewNativeString();
			Module1.AssignCString(this.pBuf, cstrTemplate.pBuf);
		}

		/// <summary>
		/// Deletes the native string at most once. Setting the pointer to null makes a second
		/// Dispose call do nothing.
		/// </summary>
		private unsafe void Release()
		{
			if (this.pBuf != null)
			{
				BRISATO.Text.cString* buffer = this.pBuf;
				if (buffer != null)
				{
					Module1.DeleteCString(buffer, 1u);
				}
				this.pBuf = null;
			}
		}

		public string UnicodeString
		{
			get
			{
				return this.ToUnicodeStr();
			}
		}

		public unsafe string ToUnicodeStr()
		{
			// The string(sbyte*) constructor reads bytes up to the first zero byte, so any content
			// after an embedded zero does not appear in the result.
			return new string(Module1.CStringData(this.pBuf));
		}

		public unsafe sbyte[] ToCharArray()
		{
			// Returns an empty array when the native capacity is zero. Otherwise it copies one
			// byte per position, so a capacity of 3 gives reads at indices 0, 1 and 2.
			if (Module1.CStringCapacity(this.pBuf) < 1u)
			{
				return new sbyte[0];
			}
			sbyte[] array = new sbyte[(int)Module1.CStringCapacity(this.pBuf)];
			int length = (int)Module1.CStringCapacity(this.pBuf);
			for (int num = 0; num < length; num++)
			{
				array[num] = *Module1.CStringCharAt(this.pBuf, (uint)num);
			}
			return array;
		}

		/// <summary>
		/// Returns a pointer into the native buffer, which lets callers write through it. The
		/// pointer is only valid until this cString is disposed.
		/// </summary>
		[SpecialName]
		public unsafe sbyte* op_Subscript(uint nIndex)
		{
			return Module1.CStringCharAt(this.pBuf, nIndex);
		}

		public static cString operator +(cString szA, cString szB)
		{
			// The new object comes from Join. Callers here and below treat it as their own and
			// dispose it, so Join must return an object independent of both operands.
			return cString.Join(szA, szB);
		}

		/// <summary>
		/// Mixing a cString with a managed string produces a managed string. The temporary cStrings
		/// built from the managed text and joined are disposed here.
		/// </summary>
		public static string operator +(cString szAnsi, string szUnicode)
		{
			using (cString joined = szAnsi.op_Addition(szUnicode))
			{
				return joined.UnicodeString;
			}
		}

		public static unsafe string operator +(string szUnicode, cString szAnsi)
		{
			// The joined text is copied into a managed string inside the using block, because
			// disposing joined deletes the buffer that CStringData points into.
			using (cString temp = new cString(szUnicode))
			using (cString joined = temp + szAnsi)
			{
				return new string(Module1.CStringData(joined.pBuf));
			}
		}

		[SpecialName]
		public cString op_Addition(string str)
		{
			// temp is disposed as soon as Join returns, so the result must not refer to temp's
			// native buffer.
			using (cString temp = new cString(str))
			{
				return cString.Join(this, temp);
			}
		}

		[SpecialName]
		public cString op_Addition(cString str)
		{
			return cString.Join(this, str);
		}

		/// <summary>
		/// Copies the managed text into the existing native string through a temporary cString. The
		/// pointer this object owns stays the same, and the method returns this so assignments can
		/// be chained.
		/// </summary>
		[SpecialName]
		public unsafe cString op_Assign(string str)
		{
			using (cString temp = new cString(str))
			{
				Module1.AssignCString(this.pBuf, temp.pBuf);
			}
			return this;
		}

		[SpecialName]
		public unsafe cString op_Assign(cString str)
		{
			Module1.AssignCString(this.pBuf, str.pBuf);
			return this;
		}

		/// <summary>
		/// Each call, and each read of Empty, creates a new cString that the caller must dispose.
		/// </summary>
		public static cString EmptyString()
		{
			return new cString("");
		}

		public static cString Empty
		{
			get
			{
				return cString.EmptyString();
			}
		}

		/// <summary>
		/// Reads through GetCStringChar, while the subscript operator returns a pointer into the
		/// buffer that can also be written through.
		/// </summary>
		public unsafe sbyte Char(uint nIndex)
		{
			return Module1.GetCStringChar(this.pBuf, nIndex);
		}

		public static cString Join(cString dest, cString src)
		{
			return cString.cStrCat(dest, src);
		}

		/// <summary>
		/// MarshalAs U1 returns the bool as a single byte. The same attribute appears on the other
		/// bool-returning members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool Compare(cString strA, cString strB)
		{
			// Compares the content of the two native strings rather than the wrapper references,
			// so two separately built cStrings with the same text count as equal.
			return Module1.CStringContentEquals(strA.pBuf, strB.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool EqualTo(cString strA)
		{
			return cString.Compare(this, strA);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool NotEqualTo(cString strA)
		{
			return !cString.Compare(this, strA);
		}

		/// <summary>
		/// Appends nStrLen bytes from a raw pointer. The caller must keep that memory readable for
		/// the length given.
		/// </summary>
		public unsafe void Append(sbyte* szCharArray, int nStrLen)
		{
			Module1.AppendCString(this.pBuf, szCharArray, nStrLen);
		}

		public unsafe void Append(sbyte* szCharArray)
		{
			Module1.AppendCString(this.pBuf, szCharArray);
		}

		public unsafe void Append(cString cstrString)
		{
			Module1.AppendCString(this.pBuf, cstrString.pBuf);
		}

		/// <summary>
		/// GetBufferLength reads CStringLength, while GetStringLength reads CStringCapacity, which
		/// is the same value ToCharArray uses to size its copy.
		/// </summary>
		public unsafe uint GetBufferLength()
		{
			return Module1.CStringLength(this.pBuf);
		}

		public unsafe uint GetStringLength()
		{
			return Module1.CStringCapacity(this.pBuf);
		}

		public unsafe void Clear()
		{
			Module1.ClearCString(this.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool EndsWith(cString c)
		{
			return Module1.CStringEndsWith(this.pBuf, c.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool StartsWith(cString c)
		{
			return Module1.CStringStartsWith(this.pBuf, c.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Contains(cString c)
		{
			return Module1.CStringContains(this.pBuf, c.pBuf);
		}

		public unsafe int IndexOf(cString str, uint start)
		{
			return Module1.CStringIndexOf(this.pBuf, str.pBuf, start);
		}

		public unsafe int IndexOf(cString c)
		{
			return Module1.CStringIndexOf(this.pBuf, c.pBuf);
		}

		public static sbyte CharToLower(sbyte c)
		{
			return Module1.ToLowerChar(c);
		}

		public static sbyte CharToUpper(sbyte c)
		{
			return Module1.ToUpperChar(c);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsUpperCase(sbyte c)
		{
			return Module1.IsUpperChar(c);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsLowerCase(sbyte c)
		{
			return Module1.IsLowerChar(c);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsDigit(sbyte c)
		{
			return Module1.IsDigitChar(c);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsAlpha(sbyte c)
		{
			// Letters only: the test it calls, despite its name, returns false for digits.
			return Module1.IsAlphaNumericChar(c);
		}

		/// <summary>
		/// The instance form and the static cString form both use IsAlphaNumericString, while the
		/// sbyte form tests a single character with IsLetterOrDigitChar.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsAlNum()
		{
			return Module1.IsAlphaNumericString(this.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool IsAlNum(cString str)
		{
			return Module1.IsAlphaNumericString(str.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsAlNum(sbyte c)
		{
			return Module1.IsLetterOrDigitChar(c);
		}

		/// <summary>
		/// The instance form uses IsNumberString, but the static form uses IsDigitString, so the
		/// two can disagree on the same text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsNumber()
		{
			return Module1.IsNumberString(this.pBuf);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool IsNumber(cString str)
		{
			return Module1.IsDigitString(str.pBuf);
		}

		/// <summary>
		/// Release runs only when disposing is true, which is the value Dispose() passes before it
		/// suppresses finalization.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Release();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

namespace Pop3.Maps
{
	/// <summary>
	/// A view over a native map object record owned elsewhere. Disposing or freeing this wrapper
	/// does not release the record's memory.
	/// </summary>
	public class cPop3Object
	{
		internal unsafe Populous.Maps.cPop3Object* pObj;

		/// <summary>
		/// Used only by ObjectIDX to work out the record's position. The constructor accepts a null
		/// value here.
		/// </summary>
		internal unsafe Populous.Maps.cMapManager* pMapClass;

		/// <summary>
		/// Copying and assigning throw, so instances exist only through the pointer constructor
		/// below.
		/// </summary>
		internal cPop3Object(Pop3.Maps.cPop3Object copy)
		{
			throw new NotSupportedException("Copy constructor of cPop3Object ref class not supported");
		}

		internal unsafe cPop3Object(Populous.Maps.cPop3Object* hObject, Populous.Maps.cMapManager* pMap)
		{
			// Rejects a null record pointer up front, because every property dereferences pObj
			// without checking it again.
			if (hObject == null)
			{
				throw new NullReferenceException("Pop3Object pointer is null!");
			}
			this.pObj = hObject;
			this.pMapClass = pMap;
		}

		[SpecialName]
		internal Pop3.Maps.cPop3Object op_Assign(Pop3.Maps.cPop3Object obj)
		{
			throw new NotSupportedException("Assignment of cPop3Object ref class not supported");
		}

		/// <summary>
		/// Type, Group, Tribe, X, Y and Angle read single bytes at offsets 0, 1, 2, 4, 6 and 7 of
		/// the record. The bytes at offsets 3 and 5 are not exposed.
		/// </summary>
		public unsafe byte Type
		{
			get
			{
				return *(byte*)this.pObj;
			}
			set
			{
				*(byte*)this.pObj = value;
			}
		}

		public unsafe byte Group
		{
			get
			{
				return ((byte*)this.pObj)[1];
			}
			set
			{
				((byte*)this.pObj)[1] = value;
			}
		}

		public unsafe byte Tribe
		{
			get
			{
				return ((byte*)this.pObj)[2];
			}
			set
			{
				// Stores values 0 to 3, 255 and 170 unchanged. Any other value, such as 7 or 200,
				// is stored as 170.
				if (value <= 3)
				{
					((byte*)this.pObj)[2] = value;
				}
				else
				{
					if ((int)value == 255)
					{
						((byte*)this.pObj)[2] = value;
					}
					else
					{
						if ((int)value == 170)
						{
							((byte*)this.pObj)[2] = value;
						}
						else
						{
							((byte*)this.pObj)[2] = 170;
						}
					}
				}
			}
		}

		public unsafe byte X
		{
			get
			{
				return ((byte*)this.pObj)[4];
			}
			set
			{
				((byte*)this.pObj)[4] = value;
			}
		}

		public unsafe byte Y
		{
			get
			{
				return ((byte*)this.pObj)[6];
			}
			set
			{
				((byte*)this.pObj)[6] = value;
			}
		}

		public unsafe byte Angle
		{
			get
			{
				// Angle is read or written only when IsPop3ObjectValid accepts the record;
				// otherwise it throws NotSupportedException.
				bool flag = Module1.IsPop3ObjectValid(this.pObj);
				byte result;
				if (flag)
				{
					result = ((byte*)this.pObj)[7];
				}
				else
				{
					throw new NotSupportedException("Object angle cannot be retrieved because it is not a regular object. Please use other properties to change this value appropriately.");
				}
				return result;
			}
			set
			{
				bool flag = Module1.IsPop3ObjectValid(this.pObj);
				if (flag)
				{
					((byte*)this.pObj)[7] = value;
				}
				else
				{
					throw new NotSupportedException("Object angle cannot be modified because it is not a regular object. Please use other properties to change this value appropriately.");
				}
			}
		}

		/// <summary>
		/// From WorshipTime through TriggerType, each accessor requires IsPop3TypeA and throws
		/// NotSupportedException otherwise; the exception messages call such records trigger types.
		/// </summary>
		public unsafe ushort WorshipTime
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object worship time if it is not a trigger type");
				}
				return Module1.GetPop3WorshipTime(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object worship time cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3WorshipTime(this.pObj, value);
			}
		}

		public unsafe byte Occurrences
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object occurrences if it is not a trigger type");
				}
				return Module1.GetPop3Byte10(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object occurrences cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3Byte10(this.pObj, value);
			}
		}

		public unsafe byte Worshippers
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object worshippers if it is not a trigger type");
				}
				return Module1.GetPop3Byte11(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object worshippers cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3Byte11(this.pObj, value);
			}
		}

		public unsafe byte PlayerOwned
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object player owned if it is not a trigger type");
				}
				return Module1.GetPop3Byte36(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object player owned cannot be altered if it is not a trigger type");
				}
				// Any nonzero byte becomes true, so setting 5 stores the same flag as setting 1.
				// The getter reads through a separate byte helper.
				bool value2 = (int)value != 0;
				Module1.SetPop3Flag36(this.pObj, value2);
			}
		}

		public unsafe byte Inactive
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object inactive if it is not a trigger type");
				}
				return Module1.GetPop3Byte35(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object inactive cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3Byte35(this.pObj, value);
			}
		}

		public unsafe byte InactiveTime
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object inactive time if it is not a trigger type");
				}
				return Module1.GetPop3Byte37(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object inactive time cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3Byte37(this.pObj, value);
			}
		}

		public unsafe byte CellRadius
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object cell radius if it is not a trigger type");
				}
				return Module1.GetPop3Byte8(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Object cell radius cannot be altered if it is not a trigger type");
				}
				Module1.SetPop3Byte8(this.pObj, value);
			}
		}

		/// <summary>
		/// Checks run in order: trigger kind, then index 0 to 9, then value 0 to 2000. For example,
		/// index 10 throws IndexOutOfRangeException and value 2001 throws a plain Exception.
		/// Nothing is written unless all three checks pass.
		/// </summary>
		public unsafe void IDX(byte index, ushort value)
		{
			bool flag = !Module1.IsPop3TypeA(this.pObj);
			if (flag)
			{
				throw new NotSupportedException("Cannot set Object idx if it is not a trigger type");
			}
			bool flag2 = index > 9;
			if (flag2)
			{
				throw new IndexOutOfRangeException("Index must be less than 10!");
			}
			bool flag3 = value > 2000;
			if (flag3)
			{
				throw new Exception("Value too large! Must be less than 2001.");
			}
			// The byte index is cast directly to the native index enumeration, so the range check
			// above is the only bound on it.
			Module1.SetPop3TriggerIndex(this.pObj, (Populous.Maps.Pop3Object_T_IDX_INDICES)index, value);
		}

		public unsafe ushort IDX(byte index)
		{
			bool flag = !Module1.IsPop3TypeA(this.pObj);
			if (flag)
			{
				throw new NotSupportedException("Cannot get Object idx if it is not a trigger type");
			}
			bool flag2 = index > 9;
			if (flag2)
			{
				throw new IndexOutOfRangeException("Index must be less than 10!");
			}
			return Module1.GetPop3TriggerIndex(this.pObj, (Populous.Maps.Pop3Object_T_IDX_INDICES)index);
		}

		/// <summary>
		/// Read-only. The int comes straight from FindFreePop3Trigger after the same trigger-kind
		/// check.
		/// </summary>
		public unsafe int VacantIDX
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object vacant idx if it is not a trigger type");
				}
				return Module1.FindFreePop3Trigger(this.pObj);
			}
		}

		public unsafe Pop3Obj_TriggerTypes TriggerType
		{
			get
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object trigger kind if it is not a trigger type");
				}
				return (Pop3Obj_TriggerTypes)Module1.GetPop3TriggerType(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeA(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot set Object trigger kind if it is not a trigger type");
				}
				Module1.SetPop3TriggerType(this.pObj, (Populous.Maps.Pop3Obj_TriggerTypes)value);
			}
		}

		/// <summary>
		/// DiscoveryType and Availability need IsPop3TypeB, and Mana needs IsPop3TypeC; a mismatch
		/// throws NotSupportedException.
		/// </summary>
		public unsafe Pop3Obj_DiscoveryTypes DiscoveryType
		{
			get
			{
				bool flag = !Module1.IsPop3TypeB(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object discovery kind if it is not a discovery type");
				}
				return (Pop3Obj_DiscoveryTypes)Module1.GetPop3DiscoveryType(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeB(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot set Object discovery kind if it is not a discovery type");
				}
				Module1.SetPop3DiscoveryType(this.pObj, (Populous.Maps.Pop3Obj_DiscoveryTypes)value);
			}
		}

		public unsafe long Mana
		{
			get
			{
				bool flag = !Module1.IsPop3TypeC(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object mana value if it is not a discovery-mana type");
				}
				return Module1.GetPop3Mana(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeC(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot set Object mana value if it is not a discovery-mana type");
				}
				Module1.SetPop3Mana(this.pObj, value);
			}
		}

		public unsafe byte Model
		{
			get
			{
				// Model needs a TypeB record that is not also TypeC, so records accepted by the
				// Mana check are rejected here.
				bool flag = !Module1.IsPop3TypeB(this.pObj) || Module1.IsPop3TypeC(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object discovery model if it is not a discovery-spell or building type");
				}
				return Module1.GetPop3Model(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeB(this.pObj) || Module1.IsPop3TypeC(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot set Object discovery model if it is not a discovery-spell or building type");
				}
				Module1.SetPop3Model(this.pObj, value);
			}
		}

		public unsafe byte Availability
		{
			get
			{
				bool flag = !Module1.IsPop3TypeB(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot get Object discovery availability if it is not a discovery type");
				}
				return Module1.GetPop3Byte9(this.pObj);
			}
			set
			{
				bool flag = !Module1.IsPop3TypeB(this.pObj);
				if (flag)
				{
					throw new NotSupportedException("Cannot set Object discovery availability if it is not a discovery type");
				}
				Module1.SetPop3Byte9(this.pObj, value);
			}
		}

		public unsafe byte TargetX
		{
			get
			{
				// TargetX and TargetY accept records that pass either IsPop3TypeD or IsPop3TypeE.
				bool flag = Module1.IsPop3TypeD(this.pObj) || Module1.IsPop3TypeE(this.pObj);
				if (!flag)
				{
					throw new NotSupportedException("Type of object is not a discovery-effect with a target!");
				}
				return Module1.GetPop3Byte8Alias(this.pObj);
			}
			set
			{
				bool flag = Module1.IsPop3TypeD(this.pObj) || Module1.IsPop3TypeE(this.pObj);
				if (flag)
				{
					Module1.SetPop3Byte8Alias(this.pObj, value);
				}
				else
				{
					throw new NotSupportedException("Type of object is not a discovery-effect with a target!");
				}
			}
		}

		public unsafe byte TargetY
		{
			get
			{
				bool flag = Module1.IsPop3TypeD(this.pObj) || Module1.IsPop3TypeE(this.pObj);
				if (!flag)
				{
					throw new NotSupportedException("Type of object is not a discovery-effect with a target!");
				}
				return Module1.GetPop3Byte12(this.pObj);
			}
			set
			{
				bool flag = Module1.IsPop3TypeD(this.pObj) || Module1.IsPop3TypeE(this.pObj);
				if (flag)
				{
					Module1.SetPop3Byte12(this.pObj, value);
				}
				else
				{
					throw new NotSupportedException("Type of object is not a discovery-effect with a target!");
				}
			}
		}

		public unsafe int ObjectIDX
		{
			get
			{
				// Works out a one-based slot number from the byte distance between the record and
				// the manager, using a base offset of 49223 and a stride of 55. A record exactly
				// at pMapClass + 49223 gives 1, and one 55 bytes further gives 2.
				return (int)(((long)this.pObj - ((long)this.pMapClass + 49223)) / 55 + 1);
			}
		}

		/// <summary>
		/// Clears the record through ClearPop3Object, after which IsFree reports the result of
		/// IsPop3Empty. The wrapper keeps its pointer, so it can still be used.
		/// </summary>
		internal unsafe void Free()
		{
			Module1.ClearPop3Object(this.pObj);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsFree()
		{
			return Module1.IsPop3Empty(this.pObj);
		}

		/// <summary>
		/// Each ChangeTo method rewrites the record in place through a single helper. Afterwards,
		/// the type checks in the guarded properties decide which accessors work.
		/// </summary>
		public unsafe void ChangeToNormalObject()
		{
			Module1.ResetPop3Text(this.pObj);
		}

		public unsafe void ChangeToDiscovery(Pop3Obj_DiscoveryTypes type)
		{
			Module1.SetPop3DiscoveryFlags(this.pObj, (Populous.Maps.Pop3Obj_DiscoveryTypes)type);
		}

		public unsafe void ChangeToTrigger()
		{
			Module1.InitPop3Defaults(this.pObj);
		}
	}
	/// <summary>
	/// A plain holder of counters with public fields. Nothing in this class updates them after
	/// construction.
	/// </summary>
	public class Stats
	{
		public int HighestLand;

		public int LandAmount;

		public int[] LargestIsland;

		public int WildObjects;

		public int BlueObjects;

		public int RedObjects;

		public int YellowObjects;

		public int GreenObjects;

		public int Wildies;

		public int Trees;

		public int Followers;

		public Stats()
		{
			this.Followers = 0;
			this.Trees = 0;
			this.Wildies = 0;
			this.GreenObjects = 0;
			this.YellowObjects = 0;
			this.RedObjects = 0;
			this.BlueObjects = 0;
			this.WildObjects = 0;
			this.LandAmount = 0;
			this.HighestLand = 0;
			// LargestIsland is allocated with four entries, so it is never null when a Stats
			// object is created.
			this.LargestIsland = new int[4];
		}
	}
}

namespace Pop3
{
	public partial class GlobalVariables
	{
		public static unsafe void SetPopulousPath(melravo.Text.cString szPath)
		{
			// Passes the raw native character data of szPath to SetGamePath. szPath must stay
			// undisposed for the duration of the call.
			Module1.SetGamePath(Module1.CStringData(szPath.pBuf));
		}

		/// <summary>
		/// Same as reading the PopulousPath property, which gets its value from ReadPopulousPath
		/// rather than keeping its own copy.
		/// </summary>
		public static melravo.Text.cString GetPopulousPath()
		{
			return GlobalVariables.PopulousPath;
		}

		public static melravo.Text.cString PopulousPath
		{
			get
			{
				return GlobalVariables.ReadPopulousPath();
			}
			// The setter passes the value to SetPopulousPath and does not store or dispose the
			// cString it is given.
			set
			{
				GlobalVariables.SetPopulousPath(value);
			}
		}
	}
}
