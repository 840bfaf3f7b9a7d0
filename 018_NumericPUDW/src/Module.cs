using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using IntegerInterval = Interval.IntegerInterval;
using RealInterval = Interval.RealInterval;
using IntegerPUD = Numeric_PUD.IntegerPUD;
using RealPUD = Numeric_PUD.RealPUD;
using IntegerPudEntry = Numeric_PUD.IntegerPUD._PUD;
using RealPudEntry = Numeric_PUD.RealPUD._PUD;
using IntegerBound = Numeric_PUD.IntegerPUD._BOUND;
using RealBound = Numeric_PUD.RealPUD._BOUND;
using PriorityQueue = Numeric_PUD.PriorityQueue;
using Entity = Numeric_PUD.PriorityQueue.Entity;
using CertainPLFunction = PLFunction.CertainPLFunction;
using yUncertainPLFunction = PLFunction.yUncertainPLFunction;
using UncertainPLFunction = PLFunction.UncertainPLFunction;
using IntegerBoundNode = std.IntegerBoundListNodes._Node;
using RealBoundNode = std.RealBoundListNodes._Node;
using RealPudNode = std.RealPudTreeNodes._Node;
using PointNode = std.PointTreeNodes._Node;
using DoubleNode = std.DoubleListNodes._Node;

static unsafe partial class Module
{
	/// <summary>
	/// These extern methods have no managed body. MethodImplOptions.Unmanaged binds each one to a
	/// native implementation, PreserveSig keeps the declared signature as is, and
	/// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on every call. Pointer
	/// parameters follow the native layout, so callers must pass storage of the right shape.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharOutputStream* WriteText(std.CharOutputStream* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyStringStream(std.CharStringStream* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyString(std.NativeString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte* GetCharacters(std.NativeString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* GetStreamText(std.CharStringStream* p0, std.NativeString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharOutputStream* WriteNumber(std.CharOutputStream* p0, int p1);

	/// <summary>
	/// Entries marked SpecialName are constructor-shaped: the first argument is the storage to
	/// initialise, and the return type matches it so the caller keeps using the same pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharStringStream* ConstructStringStream(std.CharStringStream* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharOutputStream* WriteNumber(std.CharOutputStream* p0, double p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte* CopyCharacters(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// ThrowOutOfRange is what the string Assign and Erase methods below call when an offset
	/// exceeds the current length; ThrowLengthError is what Grow calls when a requested size
	/// exceeds MaxSize.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ThrowOutOfRange(std._String_base* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte* MoveCharacters(sbyte* p0, sbyte* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ExchangeCharacters(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ThrowLengthError(std._String_base* p0);

	/// <summary>
	/// The __Cxx entries and _CxxThrowException expose the native C++ exception machinery, passing
	/// exception objects and their throw information as untyped pointers.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void* AllocateMemory(uint p0, std._DebugHeapTag_t* p1, sbyte* p2, int p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* AppendString(std.NativeString* p0, std.NativeString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* ConstructString(std.NativeString* p0, std.NativeString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* ConstructString(std.NativeString* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* ConstructString(std.NativeString* p0, uint p1, sbyte p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* AppendString(std.NativeString* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* AppendString(std.NativeString* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyWideString(std.NativeWideString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* AppendWideString(std.NativeWideString* p0, std.NativeWideString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* ConstructWideString(std.NativeWideString* p0, std.NativeWideString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* ConstructWideString(std.NativeWideString* p0, ushort* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* ConstructWideString(std.NativeWideString* p0, uint p1, ushort p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* AppendWideString(std.NativeWideString* p0, ushort* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* AppendWideString(std.NativeWideString* p0, ushort p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int IosFlags(std.ios_base* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ClearState(std.CharIos* p0, int p1, bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* RepeatCharacters(std.NativeString* p0, uint p1, sbyte p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte ConvertToCharacter(int* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool PutCharacter(std.CharPutFacet* p0, short p1, sbyte p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool EqualIntTypes(int* p0, int* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int EndOfFile();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int StreamGetCharacter(std.CharStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharStreamBuffer* GetStreamBuffer(std.CharIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int StreamBumpCharacter(std.CharStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint StringSize(std.NativeString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int IosFlags(std.ios_base* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeString* EraseString(std.NativeString* p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyLocale(std.locale* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.locale* GetLocale(std.ios_base* p0, std.locale* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool PrepareWideInput(std.WideInputStream* p0, bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void InitializeStreamBuffer(std.CharStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyStreamBuffer(std.CharStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ReleaseLock(std._Lockit* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void IncrementFacetReference(std.locale.facet* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DecrementFacetReference(std.locale.facet* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static bad_cast* ConstructBadCast(bad_cast* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint GetStockFacet(std.locale.facet** p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.locale.facet* GetFacet(std.locale* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint GetFacetId(std.locale.id* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static std._Lockit* AcquireLock(std._Lockit* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte SetFill(std.CharIos* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint StringLength(std.NativeString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int StreamNextCharacter(std.CharStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int TextLength(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte* CharacterAt(std.NativeString* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static sbyte GetFill(std.CharIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int StreamPutCharacter(std.CharStreamBuffer* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int GetWidth(std.ios_base* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharOutputStream* FlushStream(std.CharOutputStream* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.CharOutputStream* GetTiedStream(std.CharIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool IsStreamGood(std.ios_base* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void FinishOutput(std.CharOutputStream* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool UncaughtException();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ClearWideState(std.WideIos* p0, int p1, bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* RepeatWideCharacters(std.NativeWideString* p0, uint p1, ushort p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort ToWideCharacter(ushort* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool PutWideCharacter(std.WidePutFacet* p0, short p1, ushort p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool EqualWideCharacters(ushort* p0, ushort* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WideEndOfFile();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WideStreamGetCharacter(std.WideStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.WideStreamBuffer* GetWideStreamBuffer(std.WideIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WideStreamBumpCharacter(std.WideStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint WideStringSize(std.NativeWideString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeWideString* EraseWideString(std.NativeWideString* p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool PrepareInput(std.CharInputStream* p0, bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void InitializeWideStreamBuffer(std.WideStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyWideStreamBuffer(std.WideStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint GetWideStockFacet(std.locale.facet** p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WidenCharacter(std.WideIos* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static uint WideStringLength(std.NativeWideString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WideStreamNextCharacter(std.WideStreamBuffer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort ToWideIntType(ushort* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort* WideCharacterAt(std.NativeWideString* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort GetWideFill(std.WideIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static ushort WideStreamPutCharacter(std.WideStreamBuffer* p0, ushort p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.WideOutputStream* FlushWideStream(std.WideOutputStream* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.WideOutputStream* GetTiedWideStream(std.WideIos* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void FinishWideOutput(std.WideOutputStream* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void free(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void delete(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static std.NativeBuffer* AdvanceBuffer(std.NativeBuffer* p0, int p1);

	/// <summary>
	/// sqrt, ceil and fabs are the C math routines; abs below forwards to fabs.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static double sqrt(double p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static double ceil(double p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ReleaseNativeObject(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void* AllocateMemory(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static double fabs(double p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static exception* ConstructException(exception* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyException(exception* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public extern static exception* ConstructException(exception* p0, exception* p1);

	/// <summary>
	/// memmove copies overlapping byte ranges correctly, which the Entity pointer copies below rely
	/// on when shifting elements within one array.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void* memmove(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static int _isnan(double p0);

	// ---- strings and stream sentries ----

	public static std._DebugHeapString* Assign(std._DebugHeapString* self, std._DebugHeapString* _Right)
	{
		// Reinterprets both debug-heap strings as their StringRep layout and delegates to the
		// StringRep assignment, returning self so assignments chain.
		Assign((std.StringRep*)self, (std.StringRep*)_Right);
		return self;
	}

	public static void DestroyInputSentry(std.CharInputStream.sentry* self)
	{
		DestroySentryBase((std.CharInputStream._Sentry_base*)self);
	}

	public static void DestroyWideInputSentry(std.WideInputStream.sentry* self)
	{
		DestroySentryBase((std.WideInputStream._Sentry_base*)self);
	}

	// ---- intervals ----

	public static IntegerInterval* Construct(IntegerInterval* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*((byte*)self + 8) = 1;
		// Layout: lower end as an int at offset 0, upper end at offset 4, uncertain flag byte at
		// offset 8. The default is 0..0 with the flag set to 1, so a default interval means
		// unknown rather than the point zero.
		return self;
	}

	public static IntegerInterval* Construct(IntegerInterval* self, int lb, int ub, bool isU)
	{
		*(int*)self = lb;
		*(int*)((byte*)self + 4) = ub;
		*(bool*)((byte*)self + 8) = isU;
		// Stores the ends as given without checking their order; a lower end above the upper end
		// is how these types encode an empty interval, and the real arithmetic builds that as
		// 1..0.
		return self;
	}

	public static IntegerInterval* Construct(IntegerInterval* self, int num)
	{
		*(int*)self = num;
		*(int*)((byte*)self + 4) = num;
		*((byte*)self + 8) = 0;
		// A single number becomes a certain, degenerate interval: 5 gives [5, 5] with the flag
		// cleared.
		return self;
	}

	public static int GetLowerEnd(IntegerInterval* self)
	{
		// The getters read the raw fields; IsUncertain treats any nonzero flag byte as true.
		return *(int*)self;
	}

	public static int GetUpperEnd(IntegerInterval* self)
	{
		return *(int*)((byte*)self + 4);
	}

	public static bool IsUncertain(IntegerInterval* self)
	{
		return *((byte*)self + 8) != 0;
	}

	public static RealInterval* Construct(RealInterval* self)
	{
		*(double*)self = 0d;
		*(double*)((byte*)self + 8) = 0d;
		*((byte*)self + 16) = 1;
		// Real intervals use the same layout widened to doubles: lower end at 0, upper end at 8,
		// flag byte at 16. The default 0..0 with the flag set is the uncertain result that
		// Intersect, Hull and the arithmetic below return whenever an input is uncertain.
		return self;
	}

	public static RealInterval* Construct(RealInterval* self, double lb, double ub, bool isU)
	{
		*(double*)self = lb;
		*(double*)((byte*)self + 8) = ub;
		*(bool*)((byte*)self + 16) = isU;
		// No ordering check is made; the arithmetic below uses 1..0 (lower above upper) as the
		// empty interval and tests emptiness with lower > upper.
		return self;
	}

	public static RealInterval* Construct(RealInterval* self, double num)
	{
		*(double*)self = num;
		*(double*)((byte*)self + 8) = num;
		*((byte*)self + 16) = 0;
		// Point interval: 2.5 becomes [2.5, 2.5], certain.
		return self;
	}

	public static RealInterval* Construct(RealInterval* self, RealInterval* other)
	{
		*(double*)self = GetLowerEnd(other);
		*(double*)((byte*)self + 8) = GetUpperEnd(other);
		*(bool*)((byte*)self + 16) = IsUncertain(other);
		// Copies field by field through the getters, so the flag is stored as a bool and
		// normalised to 0 or 1 on the way.
		return self;
	}

	public static double GetLowerEnd(RealInterval* self)
	{
		return *(double*)self;
	}

	public static double GetUpperEnd(RealInterval* self)
	{
		return *(double*)((byte*)self + 8);
	}

	public static bool IsUncertain(RealInterval* self)
	{
		return *((byte*)self + 16) != 0;
	}

	public static RealInterval* Intersect(RealInterval* result, RealInterval* ii1, RealInterval* ii2)
	{
		// Emptiness is tested before uncertainty, so an empty input wins and yields the empty 1..0
		// even if the other input is uncertain. Otherwise any uncertain input gives the default
		// uncertain interval. For two certain, non-empty inputs the result is [larger lower,
		// smaller upper]: [0, 4] with [2, 6] gives [2, 4], while disjoint [0, 2] with [3, 5] gives
		// [3, 2], which is itself empty by the lower > upper rule.
		if (*(double*)ii1 > *(double*)((byte*)ii1 + 8) || *(double*)ii2 > *(double*)((byte*)ii2 + 8))
			Construct(result, 1d, 0d, false);
		else if (*((byte*)ii1 + 16) != 0 || *((byte*)ii2 + 16) != 0)
			Construct(result);
		else
			Construct(result, *Max((double*)ii1, (double*)ii2), *Min((double*)((byte*)ii1 + 8), (double*)((byte*)ii2 + 8)), false);
		return result;
	}

	public static RealInterval* Hull(RealInterval* result, RealInterval* ii1, RealInterval* ii2)
	{
		// Uncertainty is tested first here, the opposite order from Intersect, so an uncertain
		// input wins even over an empty one. Two non-empty inputs give [smaller lower, larger
		// upper], covering any gap: [0, 1] and [3, 4] give [0, 4]. An empty input acts as identity
		// and the other interval is copied; two empties copy the second one. The last branch,
		// yielding 1..0, is reached only when every comparison fails, as with NaN ends.
		if (*((byte*)ii1 + 16) != 0 || *((byte*)ii2 + 16) != 0)
			Construct(result);
		else if (*(double*)ii1 <= *(double*)((byte*)ii1 + 8) && *(double*)ii2 <= *(double*)((byte*)ii2 + 8))
			Construct(result, *Min((double*)ii1, (double*)ii2), *Max((double*)((byte*)ii1 + 8), (double*)((byte*)ii2 + 8)), false);
		else if (*(double*)ii1 > *(double*)((byte*)ii1 + 8))
			Construct(result, ii2);
		else if (*(double*)ii2 > *(double*)((byte*)ii2 + 8))
			Construct(result, ii1);
		else
			Construct(result, 1d, 0d, false);
		return result;
	}

	/// <summary>
	/// Allocators carry no state, so copy-constructing one writes nothing; every ConstructAllocator
	/// overload in this class likewise just returns self.
	/// </summary>
	public static std.CharAllocator* ConstructAllocator(std.CharAllocator* self, std.CharAllocator* other)
	{
		return self;
	}

	public static std.WideCharAllocator* ConstructAllocator(std.WideCharAllocator* self, std.WideCharAllocator* other)
	{
		return self;
	}

	public static void Destroy(std.StringRep* self)
	{
		// Tearing down a string frees any heap buffer (Tidy with _Built true) and leaves an empty
		// inline string with reserve 15.
		Tidy(self, true, 0u);
	}

	/// <summary>
	/// The sentry's ok flag is the byte at offset 4; each IsSentryOk overload reads that same
	/// position.
	/// </summary>
	public static bool IsSentryOk(std.WideOutputStream.sentry* self)
	{
		return *((byte*)self + 4) != 0;
	}

	public static bool IsSentryOk(std.CharInputStream.sentry* self)
	{
		return *((byte*)self + 4) != 0;
	}

	public static bool IsSentryOk(std.WideInputStream.sentry* self)
	{
		return *((byte*)self + 4) != 0;
	}

	public static std.StringValue* Construct(std.StringValue* self, std.StringValue* other)
	{
		// Only the allocator is copied, and that is a no-op, so this constructor leaves the rest
		// of the string value to its caller.
		ConstructAllocator((std.CharAllocator*)self, (std.CharAllocator*)other);
		return self;
	}

	public static std.StringRep* Assign(std.StringRep* self, std.StringRep* _Right, uint _Roff, uint _Count)
	{
		// Substring assignment: an offset past the right string's length calls ThrowOutOfRange,
		// and the count is clamped to what remains after the offset. For a right string "abcdef"
		// with _Roff 2 and _Count 10, count becomes min(10, 6 - 2) = 4, copying "cdef".
		if (Size(_Right) < _Roff)
			ThrowOutOfRange((std._String_base*)self);
		uint count = Size(_Right) - _Roff;
		if (_Count < count)
			count = _Count;
		// Self-assignment trims in place instead of copying. The tail after _Roff + count is
		// erased first, while offsets still refer to the original text, and then the first _Roff
		// characters. Reversing the two erases would shift the tail's offset.
		if (self == _Right)
		{
			// Erase clamps the count to what lies past the offset, so this removes everything from
			// _Roff + count onward whenever StringNoPosition is at least that long.
			Erase(self, _Roff + count, StringNoPosition);
			Erase(self, 0u, _Roff);
		}
		else if (Grow(self, count, false))
		{
			// For a zero count, Grow sets the length to 0 and returns false, so an empty substring
			// empties self and skips the copy. Otherwise the characters are copied from the right
			// string's buffer (inline or heap, whichever ConstPointer picks) and SetEndOfString
			// records the new length.
			CopyCharacters(Pointer(self), ConstPointer(_Right) + _Roff, count);
			SetEndOfString(self, count);
		}
		return self;
	}

	public static void Tidy(std.StringRep* self, bool _Built, uint _Newsize)
	{
		// String layout: offset 4 holds either a 16-byte inline buffer or, once the reserve at
		// offset 24 reaches 16, a pointer to a heap buffer; offset 20 holds the length. Tidy
		// returns a heap string to inline form, keeping the first _Newsize characters, which
		// therefore must fit inline (at most 15).
		if (_Built && 16u <= *(uint*)((byte*)self + 24))
		{
			// The heap pointer is read out first because copying characters into the inline buffer
			// overwrites the very bytes that held it.
			sbyte* buffer = *(sbyte**)((byte*)self + 4);
			if (0u < _Newsize)
				CopyCharacters((sbyte*)((byte*)self + 4), buffer, _Newsize);
			// The block is released with reserve + 1 as its count; Deallocate ignores the count
			// and frees the pointer.
			Deallocate((std.StringValue*)self, buffer, *(uint*)((byte*)self + 24) + 1);
		}
		*(int*)((byte*)self + 24) = 15;
		// Reserve is reset to 15 even when there was no heap buffer or _Built is false, so the
		// string is always left in inline mode with length _Newsize.
		SetEndOfString(self, _Newsize);
	}

	/// <summary>
	/// Same inline-or-heap choice as Pointer: a reserve of 16 or more means offset 4 holds a heap
	/// pointer, otherwise offset 4 is the characters themselves.
	/// </summary>
	public static sbyte* ConstPointer(std.StringRep* self)
	{
		if (16u <= *(uint*)((byte*)self + 24))
			return *(sbyte**)((byte*)self + 4);
		return (sbyte*)((byte*)self + 4);
	}

	public static std.StringStorage* Construct(std.StringStorage* self, std.StringValue* _Al)
	{
		Construct((std.StringValue*)self, _Al);
		return self;
	}

	public static bool IsSentryOk(std.CharOutputStream.sentry* self)
	{
		return *((byte*)self + 4) != 0;
	}

	public static std.StringRep* Erase(std.StringRep* self, uint _Off, uint _Count)
	{
		// An offset past the length calls ThrowOutOfRange, and a count reaching past the end is
		// clamped. For "abcdef" with _Off 1 and _Count 2, the three characters "def" move left
		// onto offset 1 with MoveCharacters, and the length becomes 4, giving "adef". The ranges
		// overlap, which is why a move is used rather than a copy. A zero count changes nothing.
		uint size = *(uint*)((byte*)self + 20);
		if (size < _Off)
			ThrowOutOfRange((std._String_base*)self);
		if (size - _Off < _Count)
			_Count = size - _Off;
		if (0u < _Count)
		{
			MoveCharacters(Pointer(self) + _Off, Pointer(self) + _Off + _Count, size - _Off - _Count);
			SetEndOfString(self, size - _Count);
		}
		return self;
	}

	/// <summary>
	/// The length lives at offset 20, counted in characters.
	/// </summary>
	public static uint Size(std.StringRep* self)
	{
		return *(uint*)((byte*)self + 20);
	}

	public static bool Grow(std.StringRep* self, uint _Newsize, bool _Trim)
	{
		// Makes room for _Newsize characters. Beyond MaxSize it calls ThrowLengthError. A need
		// larger than the reserve goes to CopyBuffer, which is given the current length to keep.
		// With _Trim set and a size under 16, a heap string drops back to inline storage keeping
		// min(new, old) characters. A zero size with nothing else to do just sets the length to 0.
		if (MaxSize(self) < _Newsize)
			ThrowLengthError((std._String_base*)self);
		uint reserved = *(uint*)((byte*)self + 24);
		uint size = *(uint*)((byte*)self + 20);
		if (reserved < _Newsize)
			CopyBuffer(self, _Newsize, size);
		else if (_Trim && _Newsize < 16u)
			Tidy(self, true, _Newsize < size ? _Newsize : size);
		else if (_Newsize == 0u)
			SetEndOfString(self, 0u);
		// True only for a nonzero size; callers copy characters only in that case, which is how
		// Assign handles an empty source.
		return 0u < _Newsize;
	}

	public static sbyte* Pointer(std.StringRep* self)
	{
		if (16u <= *(uint*)((byte*)self + 24))
			return *(sbyte**)((byte*)self + 4);
		return (sbyte*)((byte*)self + 4);
	}

	/// <summary>
	/// The count is not needed: the buffer goes back to the heap through FreeIfNotNull, which skips
	/// null.
	/// </summary>
	public static void Deallocate(std.StringValue* self, sbyte* _Ptr, uint count)
	{
		FreeIfNotNull(_Ptr);
	}

	/// <summary>
	/// One less than the allocator limit, with a floor of 1; with the char allocator's
	/// uint.MaxValue limit this is 4294967294.
	/// </summary>
	public static uint MaxSize(std.StringRep* self)
	{
		uint max = AllocatorMaxSize((std.CharAllocator*)self);
		return max <= 1u ? 1u : max - 1u;
	}

	/// <summary>
	/// The 0 &lt; max guard keeps the limit at least 1; with uint.MaxValue it simply returns that
	/// value. The other AllocatorMaxSize overloads use the same guard.
	/// </summary>
	public static uint AllocatorMaxSize(std.CharAllocator* self)
	{
		uint max = uint.MaxValue;
		return 0u < max ? max : 1u;
	}

	/// <summary>
	/// Min and Max return pointers to the chosen operand, so callers can read or write through
	/// them. On a tie both return _Left, and because any comparison with NaN is false, a NaN on
	/// either side also yields _Left.
	/// </summary>
	public static int* Min(int* _Left, int* _Right)
	{
		return *_Right < *_Left ? _Right : _Left;
	}

	public static int* Max(int* _Left, int* _Right)
	{
		return *_Left < *_Right ? _Right : _Left;
	}

	public static double* Min(double* _Left, double* _Right)
	{
		return *_Right < *_Left ? _Right : _Left;
	}

	public static double* Max(double* _Left, double* _Right)
	{
		return *_Left < *_Right ? _Right : _Left;
	}

	public static void FreeIfNotNull(void* _Ptr)
	{
		if (_Ptr != null)
			free(_Ptr);
	}

	public static RealInterval* Minus(RealInterval* result, RealInterval* ii)
	{
		// Unary negation tests uncertainty first, then emptiness. A certain [a, b] becomes [-b,
		// -a], so [2, 5] gives [-5, -2] and the ends stay ordered.
		if (*((byte*)ii + 16) != 0)
			Construct(result);
		else if (*(double*)ii > *(double*)((byte*)ii + 8))
			Construct(result, 1d, 0d, false);
		else
			Construct(result, -*(double*)((byte*)ii + 8), -*(double*)ii, false);
		return result;
	}

	public static RealInterval* Plus(RealInterval* result, RealInterval* ii1, RealInterval* ii2)
	{
		// Binary operations test emptiness before uncertainty, as Intersect does, so an empty
		// operand wins over an uncertain one; the unary and scalar operations test uncertainty
		// first. Certain sums add end to end: [1, 2] + [3, 5] = [4, 7].
		if (*(double*)ii1 > *(double*)((byte*)ii1 + 8) || *(double*)ii2 > *(double*)((byte*)ii2 + 8))
			Construct(result, 1d, 0d, false);
		else if (*((byte*)ii1 + 16) != 0 || *((byte*)ii2 + 16) != 0)
			Construct(result);
		else
			Construct(result, *(double*)ii1 + *(double*)ii2, *(double*)((byte*)ii1 + 8) + *(double*)((byte*)ii2 + 8), false);
		return result;
	}

	public static RealInterval* Minus(RealInterval* result, RealInterval* ii1, RealInterval* ii2)
	{
		// Difference pairs opposite ends to get the widest range: [a, b] - [c, d] = [a - d, b -
		// c], so [1, 2] - [3, 5] = [-4, -1].
		if (*(double*)ii1 > *(double*)((byte*)ii1 + 8) || *(double*)ii2 > *(double*)((byte*)ii2 + 8))
			Construct(result, 1d, 0d, false);
		else if (*((byte*)ii1 + 16) != 0 || *((byte*)ii2 + 16) != 0)
			Construct(result);
		else
			Construct(result, *(double*)ii1 - *(double*)((byte*)ii2 + 8), *(double*)((byte*)ii1 + 8) - *(double*)ii2, false);
		return result;
	}

	public static RealInterval* Plus(RealInterval* result, RealInterval* ii1, double i2)
	{
		// Shifting by a scalar moves both ends: [1, 2] + 3 = [4, 5].
		if (*((byte*)ii1 + 16) != 0)
			Construct(result);
		else if (*(double*)ii1 > *(double*)((byte*)ii1 + 8))
			Construct(result, 1d, 0d, false);
		else
			Construct(result, *(double*)ii1 + i2, *(double*)((byte*)ii1 + 8) + i2, false);
		return result;
	}

	public static RealInterval* Multiply(RealInterval* result, RealInterval* ii1, double i2)
	{
		// A negative factor swaps which end becomes lower: [1, 2] * -3 = [-6, -3]. A factor of 0
		// gives [0, 0] through the non-negative branch, and a NaN factor also takes that branch
		// because NaN < 0 is false.
		if (*((byte*)ii1 + 16) != 0)
			Construct(result);
		else if (*(double*)ii1 > *(double*)((byte*)ii1 + 8))
			Construct(result, 1d, 0d, false);
		else if (i2 < 0d)
			Construct(result, *(double*)((byte*)ii1 + 8) * i2, *(double*)ii1 * i2, false);
		else
			Construct(result, *(double*)ii1 * i2, *(double*)((byte*)ii1 + 8) * i2, false);
		return result;
	}

	public static void* @new(uint size, void* _Where)
	{
		// Placement form: no memory is obtained, size is ignored, and the given address is
		// returned as the object's location. The ConstructObject methods below use it to
		// initialise pointer slots in place.
		return _Where;
	}

	public static void delete(void* pointer, void* place)
	{
	}

	public static sbyte* GetErrorMessage(std.logic_error* self)
	{
		// The message text is a native string stored at offset 12 inside the logic_error object;
		// its characters are read through GetCharacters.
		return GetCharacters((std.NativeString*)((byte*)self + 12));
	}

	public static double abs(double _X)
	{
		// abs forwards to the native fabs, while pow below uses the managed IntegerPower loop
		// instead of a native call.
		return fabs(_X);
	}

	public static double pow(double _X, int _Y)
	{
		return IntegerPower(_X, _Y);
	}

	// ---- distributions and priority queue ----

	public static double GetCurrentValue(Entity* self)
	{
		// Entity layout as used here: doubles at offsets 0, 8 and 16 (read by MergeCost), an array
		// of doubles starting at offset 32, and an int selector at offset 52. The heap key is the
		// array element picked by the selector: 0 reads offset 32, 1 reads offset 40.
		return *(double*)((byte*)self + 32 + *(int*)((byte*)self + 52) * 8);
	}

	public static Entity* Construct(Entity* self)
	{
		*(int*)((byte*)self + 52) = 0;
		// Only the selector is written, set to 0, so a new entity's key is the double at offset
		// 32. Every other field must be filled by the caller before the entity enters the heap.
		return self;
	}

	public static void Destroy(IntegerPUD* self)
	{
		// An IntegerPUD starts with its entry vector, so destroying the PUD means destroying that
		// vector.
		Destroy((std.IntegerPudVector*)self);
	}

	public static IntegerPudEntry* Construct(IntegerPudEntry* self)
	{
		// Only the leading interval is initialised, to the default uncertain 0..0; the other bytes
		// of the 24-byte entry are left as they were.
		Construct((IntegerInterval*)self);
		return self;
	}

	public static void Destroy(RealPUD* self)
	{
		Destroy((std.RealPudVector*)self);
	}

	public static RealPudEntry* Construct(RealPudEntry* self)
	{
		// The same holds for real entries: the interval becomes the default uncertain 0..0, and
		// the double at offset 24 is not written.
		Construct((RealInterval*)self);
		return self;
	}

	public static RealPUD* Assign(RealPUD* self, RealPUD* other)
	{
		// Copies the entry vector, then the flag byte at offset 16 that follows the 16-byte vector
		// header inside the 20-byte RealPUD.
		Assign((std.RealPudVector*)self, (std.RealPudVector*)other);
		*((byte*)self + 16) = *((byte*)other + 16);
		return self;
	}

	/// <summary>
	/// Bounds compare on their leading double; ties count as less-or-equal.
	/// </summary>
	public static bool BoundLessOrEqual(IntegerBound* b1, IntegerBound* b2)
	{
		return *(double*)b1 <= *(double*)b2;
	}

	public static bool EntryLess(RealPudEntry* p1, RealPudEntry* p2)
	{
		// Strict order by lower end, then by upper end: [0, 9] precedes [1, 2], and [1, 3]
		// precedes [1, 4]. Equal entries are not less than each other, so this comparison can
		// drive a sort.
		if (GetLowerEnd((RealInterval*)p1) < GetLowerEnd((RealInterval*)p2))
			return true;
		return GetLowerEnd((RealInterval*)p1) == GetLowerEnd((RealInterval*)p2) && GetUpperEnd((RealInterval*)p1) < GetUpperEnd((RealInterval*)p2);
	}

	public static bool BoundLessOrEqual(RealBound* b1, RealBound* b2)
	{
		return *(double*)b1 <= *(double*)b2;
	}

	public static RealPudEntry* Construct(RealPudEntry* self, RealPudEntry* other)
	{
		// Copies the interval through its copy constructor, then the double at offset 24.
		Construct((RealInterval*)self, (RealInterval*)other);
		*(double*)((byte*)self + 24) = *(double*)((byte*)other + 24);
		return self;
	}

	public static RealPUD* Construct(RealPUD* self, string tp, string[] puds, int count)
	{
		// Parses the template and each PUD string into XmlDocument objects before handing them to
		// the XmlDocument overload. Setting XmlResolver to null stops the parser from resolving
		// external DTDs or entities that the text refers to.
		System.Xml.XmlDocument[] documents = null;
		System.Xml.XmlDocument template = new System.Xml.XmlDocument();
		template.XmlResolver = null;
		template.LoadXml(tp);
		// With count 0 the array stays null and the loop does not run, so the overload receives
		// null. count must not exceed puds.Length, or indexing puds throws
		// IndexOutOfRangeException. Malformed text makes LoadXml throw XmlException before self is
		// built.
		if (count > 0)
			documents = new System.Xml.XmlDocument[count];
		for (int i = 0; i < count; i++)
		{
			documents[i] = new System.Xml.XmlDocument();
			documents[i].XmlResolver = null;
			documents[i].LoadXml(puds[i]);
		}
		Construct(self, template, documents, count);
		return self;
	}

	public static bool IsCertain(RealPUD* self)
	{
		// Certain means exactly one entry whose two ends differ by less than 1e-06. A single [2,
		// 2.0000005] qualifies; [2, 2.1] does not, and neither do two point entries. The test is
		// written as !(diff < 1e-06), so a NaN difference counts as not certain.
		if (Size((std.RealPudVector*)self) != 1u || !(abs(GetLowerEnd((RealInterval*)At((std.RealPudVector*)self, 0u)) - GetUpperEnd((RealInterval*)At((std.RealPudVector*)self, 0u))) < 1e-06))
			return false;
		return true;
	}

	public static int NextIndex(int* index, int* max_index, int size, int depth)
	{
		// Advances index like an odometer whose digit d runs from 0 to max_index[d] - 1, starting
		// at depth (normally 0); a digit at its top resets to 0 and carries into depth + 1. With
		// max {2, 3}, index {1, 0} becomes {0, 1} and the call returns 1. From {1, 2} every digit
		// wraps to {0, 0} and the result is -1, marking the end. Each max_index entry must be at
		// least 1.
		if (index[depth] == max_index[depth] - 1)
		{
			index[depth] = 0;
			if (depth == size - 1)
				return -1;
			return NextIndex(index, max_index, size, depth + 1);
		}
		index[depth] = index[depth] + 1;
		return 1;
	}

	public static void Restore(PriorityQueue* self, int pos)
	{
		// Min-heap repair after the key at pos has changed: if it is now smaller than its parent's
		// key it sifts up, otherwise it sifts down. pos 0 always goes to SiftDown, since the root
		// has no parent to compare with.
		if (pos > 0 && GetCurrentValue(*At((std.EntityVector*)self, (uint)pos)) < GetCurrentValue(*At((std.EntityVector*)self, (uint)Parent(self, pos))))
			SiftUp(self, pos);
		else
			SiftDown(self, pos);
	}

	public static int Parent(PriorityQueue* self, int pos)
	{
		// Array heap indexing: Parent(3) = 4 / 2 - 1 = 1 and Parent(2) = 3 / 2 - 1 = 0. Parent(0)
		// would be -1, which is why Restore checks pos > 0 first.
		return (pos + 1) / 2 - 1;
	}

	public static int LeftChild(PriorityQueue* self, int pos)
	{
		// The children of pos sit at 2 * pos + 1 and 2 * pos + 2, so the children of 1 are 3 and
		// 4, the inverse of Parent.
		return pos * 2 + 1;
	}

	public static int RightChild(PriorityQueue* self, int pos)
	{
		return pos * 2 + 2;
	}

	public static int Count(PriorityQueue* self)
	{
		return (int)Size((std.EntityVector*)self);
	}

	/// <summary>
	/// Cost of merging [x1, y1] with weight p1 and [x2, y2] with weight p2 into one range [x1, y2]
	/// holding p1 + p2, spread in proportion to length. Each part's cost is the distance between
	/// its own weight and the share its width receives. Adjacent example with x1 = 0, y1 = 1, p1 =
	/// 0.5, x2 = 1, y2 = 3, p2 = 0.1: the shares are 0.6 * 1/3 = 0.2 and 0.6 * 2/3 = 0.4, so the
	/// cost is |0.5 - 0.2| + |0.1 - 0.4| = 0.6.
	/// </summary>
	public static double MergeCost(PriorityQueue* self, double x1, double y1, double p1, double x2, double y2, double p2)
	{
		if (y1 == x2)
			return abs(p1 - (p1 + p2) * (y1 - x1) / (y2 - x1)) + abs(p2 - (p1 + p2) * (y2 - x2) / (y2 - x1));
		// A gap between the ranges (y1 < x2) also adds the share the merged range gives to the
		// gap, (p1 + p2) * (x2 - y1) / (y2 - x1). Overlapping ranges (y1 > x2), and NaN in y1 or
		// x2, fall through to -1, so callers must read a negative cost as cannot merge.
		if (y1 < x2)
			return abs(p1 - (p1 + p2) * (y1 - x1) / (y2 - x1)) + abs(p2 - (p1 + p2) * (y2 - x2) / (y2 - x1)) + (p1 + p2) * (x2 - y1) / (y2 - x1);
		return -1d;
	}

	public static double MergeCost(PriorityQueue* self, Entity* en1, Entity* en2)
	{
		// Passes each entity's offset 8 as x, offset 0 as y and offset 16 as p. en1 must lie to
		// the left of en2, with its y at most en2's x, or the cost is -1.
		return MergeCost(self, *(double*)((byte*)en1 + 8), *(double*)en1, *(double*)((byte*)en1 + 16), *(double*)((byte*)en2 + 8), *(double*)en2, *(double*)((byte*)en2 + 16));
	}

	public static RealPUD* Reduce(PriorityQueue* self, RealPUD* result, int size)
	{
		// Calls MergeTop while more than size entities remain, then FillPud writes the queue into
		// result. If size is already at least Count, only FillPud runs.
		while (size < Count(self))
			MergeTop(self);
		FillPud(self, result);
		return result;
	}

	// ---- vector of integer distribution entries ----

	public static void Destroy(std.IntegerPudVector* self)
	{
		// Destroying the vector goes through Tidy: live entries are destroyed, the block is freed
		// and the three pointers are nulled.
		Tidy(self);
	}

	public static std.IntegerPudVector* Assign(std.IntegerPudVector* self, std.IntegerPudVector* _Right)
	{
		// Vector header: the first element at offset 4, one past the last live element at 8, and
		// the end of the allocated block at 12; offset 0 is the stateless allocator. Assignment
		// picks the cheapest of four cases by the right side's size.
		IntegerPudEntry** first = (IntegerPudEntry**)((byte*)self + 4);
		IntegerPudEntry** last = (IntegerPudEntry**)((byte*)self + 8);
		IntegerPudEntry** end = (IntegerPudEntry**)((byte*)self + 12);
		IntegerPudEntry** rightFirst = (IntegerPudEntry**)((byte*)_Right + 4);
		IntegerPudEntry** rightLast = (IntegerPudEntry**)((byte*)_Right + 8);
		// Self-assignment is skipped. An empty source clears and frees all storage. A source no
		// longer than self is copied over existing elements, with the surplus destroyed. A source
		// that fits the capacity is copied over the live part, and the rest is constructed in raw
		// storage past last. Anything larger releases the block and buys exactly Size(_Right)
		// elements. Example: self with size 2 and capacity 4, given a source of size 3, copies 2,
		// constructs 1, and leaves last = first + 3.
		if (self != _Right)
		{
			if (Size(_Right) == 0u)
				Clear(self);
			else if (Size(_Right) <= Size(self))
			{
				IntegerPudEntry* copied = Copy(*rightFirst, *rightLast, *first);
				DestroyRange(self, copied, *last);
				*last = *first + Size(_Right);
			}
			else if (Size(_Right) <= Capacity(self))
			{
				IntegerPudEntry* middle = *rightFirst + Size(self);
				Copy(*rightFirst, middle, *first);
				*last = CopyIntoStorage(self, middle, *rightLast, *last);
			}
			else
			{
				// The old block is released before Buy because Buy overwrites first, last and end
				// with null at its start; reversing the order would lose the pointer to the block.
				if (*first != null)
				{
					DestroyRange(self, *first, *last);
					Deallocate((std.IntegerPudAllocator*)self, *first, (uint)(*end - *first));
				}
				// Buy sizes the new block exactly to the source, so afterwards the vector's
				// capacity equals its size.
				if (Buy(self, Size(_Right)))
					*last = CopyIntoStorage(self, *rightFirst, *rightLast, *first);
			}
		}
		return self;
	}

	public static uint Size(std.IntegerPudVector* self)
	{
		// An unallocated vector (first null) has size 0; otherwise size is last - first in
		// elements, the pointer difference already scaled by the 24-byte entry size.
		IntegerPudEntry* first = *(IntegerPudEntry**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(IntegerPudEntry**)((byte*)self + 8) - first);
	}

	public static void Clear(std.IntegerPudVector* self)
	{
		// Clear goes through Tidy, so it frees the block too, and capacity returns to 0 rather
		// than being kept for reuse.
		Tidy(self);
	}

	public static void Destroy(std.RealPudVector* self)
	{
		Tidy(self);
	}

	public static std.RealPudVector* Assign(std.RealPudVector* self, std.RealPudVector* _Right)
	{
		// Same four-case assignment as the integer entry vector, over 32-byte real entries.
		RealPudEntry** first = (RealPudEntry**)((byte*)self + 4);
		RealPudEntry** last = (RealPudEntry**)((byte*)self + 8);
		RealPudEntry** end = (RealPudEntry**)((byte*)self + 12);
		RealPudEntry** rightFirst = (RealPudEntry**)((byte*)_Right + 4);
		RealPudEntry** rightLast = (RealPudEntry**)((byte*)_Right + 8);
		if (self != _Right)
		{
			if (Size(_Right) == 0u)
				Clear(self);
			else if (Size(_Right) <= Size(self))
			{
				RealPudEntry* copied = Copy(*rightFirst, *rightLast, *first);
				DestroyRange(self, copied, *last);
				*last = *first + Size(_Right);
			}
			else if (Size(_Right) <= Capacity(self))
			{
				RealPudEntry* middle = *rightFirst + Size(self);
				Copy(*rightFirst, middle, *first);
				*last = CopyIntoStorage(self, middle, *rightLast, *last);
			}
			else
			{
				if (*first != null)
				{
					DestroyRange(self, *first, *last);
					Deallocate((std.RealPudAllocator*)self, *first, (uint)(*end - *first));
				}
				if (Buy(self, Size(_Right)))
					*last = CopyIntoStorage(self, *rightFirst, *rightLast, *first);
			}
		}
		return self;
	}

	public static std.RealPudVector.iterator* Begin(std.RealPudVector* self, std.RealPudVector.iterator* result)
	{
		ConstructIterator(result, *(RealPudEntry**)((byte*)self + 4));
		return result;
	}

	public static std.RealPudVector.iterator* End(std.RealPudVector* self, std.RealPudVector.iterator* result)
	{
		ConstructIterator(result, *(RealPudEntry**)((byte*)self + 8));
		return result;
	}

	public static uint Size(std.RealPudVector* self)
	{
		RealPudEntry* first = *(RealPudEntry**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(RealPudEntry**)((byte*)self + 8) - first);
	}

	public static void Destroy(std.EntityVector* self)
	{
		Tidy(self);
	}

	public static uint Size(std.EntityVector* self)
	{
		// The entity vector holds Entity pointers of 4 bytes each, so its size counts pointers,
		// not entities owned.
		Entity** first = *(Entity***)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(Entity***)((byte*)self + 8) - first);
	}

	public static void PopBack(std.EntityVector* self)
	{
		Entity*** last = (Entity***)((byte*)self + 8);
		// Removes only the last pointer. Destroying a pointer range is a no-op, so the entity it
		// pointed to is neither destroyed nor freed here. On an empty vector nothing happens.
		if (!IsEmpty(self))
		{
			DestroyRange(self, *last - 1, *last);
			*last = *last - 1;
		}
	}

	// ---- list of integer bounds ----

	public static void Destroy(std.IntegerBoundList* self)
	{
		Tidy(self);
	}

	public static std.IntegerBoundList.iterator* Begin(std.IntegerBoundList* self, std.IntegerBoundList.iterator* result)
	{
		// The list keeps a sentinel head node at offset 4. The head's next is the first element
		// and End is the head itself, so an empty list, whose head links to itself, has Begin
		// equal to End.
		ConstructIterator(result, *NextNode(*(IntegerBoundNode**)((byte*)self + 4)));
		return result;
	}

	public static std.IntegerBoundList.iterator* End(std.IntegerBoundList* self, std.IntegerBoundList.iterator* result)
	{
		ConstructIterator(result, *(IntegerBoundNode**)((byte*)self + 4));
		return result;
	}

	public static std.IntegerBoundList.iterator* ConstructIterator(std.IntegerBoundList.iterator* self)
	{
		ConstructIterator((std.IntegerBoundList.const_iterator*)self);
		return self;
	}

	public static IntegerBound* PointerTo(std.IntegerBoundList.iterator* self)
	{
		return Dereference(self);
	}

	/// <summary>
	/// Iterators compare by node address, so two iterators differ exactly when they refer to
	/// different nodes.
	/// </summary>
	public static bool IteratorsDiffer(std.IntegerBoundList.const_iterator* self, std.IntegerBoundList.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static std.RealPudVector.iterator* ConstructIterator(std.RealPudVector.iterator* self)
	{
		ConstructIterator((std.RealPudVector.const_iterator*)self);
		return self;
	}

	public static RealPudEntry* Dereference(std.RealPudVector.iterator* self)
	{
		return Dereference((std.RealPudVector.const_iterator*)self);
	}

	public static RealPudEntry* PointerTo(std.RealPudVector.iterator* self)
	{
		return Dereference(self);
	}

	public static bool IteratorsDiffer(std.RealPudVector.const_iterator* self, std.RealPudVector.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static bool IteratorLess(std.RealPudVector.const_iterator* self, std.RealPudVector.const_iterator* _Right)
	{
		// Ordering compares the raw addresses as unsigned 32-bit values, which is meaningful only
		// for two iterators into the same vector.
		return *(uint*)self < *(uint*)_Right;
	}

	public static bool IteratorNotLess(std.RealPudVector.const_iterator* self, std.RealPudVector.const_iterator* _Right)
	{
		return !IteratorLess(self, _Right);
	}

	public static void Destroy(std.RealPudCollection* self)
	{
		Tidy(self);
	}

	public static uint Size(std.RealPudCollection* self)
	{
		// A collection of whole RealPUD objects, 20 bytes each; size is last - first in those
		// units.
		RealPUD* first = *(RealPUD**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(RealPUD**)((byte*)self + 8) - first);
	}

	public static void Destroy(std.RealBoundList* self)
	{
		Tidy(self);
	}

	public static std.RealBoundList.iterator* Begin(std.RealBoundList* self, std.RealBoundList.iterator* result)
	{
		ConstructIterator(result, *NextNode(*(RealBoundNode**)((byte*)self + 4)));
		return result;
	}

	public static std.RealBoundList.iterator* End(std.RealBoundList* self, std.RealBoundList.iterator* result)
	{
		ConstructIterator(result, *(RealBoundNode**)((byte*)self + 4));
		return result;
	}

	public static std.RealBoundList.iterator* ConstructIterator(std.RealBoundList.iterator* self)
	{
		ConstructIterator((std.RealBoundList.const_iterator*)self);
		return self;
	}

	public static RealBound* PointerTo(std.RealBoundList.iterator* self)
	{
		return Dereference(self);
	}

	public static bool IteratorsDiffer(std.RealBoundList.const_iterator* self, std.RealBoundList.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static uint Capacity(std.IntegerPudVector* self)
	{
		// Capacity is end - first, the number of entries the block can hold whether live or not,
		// and 0 while the vector is unallocated.
		IntegerPudEntry* first = *(IntegerPudEntry**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(IntegerPudEntry**)((byte*)self + 12) - first);
	}

	public static std.IntegerPudVector.iterator* Begin(std.IntegerPudVector* self, std.IntegerPudVector.iterator* result)
	{
		ConstructIterator(result, *(IntegerPudEntry**)((byte*)self + 4));
		return result;
	}

	public static std.IntegerPudVector.const_iterator* Begin(std.IntegerPudVector* self, std.IntegerPudVector.const_iterator* result)
	{
		ConstructIterator(result, *(IntegerPudEntry**)((byte*)self + 4));
		return result;
	}

	public static std.IntegerPudVector.iterator* End(std.IntegerPudVector* self, std.IntegerPudVector.iterator* result)
	{
		ConstructIterator(result, *(IntegerPudEntry**)((byte*)self + 8));
		return result;
	}

	public static std.IntegerPudVector.const_iterator* End(std.IntegerPudVector* self, std.IntegerPudVector.const_iterator* result)
	{
		ConstructIterator(result, *(IntegerPudEntry**)((byte*)self + 8));
		return result;
	}

	public static bool Buy(std.IntegerPudVector* self, uint _Capacity)
	{
		// Buy always nulls the header first, so callers must already have released any old block.
		// Capacity 0 returns false and leaves the vector unallocated. Above MaxSize it calls
		// ThrowLengthError. Otherwise it allocates exactly _Capacity entries with last = first (no
		// live elements) and end = first + _Capacity, and returns true.
		IntegerPudEntry** first = (IntegerPudEntry**)((byte*)self + 4);
		*first = null;
		*(IntegerPudEntry**)((byte*)self + 8) = null;
		*(IntegerPudEntry**)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.IntegerPudAllocator*)self, _Capacity);
			*(IntegerPudEntry**)((byte*)self + 8) = *first;
			*(IntegerPudEntry**)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void DestroyRange(std.IntegerPudVector* self, IntegerPudEntry* _First, IntegerPudEntry* _Last)
	{
		DestroyRange(_First, _Last, (std.IntegerPudAllocator*)self);
	}

	public static void Tidy(std.IntegerPudVector* self)
	{
		// Destroys the live entries, frees the block, then nulls all three pointers whether or not
		// there was a block. A second call therefore finds first null and only re-zeroes the
		// header.
		IntegerPudEntry* first = *(IntegerPudEntry**)((byte*)self + 4);
		if (first != null)
		{
			DestroyRange(self, first, *(IntegerPudEntry**)((byte*)self + 8));
			Deallocate((std.IntegerPudAllocator*)self, first, (uint)(*(IntegerPudEntry**)((byte*)self + 12) - first));
		}
		*(IntegerPudEntry**)((byte*)self + 4) = null;
		*(IntegerPudEntry**)((byte*)self + 8) = null;
		*(IntegerPudEntry**)((byte*)self + 12) = null;
	}

	public static IntegerPudEntry* FillElements(std.IntegerPudVector* self, IntegerPudEntry* _Ptr, uint _Count, IntegerPudEntry* _Val)
	{
		// Copy-constructs _Count copies of *_Val in raw storage starting at _Ptr and returns the
		// address just past them, ready to become the new last.
		UninitializedFill(_Ptr, _Count, _Val, (std.IntegerPudAllocator*)self);
		return _Ptr + _Count;
	}

	public static std.IntegerPudVectorValue* ConstructVectorValue(std.IntegerPudVectorValue* self, std.IntegerPudAllocator* _Al)
	{
		ConstructAllocator((std.IntegerPudAllocator*)self, _Al);
		return self;
	}

	public static std.IntegerPudAllocator* ConstructAllocator(std.IntegerPudAllocator* self)
	{
		return self;
	}

	public static std.IntegerPudAllocator* ConstructAllocator(std.IntegerPudAllocator* self, std.IntegerPudAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.IntegerPudAllocator* self, IntegerPudEntry* _Ptr, uint count)
	{
		// The count is not needed: the block goes back through native delete, matching the @new in
		// AllocateElements.
		delete(_Ptr);
	}

	// ---- vector of real distribution entries ----

	public static uint Capacity(std.RealPudVector* self)
	{
		RealPudEntry* first = *(RealPudEntry**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(RealPudEntry**)((byte*)self + 12) - first);
	}

	public static std.RealPudVector.const_iterator* Begin(std.RealPudVector* self, std.RealPudVector.const_iterator* result)
	{
		ConstructIterator(result, *(RealPudEntry**)((byte*)self + 4));
		return result;
	}

	public static std.RealPudVector.const_iterator* End(std.RealPudVector* self, std.RealPudVector.const_iterator* result)
	{
		ConstructIterator(result, *(RealPudEntry**)((byte*)self + 8));
		return result;
	}

	public static void Clear(std.RealPudVector* self)
	{
		Tidy(self);
	}

	public static bool Buy(std.RealPudVector* self, uint _Capacity)
	{
		RealPudEntry** first = (RealPudEntry**)((byte*)self + 4);
		*first = null;
		*(RealPudEntry**)((byte*)self + 8) = null;
		*(RealPudEntry**)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.RealPudAllocator*)self, _Capacity);
			*(RealPudEntry**)((byte*)self + 8) = *first;
			*(RealPudEntry**)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void DestroyRange(std.RealPudVector* self, RealPudEntry* _First, RealPudEntry* _Last)
	{
		DestroyRange(_First, _Last, (std.RealPudAllocator*)self);
	}

	public static void Tidy(std.RealPudVector* self)
	{
		RealPudEntry* first = *(RealPudEntry**)((byte*)self + 4);
		if (first != null)
		{
			DestroyRange(self, first, *(RealPudEntry**)((byte*)self + 8));
			Deallocate((std.RealPudAllocator*)self, first, (uint)(*(RealPudEntry**)((byte*)self + 12) - first));
		}
		*(RealPudEntry**)((byte*)self + 4) = null;
		*(RealPudEntry**)((byte*)self + 8) = null;
		*(RealPudEntry**)((byte*)self + 12) = null;
	}

	public static RealPudEntry* FillElements(std.RealPudVector* self, RealPudEntry* _Ptr, uint _Count, RealPudEntry* _Val)
	{
		UninitializedFill(_Ptr, _Count, _Val, (std.RealPudAllocator*)self);
		return _Ptr + _Count;
	}

	public static std.RealPudVectorValue* ConstructVectorValue(std.RealPudVectorValue* self, std.RealPudAllocator* _Al)
	{
		ConstructAllocator((std.RealPudAllocator*)self, _Al);
		return self;
	}

	public static std.RealPudAllocator* ConstructAllocator(std.RealPudAllocator* self)
	{
		return self;
	}

	public static std.RealPudAllocator* ConstructAllocator(std.RealPudAllocator* self, std.RealPudAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.RealPudAllocator* self, RealPudEntry* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	// ---- vector of queue entities ----

	public static uint Capacity(std.EntityVector* self)
	{
		Entity** first = *(Entity***)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(Entity***)((byte*)self + 12) - first);
	}

	public static std.EntityVector.iterator* Begin(std.EntityVector* self, std.EntityVector.iterator* result)
	{
		ConstructIterator(result, *(Entity***)((byte*)self + 4));
		return result;
	}

	public static std.EntityVector.iterator* End(std.EntityVector* self, std.EntityVector.iterator* result)
	{
		ConstructIterator(result, *(Entity***)((byte*)self + 8));
		return result;
	}

	public static bool IsEmpty(std.EntityVector* self)
	{
		return Size(self) == 0u;
	}

	public static bool Buy(std.EntityVector* self, uint _Capacity)
	{
		Entity*** first = (Entity***)((byte*)self + 4);
		*first = null;
		*(Entity***)((byte*)self + 8) = null;
		*(Entity***)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.EntityAllocator*)self, _Capacity);
			*(Entity***)((byte*)self + 8) = *first;
			*(Entity***)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void DestroyRange(std.EntityVector* self, Entity** _First, Entity** _Last)
	{
		DestroyRange(_First, _Last, (std.EntityAllocator*)self);
	}

	public static void Tidy(std.EntityVector* self)
	{
		// Destroying a range of Entity pointers does nothing (scalar tag), so only the pointer
		// array is freed; the entities it references must be released elsewhere.
		Entity** first = *(Entity***)((byte*)self + 4);
		if (first != null)
		{
			DestroyRange(self, first, *(Entity***)((byte*)self + 8));
			Deallocate((std.EntityAllocator*)self, first, (uint)(*(Entity***)((byte*)self + 12) - first));
		}
		*(Entity***)((byte*)self + 4) = null;
		*(Entity***)((byte*)self + 8) = null;
		*(Entity***)((byte*)self + 12) = null;
	}

	public static Entity** FillElements(std.EntityVector* self, Entity** _Ptr, uint _Count, Entity** _Val)
	{
		UninitializedFill(_Ptr, _Count, _Val, (std.EntityAllocator*)self);
		return _Ptr + _Count;
	}

	public static std.EntityVectorValue* ConstructVectorValue(std.EntityVectorValue* self, std.EntityAllocator* _Al)
	{
		ConstructAllocator((std.EntityAllocator*)self, _Al);
		return self;
	}

	public static std.EntityAllocator* ConstructAllocator(std.EntityAllocator* self)
	{
		return self;
	}

	public static IntegerBoundNode** NextNode(IntegerBoundNode* _Pnode)
	{
		// List node layout: the next pointer at offset 0, the previous pointer at 4, and the value
		// from offset 8. These accessors return the address of a link so callers can rewrite it.
		return (IntegerBoundNode**)_Pnode;
	}

	public static IntegerBoundNode** PreviousNode(IntegerBoundNode* _Pnode)
	{
		return (IntegerBoundNode**)((byte*)_Pnode + 4);
	}

	public static void Tidy(std.IntegerBoundList* self)
	{
		// Full teardown: EraseAll frees every element node and relinks the head to itself. The
		// head's two link fields are then destroyed (a no-op for pointers), and the head node
		// itself is freed and nulled. The list cannot be used again until a new head is installed.
		IntegerBoundNode** head = (IntegerBoundNode**)((byte*)self + 4);
		EraseAll(self);
		DestroyElement((std.IntegerBoundNodePointerAllocator*)((byte*)self + 1), NextNode(*head));
		DestroyElement((std.IntegerBoundNodePointerAllocator*)((byte*)self + 1), PreviousNode(*head));
		Deallocate((std.IntegerBoundNodeAllocator*)self, *head, 1u);
		*head = null;
	}

	public static std.IntegerBoundAllocator* ConstructAllocator(std.IntegerBoundAllocator* self)
	{
		return self;
	}

	public static void Deallocate(std.IntegerBoundNodeAllocator* self, IntegerBoundNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static void DestroyElement(std.IntegerBoundNodeAllocator* self, IntegerBoundNode* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.IntegerBoundList.iterator* ConstructIterator(std.IntegerBoundList.iterator* self, IntegerBoundNode* _Pnode)
	{
		ConstructIterator((std.IntegerBoundList.const_iterator*)self, _Pnode);
		return self;
	}

	public static IntegerBound* Dereference(std.IntegerBoundList.iterator* self)
	{
		return Dereference((std.IntegerBoundList.const_iterator*)self);
	}

	public static std.IntegerBoundList.iterator* Increment(std.IntegerBoundList.iterator* self)
	{
		Increment((std.IntegerBoundList.const_iterator*)self);
		return self;
	}

	public static std.IntegerBoundList.iterator* Decrement(std.IntegerBoundList.iterator* self)
	{
		Decrement((std.IntegerBoundList.const_iterator*)self);
		return self;
	}

	/// <summary>
	/// A default iterator points at no node and must not be dereferenced or advanced.
	/// </summary>
	public static std.IntegerBoundList.const_iterator* ConstructIterator(std.IntegerBoundList.const_iterator* self)
	{
		*(IntegerBoundNode**)self = null;
		return self;
	}

	public static bool IteratorsEqual(std.IntegerBoundList.const_iterator* self, std.IntegerBoundList.const_iterator* _Right)
	{
		// Equality compares the node addresses as 32-bit integers.
		return *(int*)self == *(int*)_Right;
	}

	public static IntegerBoundNode* GetNode(std.IntegerBoundList.const_iterator* self)
	{
		return *(IntegerBoundNode**)self;
	}

	public static std.RealPudVector.iterator* ConstructIterator(std.RealPudVector.iterator* self, RealPudEntry* _Ptr)
	{
		ConstructIterator((std.RealPudVector.const_iterator*)self, _Ptr);
		return self;
	}

	/// <summary>
	/// Vector iterators are bare element pointers, so increment and decrement step by one 32-byte
	/// entry with no bounds check.
	/// </summary>
	public static std.RealPudVector.iterator* Increment(std.RealPudVector.iterator* self)
	{
		*(RealPudEntry**)self = *(RealPudEntry**)self + 1;
		return self;
	}

	public static std.RealPudVector.iterator* Decrement(std.RealPudVector.iterator* self)
	{
		*(RealPudEntry**)self = *(RealPudEntry**)self - 1;
		return self;
	}

	public static std.RealPudVector.iterator* SubtractOffset(std.RealPudVector.iterator* self, int _Off)
	{
		// Subtraction reuses AddOffset with the offset negated.
		return AddOffset(self, -_Off);
	}

	public static std.RealPudVector.const_iterator* ConstructIterator(std.RealPudVector.const_iterator* self)
	{
		*(RealPudEntry**)self = null;
		return self;
	}

	public static RealPudEntry* Dereference(std.RealPudVector.const_iterator* self)
	{
		return *(RealPudEntry**)self;
	}

	public static bool IteratorsEqual(std.RealPudVector.const_iterator* self, std.RealPudVector.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	// ---- vector of real distributions ----

	public static uint Capacity(std.RealPudCollection* self)
	{
		RealPUD* first = *(RealPUD**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(RealPUD**)((byte*)self + 12) - first);
	}

	public static std.RealPudCollection.iterator* Begin(std.RealPudCollection* self, std.RealPudCollection.iterator* result)
	{
		ConstructIterator(result, *(RealPUD**)((byte*)self + 4));
		return result;
	}

	public static std.RealPudCollection.iterator* End(std.RealPudCollection* self, std.RealPudCollection.iterator* result)
	{
		ConstructIterator(result, *(RealPUD**)((byte*)self + 8));
		return result;
	}

	public static bool Buy(std.RealPudCollection* self, uint _Capacity)
	{
		RealPUD** first = (RealPUD**)((byte*)self + 4);
		*first = null;
		*(RealPUD**)((byte*)self + 8) = null;
		*(RealPUD**)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.RealPudObjectAllocator*)self, _Capacity);
			*(RealPUD**)((byte*)self + 8) = *first;
			*(RealPUD**)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void Tidy(std.RealPudCollection* self)
	{
		// Each RealPUD is destroyed in place through DestroyObject, which calls DeletingDestroy
		// with flags 0. That frees the PUD's own entry vector but not the PUD itself, because the
		// whole array is released once by Deallocate.
		RealPUD* first = *(RealPUD**)((byte*)self + 4);
		if (first != null)
		{
			DestroyRange(self, first, *(RealPUD**)((byte*)self + 8));
			Deallocate((std.RealPudObjectAllocator*)self, first, (uint)(*(RealPUD**)((byte*)self + 12) - first));
		}
		*(RealPUD**)((byte*)self + 4) = null;
		*(RealPUD**)((byte*)self + 8) = null;
		*(RealPUD**)((byte*)self + 12) = null;
	}

	public static RealPUD* FillElements(std.RealPudCollection* self, RealPUD* _Ptr, uint _Count, RealPUD* _Val)
	{
		UninitializedFill(_Ptr, _Count, _Val, (std.RealPudObjectAllocator*)self);
		return _Ptr + _Count;
	}

	public static std.RealPudCollectionValue* ConstructVectorValue(std.RealPudCollectionValue* self, std.RealPudObjectAllocator* _Al)
	{
		ConstructAllocator((std.RealPudObjectAllocator*)self, _Al);
		return self;
	}

	public static std.RealPudObjectAllocator* ConstructAllocator(std.RealPudObjectAllocator* self)
	{
		return self;
	}

	// ---- list of real bounds ----

	public static RealBoundNode** NextNode(RealBoundNode* _Pnode)
	{
		return (RealBoundNode**)_Pnode;
	}

	public static RealBoundNode** PreviousNode(RealBoundNode* _Pnode)
	{
		return (RealBoundNode**)((byte*)_Pnode + 4);
	}

	public static void Tidy(std.RealBoundList* self)
	{
		RealBoundNode** head = (RealBoundNode**)((byte*)self + 4);
		EraseAll(self);
		DestroyElement((std.RealBoundNodePointerAllocator*)((byte*)self + 1), NextNode(*head));
		DestroyElement((std.RealBoundNodePointerAllocator*)((byte*)self + 1), PreviousNode(*head));
		Deallocate((std.RealBoundNodeAllocator*)self, *head, 1u);
		*head = null;
	}

	public static std.RealBoundAllocator* ConstructAllocator(std.RealBoundAllocator* self)
	{
		return self;
	}

	public static void Deallocate(std.RealBoundNodeAllocator* self, RealBoundNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static void DestroyElement(std.RealBoundNodeAllocator* self, RealBoundNode* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.RealBoundList.iterator* ConstructIterator(std.RealBoundList.iterator* self, RealBoundNode* _Pnode)
	{
		ConstructIterator((std.RealBoundList.const_iterator*)self, _Pnode);
		return self;
	}

	public static RealBound* Dereference(std.RealBoundList.iterator* self)
	{
		return Dereference((std.RealBoundList.const_iterator*)self);
	}

	public static std.RealBoundList.iterator* Increment(std.RealBoundList.iterator* self)
	{
		Increment((std.RealBoundList.const_iterator*)self);
		return self;
	}

	public static std.RealBoundList.iterator* Decrement(std.RealBoundList.iterator* self)
	{
		Decrement((std.RealBoundList.const_iterator*)self);
		return self;
	}

	public static std.RealBoundList.const_iterator* ConstructIterator(std.RealBoundList.const_iterator* self)
	{
		*(RealBoundNode**)self = null;
		return self;
	}

	public static bool IteratorsEqual(std.RealBoundList.const_iterator* self, std.RealBoundList.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static RealBoundNode* GetNode(std.RealBoundList.const_iterator* self)
	{
		return *(RealBoundNode**)self;
	}

	public static IntegerPudEntry* Dereference(std.IntegerPudVector.iterator* self)
	{
		return Dereference((std.IntegerPudVector.const_iterator*)self);
	}

	public static Entity** Dereference(std.EntityVector.iterator* self)
	{
		return Dereference((std.EntityVector.const_iterator*)self);
	}

	public static RealPUD* Dereference(std.RealPudCollection.iterator* self)
	{
		return Dereference((std.RealPudCollection.const_iterator*)self);
	}

	public static uint MaxSize(std.IntegerPudVector* self)
	{
		// The limit for 24-byte integer entries; Buy compares a requested capacity against it
		// before allocating.
		return AllocatorMaxSize((std.IntegerPudAllocator*)self);
	}

	public static IntegerPudEntry* Allocate(std.IntegerPudAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (IntegerPudEntry*)null);
	}

	public static uint MaxSize(std.RealPudVector* self)
	{
		return AllocatorMaxSize((std.RealPudAllocator*)self);
	}

	public static RealPudEntry* Allocate(std.RealPudAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (RealPudEntry*)null);
	}

	public static uint MaxSize(std.EntityVector* self)
	{
		return AllocatorMaxSize((std.EntityAllocator*)self);
	}

	public static std.EntityAllocator* ConstructAllocator(std.EntityAllocator* self, std.EntityAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.EntityAllocator* self, Entity** _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static Entity** Allocate(std.EntityAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (Entity**)null);
	}

	public static void EraseAll(std.IntegerBoundList* self)
	{
		// Detaches the whole chain before freeing it: the head is relinked to itself and the count
		// at offset 8 is set to 0. The old chain is then walked from its first node until it wraps
		// back to the head. Each node's next link is saved before the node is freed, since it
		// cannot be read afterwards.
		IntegerBoundNode* head = *(IntegerBoundNode**)((byte*)self + 4);
		IntegerBoundNode* node = *NextNode(head);
		*NextNode(head) = head;
		*PreviousNode(head) = head;
		*(int*)((byte*)self + 8) = 0;
		while (node != head)
		{
			IntegerBoundNode* next = *NextNode(node);
			DestroyElement((std.IntegerBoundNodeAllocator*)self, node);
			Deallocate((std.IntegerBoundNodeAllocator*)self, node, 1u);
			node = next;
		}
	}

	public static std.IntegerBoundAllocator* ConstructAllocator(std.IntegerBoundAllocator* self, std.IntegerBoundAllocator* other)
	{
		return self;
	}

	public static IntegerBoundNode* Allocate(std.IntegerBoundNodeAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (IntegerBoundNode*)null);
	}

	public static void ConstructElement(std.IntegerBoundNodePointerAllocator* self, IntegerBoundNode** _Ptr, IntegerBoundNode** _Val)
	{
		// Initialises a link slot in place: placement @new yields the slot address, and the
		// pointer value is stored there.
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.IntegerBoundNodePointerAllocator* self, IntegerBoundNode** _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.IntegerBoundList.const_iterator* ConstructIterator(std.IntegerBoundList.const_iterator* self, IntegerBoundNode* _Pnode)
	{
		*(IntegerBoundNode**)self = _Pnode;
		return self;
	}

	public static IntegerBound* Dereference(std.IntegerBoundList.const_iterator* self)
	{
		// Dereferencing yields the address of the value stored 8 bytes into the node.
		return NodeValue(*(IntegerBoundNode**)self);
	}

	/// <summary>
	/// Advancing follows next links around the circular list: from the last element it reaches the
	/// head (End), and from the head it wraps to the first element. Decrement mirrors this, so
	/// decrementing End reaches the last element.
	/// </summary>
	public static std.IntegerBoundList.const_iterator* Increment(std.IntegerBoundList.const_iterator* self)
	{
		*(IntegerBoundNode**)self = *NextNode(*(IntegerBoundNode**)self);
		return self;
	}

	public static std.IntegerBoundList.const_iterator* Decrement(std.IntegerBoundList.const_iterator* self)
	{
		*(IntegerBoundNode**)self = *PreviousNode(*(IntegerBoundNode**)self);
		return self;
	}

	/// <summary>
	/// Adds _Off whole entries (32 bytes each) to the element pointer; a negative offset moves
	/// back.
	/// </summary>
	public static std.RealPudVector.iterator* AddOffset(std.RealPudVector.iterator* self, int _Off)
	{
		*(RealPudEntry**)self = *(RealPudEntry**)self + _Off;
		return self;
	}

	public static std.RealPudVector.const_iterator* ConstructIterator(std.RealPudVector.const_iterator* self, RealPudEntry* _Ptr)
	{
		*(RealPudEntry**)self = _Ptr;
		return self;
	}

	public static uint MaxSize(std.RealPudCollection* self)
	{
		return AllocatorMaxSize((std.RealPudObjectAllocator*)self);
	}

	public static void DestroyRange(std.RealPudCollection* self, RealPUD* _First, RealPUD* _Last)
	{
		DestroyRange(_First, _Last, (std.RealPudObjectAllocator*)self);
	}

	public static std.RealPudObjectAllocator* ConstructAllocator(std.RealPudObjectAllocator* self, std.RealPudObjectAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.RealPudObjectAllocator* self, RealPUD* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static RealPUD* Allocate(std.RealPudObjectAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (RealPUD*)null);
	}

	public static void EraseAll(std.RealBoundList* self)
	{
		// Same detach-then-free sequence as the integer bound list.
		RealBoundNode* head = *(RealBoundNode**)((byte*)self + 4);
		RealBoundNode* node = *NextNode(head);
		*NextNode(head) = head;
		*PreviousNode(head) = head;
		*(int*)((byte*)self + 8) = 0;
		while (node != head)
		{
			RealBoundNode* next = *NextNode(node);
			DestroyElement((std.RealBoundNodeAllocator*)self, node);
			Deallocate((std.RealBoundNodeAllocator*)self, node, 1u);
			node = next;
		}
	}

	public static std.RealBoundAllocator* ConstructAllocator(std.RealBoundAllocator* self, std.RealBoundAllocator* other)
	{
		return self;
	}

	public static RealBoundNode* Allocate(std.RealBoundNodeAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (RealBoundNode*)null);
	}

	public static void ConstructElement(std.RealBoundNodePointerAllocator* self, RealBoundNode** _Ptr, RealBoundNode** _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.RealBoundNodePointerAllocator* self, RealBoundNode** _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.RealBoundList.const_iterator* ConstructIterator(std.RealBoundList.const_iterator* self, RealBoundNode* _Pnode)
	{
		*(RealBoundNode**)self = _Pnode;
		return self;
	}

	public static RealBound* Dereference(std.RealBoundList.const_iterator* self)
	{
		return NodeValue(*(RealBoundNode**)self);
	}

	public static std.RealBoundList.const_iterator* Increment(std.RealBoundList.const_iterator* self)
	{
		*(RealBoundNode**)self = *NextNode(*(RealBoundNode**)self);
		return self;
	}

	public static std.RealBoundList.const_iterator* Decrement(std.RealBoundList.const_iterator* self)
	{
		*(RealBoundNode**)self = *PreviousNode(*(RealBoundNode**)self);
		return self;
	}

	public static std.IntegerPudVector.const_iterator* ConstructIterator(std.IntegerPudVector.const_iterator* self, IntegerPudEntry* _Ptr)
	{
		*(IntegerPudEntry**)self = _Ptr;
		return self;
	}

	public static IntegerPudEntry* Dereference(std.IntegerPudVector.const_iterator* self)
	{
		return *(IntegerPudEntry**)self;
	}

	public static std.IntegerPudVector.iterator* ConstructIterator(std.IntegerPudVector.iterator* self, IntegerPudEntry* _Ptr)
	{
		ConstructIterator((std.IntegerPudVector.const_iterator*)self, _Ptr);
		return self;
	}

	public static std.IntegerPudVector.iterator* AddOffset(std.IntegerPudVector.iterator* self, int _Off)
	{
		*(IntegerPudEntry**)self = *(IntegerPudEntry**)self + _Off;
		return self;
	}

	public static std.EntityVector.iterator* ConstructIterator(std.EntityVector.iterator* self, Entity** _Ptr)
	{
		ConstructIterator((std.EntityVector.const_iterator*)self, _Ptr);
		return self;
	}

	public static std.EntityVector.iterator* AddOffset(std.EntityVector.iterator* self, int _Off)
	{
		*(Entity***)self = *(Entity***)self + _Off;
		return self;
	}

	public static Entity** Dereference(std.EntityVector.const_iterator* self)
	{
		return *(Entity***)self;
	}

	public static std.RealPudCollection.iterator* ConstructIterator(std.RealPudCollection.iterator* self, RealPUD* _Ptr)
	{
		ConstructIterator((std.RealPudCollection.const_iterator*)self, _Ptr);
		return self;
	}

	public static std.RealPudCollection.iterator* AddOffset(std.RealPudCollection.iterator* self, int _Off)
	{
		*(RealPUD**)self = *(RealPUD**)self + _Off;
		return self;
	}

	public static RealPUD* Dereference(std.RealPudCollection.const_iterator* self)
	{
		return *(RealPUD**)self;
	}

	public static uint AllocatorMaxSize(std.IntegerPudAllocator* self)
	{
		// 178956970 is 4294967295 / 24 rounded down, 24 being the byte size AllocateElements
		// multiplies by for these entries. Once Buy has checked this limit, _Count * 24 cannot
		// overflow a uint.
		uint max = 178956970u;
		return 0u < max ? max : 1u;
	}

	public static uint AllocatorMaxSize(std.RealPudAllocator* self)
	{
		// 134217727 is 4294967295 / 32 rounded down, matching the 32-byte real entry.
		uint max = 134217727u;
		return 0u < max ? max : 1u;
	}

	public static uint AllocatorMaxSize(std.EntityAllocator* self)
	{
		// 1073741823 is 4294967295 / 4, one 4-byte pointer per element.
		uint max = 1073741823u;
		return 0u < max ? max : 1u;
	}

	public static IntegerBound* NodeValue(IntegerBoundNode* _Pnode)
	{
		return (IntegerBound*)((byte*)_Pnode + 8);
	}

	public static uint MaxSize(std.IntegerBoundList* self)
	{
		// The bound allocator is viewed at offset 2 of the list; since it is stateless, only its
		// type matters for the limit.
		return AllocatorMaxSize((std.IntegerBoundAllocator*)((byte*)self + 2));
	}

	public static std.IntegerBoundListNodes* ConstructListNodes(std.IntegerBoundListNodes* self, std.IntegerBoundAllocator* _Al)
	{
		ConstructAllocator((std.IntegerBoundNodeAllocator*)self, _Al);
		return self;
	}

	public static int Distance(std.RealPudVector.const_iterator* self, std.RealPudVector.const_iterator* _Right)
	{
		// Element distance is the 32-bit address difference divided by the element size, here a
		// shift by 5 for 32-byte entries, so two addresses 64 bytes apart are 2 entries apart. The
		// other Distance overloads divide by 24, 4, 20 or 16 in the same way.
		return (*(int*)self - *(int*)_Right) >> 5;
	}

	public static uint AllocatorMaxSize(std.RealPudObjectAllocator* self)
	{
		// 214748364 is 4294967295 / 20 rounded down, matching the 20-byte RealPUD.
		uint max = 214748364u;
		return 0u < max ? max : 1u;
	}

	public static RealBound* NodeValue(RealBoundNode* _Pnode)
	{
		return (RealBound*)((byte*)_Pnode + 8);
	}

	public static uint MaxSize(std.RealBoundList* self)
	{
		return AllocatorMaxSize((std.RealBoundAllocator*)((byte*)self + 2));
	}

	public static std.RealBoundListNodes* ConstructListNodes(std.RealBoundListNodes* self, std.RealBoundAllocator* _Al)
	{
		ConstructAllocator((std.RealBoundNodeAllocator*)self, _Al);
		return self;
	}

	public static int Distance(std.IntegerPudVector.const_iterator* self, std.IntegerPudVector.const_iterator* _Right)
	{
		return (*(int*)self - *(int*)_Right) / 24;
	}

	public static std.EntityVector.const_iterator* ConstructIterator(std.EntityVector.const_iterator* self, Entity** _Ptr)
	{
		*(Entity***)self = _Ptr;
		return self;
	}

	public static int Distance(std.EntityVector.const_iterator* self, std.EntityVector.const_iterator* _Right)
	{
		return (*(int*)self - *(int*)_Right) >> 2;
	}

	public static std.RealPudCollection.const_iterator* ConstructIterator(std.RealPudCollection.const_iterator* self, RealPUD* _Ptr)
	{
		*(RealPUD**)self = _Ptr;
		return self;
	}

	public static int Distance(std.RealPudCollection.const_iterator* self, std.RealPudCollection.const_iterator* _Right)
	{
		return (*(int*)self - *(int*)_Right) / 20;
	}

	public static uint AllocatorMaxSize(std.IntegerBoundAllocator* self)
	{
		uint max = 268435455u;
		return 0u < max ? max : 1u;
	}

	public static uint AllocatorMaxSize(std.RealBoundAllocator* self)
	{
		uint max = 268435455u;
		return 0u < max ? max : 1u;
	}

	public static double IntegerPower(double _X, int _Y)
	{
		// Square-and-multiply on |_Y|: each set bit of the exponent multiplies result by the
		// current power of _X, which is squared after every bit. For 3^5 (binary 101): result
		// becomes 3, _X squares to 9, the zero bit is skipped while _X squares to 81, and the last
		// bit gives 243. A negative _Y inverts at the end, so 2^-3 = 1/8, and _Y = 0 returns 1
		// even for _X = 0. For int.MinValue, -_Y wraps back to int.MinValue, whose uint cast
		// 2147483648 is still the right magnitude.
		uint exponent = _Y >= 0 ? (uint)_Y : (uint)(-_Y);
		double result = 1d;
		while (true)
		{
			if ((exponent & 1u) != 0u)
				result = result * _X;
			exponent = exponent >> 1;
			if (exponent == 0u)
				return _Y < 0 ? 1d / result : result;
			_X = _X * _X;
		}
	}

	// ---- element storage helpers ----

	public static IntegerPudEntry* CopyIntoStorage(std.IntegerPudVector* self, std.IntegerPudVector.const_iterator _First, std.IntegerPudVector.const_iterator _Last, IntegerPudEntry* _Ptr)
	{
		// The CopyIntoStorage overloads copy-construct [_First, _Last) into raw storage at _Ptr
		// and return the address past the last copy, which vector Assign stores as its new last.
		return UninitializedCopy(_First, _Last, _Ptr, (std.IntegerPudAllocator*)self);
	}

	public static IntegerPudEntry* CopyIntoStorage(std.IntegerPudVector* self, IntegerPudEntry* _First, IntegerPudEntry* _Last, IntegerPudEntry* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.IntegerPudAllocator*)self);
	}

	public static RealPudEntry* CopyIntoStorage(std.RealPudVector* self, std.RealPudVector.const_iterator _First, std.RealPudVector.const_iterator _Last, RealPudEntry* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.RealPudAllocator*)self);
	}

	public static RealPudEntry* CopyIntoStorage(std.RealPudVector* self, RealPudEntry* _First, RealPudEntry* _Last, RealPudEntry* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.RealPudAllocator*)self);
	}

	public static void DestroyRange(Entity** _First, Entity** _Last, std.EntityAllocator* _Al)
	{
		// IteratorCategory picks the tag type that selects an overload. Entity pointers get the
		// scalar tag, whose DestroyRange does nothing and whose copies are plain memmove calls;
		// class elements get the non-scalar tag with per-element loops.
		std._Scalar_ptr_iterator_tag tag = IteratorCategory(_First, _Last);
		DestroyRange(_First, _Last, _Al, tag);
	}

	public static void UninitializedFill(Entity** _First, uint _Count, Entity** _Val, std.EntityAllocator* _Al)
	{
		std._Scalar_ptr_iterator_tag tag = IteratorCategory(_First, _First);
		UninitializedFill(_First, _Count, _Val, _Al, tag);
	}

	public static void DestroyObject(IntegerBoundNode* _Ptr)
	{
	}

	public static void DestroyObject(RealBoundNode* _Ptr)
	{
	}

	public static IntegerPudEntry* AllocateElements(uint _Count, IntegerPudEntry* hint)
	{
		// Allocates count * 24 bytes with native @new and constructs nothing; callers construct
		// the elements in place afterwards.
		return (IntegerPudEntry*)@new(_Count * 24u);
	}

	public static RealPudEntry* AllocateElements(uint _Count, RealPudEntry* hint)
	{
		return (RealPudEntry*)@new(_Count * 32u);
	}

	public static Entity** CopyIntoStorage(std.EntityVector* self, Entity** _First, Entity** _Last, Entity** _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.EntityAllocator*)self);
	}

	public static void Fill(Entity** _First, Entity** _Last, Entity** _Val)
	{
		for (; _First != _Last; _First++)
			*_First = *_Val;
	}

	/// <summary>
	/// Copies [_First, _Last) so that the copy ends just before _Dest, and returns the start of the
	/// copied block.
	/// </summary>
	public static Entity** CopyBackward(Entity** _First, Entity** _Last, Entity** _Dest)
	{
		std._Scalar_ptr_iterator_tag tag = IteratorCategory(_First, _Dest);
		return CopyBackward(_First, _Last, _Dest, tag);
	}

	public static Entity** AllocateElements(uint _Count, Entity** hint)
	{
		return (Entity**)@new(_Count * 4u);
	}

	public static std.IntegerBoundNodePointerAllocator* ConstructAllocator(std.IntegerBoundNodePointerAllocator* self, std.IntegerBoundAllocator* other)
	{
		return self;
	}

	public static IntegerBoundNode* AllocateElements(uint _Count, IntegerBoundNode* hint)
	{
		return (IntegerBoundNode*)@new(_Count * 24u);
	}

	public static void ConstructObject(IntegerBoundNode** _Ptr, IntegerBoundNode** _Val)
	{
		// Placement @new returns _Ptr itself, so the null test only guards a null target slot.
		IntegerBoundNode** place = (IntegerBoundNode**)@new(4u, _Ptr);
		if (place != null)
			*place = *_Val;
	}

	public static void DestroyObject(IntegerBoundNode** _Ptr)
	{
	}

	public static RealPUD* CopyIntoStorage(std.RealPudCollection* self, RealPUD* _First, RealPUD* _Last, RealPUD* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.RealPudObjectAllocator*)self);
	}

	public static void Fill(RealPUD* _First, RealPUD* _Last, RealPUD* _Val)
	{
		// Assigns rather than constructs, so every target must already be a live RealPUD.
		for (; _First != _Last; _First++)
			Assign(_First, _Val);
	}

	public static RealPUD* AllocateElements(uint _Count, RealPUD* hint)
	{
		// 20 bytes per RealPUD: the 16-byte vector header followed by the flag at offset 16.
		return (RealPUD*)@new(_Count * 20u);
	}

	public static std.RealBoundNodePointerAllocator* ConstructAllocator(std.RealBoundNodePointerAllocator* self, std.RealBoundAllocator* other)
	{
		return self;
	}

	public static RealBoundNode* AllocateElements(uint _Count, RealBoundNode* hint)
	{
		return (RealBoundNode*)@new(_Count * 24u);
	}

	public static void ConstructObject(RealBoundNode** _Ptr, RealBoundNode** _Val)
	{
		RealBoundNode** place = (RealBoundNode**)@new(4u, _Ptr);
		if (place != null)
			*place = *_Val;
	}

	public static void DestroyObject(RealBoundNode** _Ptr)
	{
	}

	public static std.IntegerBoundNodeAllocator* ConstructAllocator(std.IntegerBoundNodeAllocator* self, std.IntegerBoundAllocator* other)
	{
		return self;
	}

	public static std.RealBoundNodeAllocator* ConstructAllocator(std.RealBoundNodeAllocator* self, std.RealBoundAllocator* other)
	{
		return self;
	}

	public static bool IsEmpty(std.IntegerBoundList* self)
	{
		// The element count is kept at offset 8 of the list header, so an emptiness check needs no
		// walk.
		return *(int*)((byte*)self + 8) == 0;
	}

	public static bool IsEmpty(std.RealBoundList* self)
	{
		return *(int*)((byte*)self + 8) == 0;
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(IntegerPudEntry** first, IntegerPudEntry** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(RealPudEntry** first, RealPudEntry** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static void DestroyRange(IntegerPudEntry* _First, IntegerPudEntry* _Last, std.IntegerPudAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		for (; _First != _Last; _First++)
			DestroyElement(_Al, _First);
	}

	public static void DestroyRange(RealPudEntry* _First, RealPudEntry* _Last, std.RealPudAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		for (; _First != _Last; _First++)
			DestroyElement(_Al, _First);
	}

	public static std._Scalar_ptr_iterator_tag IteratorCategory(Entity** first, Entity** second)
	{
		return new std._Scalar_ptr_iterator_tag();
	}

	public static void DestroyRange(Entity** _First, Entity** _Last, std.EntityAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	public static void UninitializedFill(Entity** _First, uint _Count, Entity** _Val, std.EntityAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
		FillCount(_First, _Count, _Val);
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(RealPUD** first, RealPUD** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static Entity** UninitializedCopy(Entity** _First, Entity** _Last, Entity** _Dest, std.EntityAllocator* _Al)
	{
		std._Scalar_ptr_iterator_tag tag = IteratorCategory(_First, _Dest);
		return UninitializedCopy(_First, _Last, _Dest, _Al, tag);
	}

	public static Entity** CopyBackward(Entity** _First, Entity** _Last, Entity** _Dest, std._Scalar_ptr_iterator_tag tag)
	{
		// Moves count pointers into the block that ends at _Dest: copying 3 pointers with _Dest at
		// slot 7 fills slots 4 to 6 and returns slot 4. memmove keeps this correct when the two
		// ranges overlap within one array.
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		return (Entity**)memmove((byte*)_Dest - count * 4, _First, (uint)(count * 4));
	}

	public static void DestroyRange(RealPUD* _First, RealPUD* _Last, std.RealPudObjectAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		for (; _First != _Last; _First++)
			DestroyElement(_Al, _First);
	}

	public static RealPUD* CopyBackward(RealPUD* _First, RealPUD* _Last, RealPUD* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		// Copies from the back, so shifting a block right within one array never overwrites a
		// source before it is read; returns the start of the destination block.
		while (_First != _Last)
		{
			_Last--;
			_Dest--;
			Assign(_Dest, _Last);
		}
		return _Dest;
	}

	public static bool AllocatorsEqual(std.IntegerBoundAllocator* first, std.IntegerBoundAllocator* second)
	{
		// Allocators are stateless, so any two compare equal.
		return true;
	}

	public static void Swap(IntegerBoundNode** _Left, IntegerBoundNode** _Right)
	{
		IntegerBoundNode* temporary = *_Left;
		*_Left = *_Right;
		*_Right = temporary;
	}

	public static void Swap(uint* _Left, uint* _Right)
	{
		uint temporary = *_Left;
		*_Left = *_Right;
		*_Right = temporary;
	}

	public static bool AllocatorsEqual(std.RealBoundAllocator* first, std.RealBoundAllocator* second)
	{
		return true;
	}

	public static void Swap(RealBoundNode** _Left, RealBoundNode** _Right)
	{
		RealBoundNode* temporary = *_Left;
		*_Left = *_Right;
		*_Right = temporary;
	}

	public static void ConstructElement(std.IntegerPudAllocator* self, IntegerPudEntry* _Ptr, IntegerPudEntry* _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.IntegerPudAllocator* self, IntegerPudEntry* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static void ConstructElement(std.RealPudAllocator* self, RealPudEntry* _Ptr, RealPudEntry* _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.RealPudAllocator* self, RealPudEntry* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static void ConstructElement(std.RealPudObjectAllocator* self, RealPUD* _Ptr, RealPUD* _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.RealPudObjectAllocator* self, RealPUD* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.IntegerPudVector.const_iterator* first, IntegerPudEntry** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.RealPudVector.const_iterator* first, RealPudEntry** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static void FillCount(Entity** _First, uint _Count, Entity** _Val)
	{
		// Writes the same pointer value into _Count consecutive slots.
		for (; 0u < _Count; _Count--, _First++)
			*_First = *_Val;
	}

	public static Entity** UninitializedCopy(Entity** _First, Entity** _Last, Entity** _Dest, std.EntityAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
		// Raw copy of (last - first) / 4 pointers, returning the slot after the last one copied.
		uint count = (uint)(((byte*)_Last - (byte*)_First) >> 2);
		return (Entity**)((byte*)memmove(_Dest, _First, count * 4u) + count * 4u);
	}

	public static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* self, std.IntegerBoundList.iterator* iterator)
	{
		return self;
	}

	public static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* self, std.RealBoundList.iterator* iterator)
	{
		return self;
	}

	public static void DestroyObject(IntegerPudEntry* _Ptr)
	{
	}

	public static void DestroyObject(RealPudEntry* _Ptr)
	{
	}

	public static void DestroyObject(RealPUD* _Ptr)
	{
		// Destroys the PUD's contents in place with flags 0, leaving the memory that holds the PUD
		// for its owner to release.
		DeletingDestroy(_Ptr, 0u);
	}

	public static void* DeletingDestroy(RealPUD* self, uint flags)
	{
		// Runs the destructor, then frees the object's own memory only when bit 0 of flags is set.
		// The returned pointer is self either way, so a caller that set bit 0 must not use it
		// again.
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static std.RealPudVector.const_iterator* Increment(std.RealPudVector.const_iterator* self)
	{
		*(RealPudEntry**)self = *(RealPudEntry**)self + 1;
		return self;
	}

	public static std.IntegerPudVector.const_iterator* Increment(std.IntegerPudVector.const_iterator* self)
	{
		*(IntegerPudEntry**)self = *(IntegerPudEntry**)self + 1;
		return self;
	}

	public static bool IteratorsDiffer(std.IntegerPudVector.const_iterator* self, std.IntegerPudVector.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static bool IteratorsEqual(std.IntegerPudVector.const_iterator* self, std.IntegerPudVector.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static void* DeletingDestroy(IntegerPUD* self, uint flags)
	{
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	// ---- piecewise-linear functions ----

	public static CertainPLFunction* Construct(CertainPLFunction* self)
	{
		// A CertainPLFunction is a vector of 16-byte points, with x at offset 0 and y at offset 8.
		Construct((std.PointVector*)self);
		return self;
	}

	public static double GetX(CertainPLFunction* self, int index)
	{
		return *(double*)At((std.PointVector*)self, (uint)index);
	}

	public static double GetY(CertainPLFunction* self, int index)
	{
		return *(double*)((byte*)At((std.PointVector*)self, (uint)index) + 8);
	}

	public static double Evaluate(CertainPLFunction* self, double x)
	{
		// Values outside the x range clamp to the y value at the nearer end; inside, the
		// bracketing segment is found by binary search. The points must be sorted by ascending x
		// and there must be at least one; with a single point, every x returns its y.
		int last = (int)Size((std.PointVector*)self) - 1;
		if (x <= GetX(self, 0))
			return GetY(self, 0);
		if (x >= GetX(self, last))
			return GetY(self, last);
		return Evaluate(self, x, 0, last);
	}

	public static double Evaluate(CertainPLFunction* self, double x, int n1, int n2)
	{
		// Binary search over indices n1..n2 with x kept between their x values: the range is
		// halved until the indices are adjacent, then the value is interpolated linearly. With
		// points (0, 0), (2, 4), (4, 0) and x = 3, the middle index 1 has x 2 <= 3, so the pair
		// (1, 2) gives 4 + (3 - 2) * (0 - 4) / (4 - 2) = 2.
		if (n2 == n1 + 1)
		{
			double x1 = GetX(self, n1);
			double x2 = GetX(self, n2);
			double y1 = GetY(self, n1);
			double y2 = GetY(self, n2);
			return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
		}
		int middle = (n2 + n1) / 2;
		if (x < GetX(self, middle))
			return Evaluate(self, x, n1, middle);
		return Evaluate(self, x, middle, n2);
	}

	public static void Destroy(CertainPLFunction* self)
	{
		Destroy((std.PointVector*)self);
	}

	public static void Destroy(std.PointMap* self)
	{
		Destroy((std.PointTree*)self);
	}

	public static CertainPLFunction* Construct(CertainPLFunction* self, CertainPLFunction* other)
	{
		Construct((std.PointVector*)self, (std.PointVector*)other);
		return self;
	}

	public static yUncertainPLFunction* Construct(yUncertainPLFunction* self)
	{
		// A yUncertainPLFunction is a map from double keys to RealPUD values.
		Construct((std.RealPudMap*)self);
		return self;
	}

	public static void Destroy(std.RealPudMap* self)
	{
		Destroy((std.RealPudTree*)self);
	}

	public static void Destroy(yUncertainPLFunction* self)
	{
		Destroy((std.RealPudMap*)self);
	}

	public static yUncertainPLFunction* Construct(yUncertainPLFunction* self, yUncertainPLFunction* other)
	{
		Construct((std.RealPudMap*)self, (std.RealPudMap*)other);
		return self;
	}

	public static std.RealPudMap* Construct(std.RealPudMap* self, std.RealPudMap* other)
	{
		Construct((std.RealPudTree*)self, (std.RealPudTree*)other);
		return self;
	}

	public static void Destroy(std.UncertainPoint* self)
	{
		// An uncertain point is an x double at offset 0 followed by a yUncertainPLFunction at
		// offset 8, 24 bytes in all.
		Destroy((yUncertainPLFunction*)((byte*)self + 8));
	}

	public static int PointCount(UncertainPLFunction* self)
	{
		return (int)Size((std.UncertainPointVector*)self);
	}

	public static double GetX(UncertainPLFunction* self, int index)
	{
		return *(double*)At((std.UncertainPointVector*)self, (uint)index);
	}

	public static yUncertainPLFunction* GetFunction(UncertainPLFunction* self, yUncertainPLFunction* result, int index)
	{
		// Copy-constructs the point's function into result, so the caller gets an independent map
		// and must destroy it.
		Construct(result, (yUncertainPLFunction*)((byte*)At((std.UncertainPointVector*)self, (uint)index) + 8));
		return result;
	}

	public static CertainPLFunction* Assign(CertainPLFunction* self, CertainPLFunction* other)
	{
		Assign((std.PointVector*)self, (std.PointVector*)other);
		return self;
	}

	// ---- vector of points ----

	public static void Destroy(std.PointVector* self)
	{
		Tidy(self);
	}

	public static std.PointVector* Assign(std.PointVector* self, std.PointVector* _Right)
	{
		// Point vector assignment follows the same four cases as the entry vectors, over 16-byte
		// points.
		std.Point** first = (std.Point**)((byte*)self + 4);
		std.Point** last = (std.Point**)((byte*)self + 8);
		std.Point** end = (std.Point**)((byte*)self + 12);
		std.Point** rightFirst = (std.Point**)((byte*)_Right + 4);
		std.Point** rightLast = (std.Point**)((byte*)_Right + 8);
		if (self != _Right)
		{
			if (Size(_Right) == 0u)
				Clear(self);
			else if (Size(_Right) <= Size(self))
			{
				std.Point* copied = Copy(*rightFirst, *rightLast, *first);
				DestroyRange(self, copied, *last);
				*last = *first + Size(_Right);
			}
			else if (Size(_Right) <= Capacity(self))
			{
				std.Point* middle = *rightFirst + Size(self);
				Copy(*rightFirst, middle, *first);
				*last = CopyIntoStorage(self, middle, *rightLast, *last);
			}
			else
			{
				if (*first != null)
				{
					DestroyRange(self, *first, *last);
					Deallocate((std.PointAllocator*)self, *first, (uint)(*end - *first));
				}
				if (Buy(self, Size(_Right)))
					*last = CopyIntoStorage(self, *rightFirst, *rightLast, *first);
			}
		}
		return self;
	}

	public static uint Size(std.PointVector* self)
	{
		std.Point* first = *(std.Point**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(std.Point**)((byte*)self + 8) - first);
	}

	// ---- map from values to real distributions ----

	public static void Destroy(std.RealPudTree* self)
	{
		Tidy(self);
	}

	public static std.RealPudTree.iterator* Begin(std.RealPudTree* self, std.RealPudTree.iterator* result)
	{
		// Tree header: the head node pointer at offset 4 and the element count at 8. The head's
		// left link is the leftmost node, the one with the smallest key, so Begin starts there;
		// End is the head.
		ConstructIterator(result, *LeftmostNode(self));
		return result;
	}

	public static std.RealPudTree.iterator* End(std.RealPudTree* self, std.RealPudTree.iterator* result)
	{
		ConstructIterator(result, *(RealPudNode**)((byte*)self + 4));
		return result;
	}

	public static uint Size(std.RealPudTree* self)
	{
		return *(uint*)((byte*)self + 8);
	}

	public static std.UncertainPointVector.iterator* Begin(std.UncertainPointVector* self, std.UncertainPointVector.iterator* result)
	{
		ConstructIterator(result, *(std.UncertainPoint**)((byte*)self + 4));
		return result;
	}

	public static std.UncertainPointVector.iterator* End(std.UncertainPointVector* self, std.UncertainPointVector.iterator* result)
	{
		ConstructIterator(result, *(std.UncertainPoint**)((byte*)self + 8));
		return result;
	}

	public static uint Size(std.UncertainPointVector* self)
	{
		std.UncertainPoint* first = *(std.UncertainPoint**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(std.UncertainPoint**)((byte*)self + 8) - first);
	}

	public static std.Point* Construct(std.Point* self, double* _Val1, double* _Val2)
	{
		*(double*)self = *_Val1;
		*(double*)((byte*)self + 8) = *_Val2;
		return self;
	}

	public static void Destroy(std.PointTree* self)
	{
		Tidy(self);
	}

	public static std.PointTree.iterator* Begin(std.PointTree* self, std.PointTree.iterator* result)
	{
		ConstructIterator(result, *LeftmostNode(self));
		return result;
	}

	public static std.PointTree.iterator* End(std.PointTree* self, std.PointTree.iterator* result)
	{
		ConstructIterator(result, *(PointNode**)((byte*)self + 4));
		return result;
	}

	public static std.PointTree.iterator* ConstructIterator(std.PointTree.iterator* self)
	{
		ConstructIterator((std.PointTree.const_iterator*)self);
		return self;
	}

	public static std.PointMapEntry* PointerTo(std.PointTree.iterator* self)
	{
		return Dereference(self);
	}

	public static bool IteratorsEqual(std.PointTree.const_iterator* self, std.PointTree.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static bool IteratorsDiffer(std.PointTree.const_iterator* self, std.PointTree.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static void Destroy(std.DoubleList* self)
	{
		Tidy(self);
	}

	public static std.DoubleList.iterator* Begin(std.DoubleList* self, std.DoubleList.iterator* result)
	{
		ConstructIterator(result, *NextNode(*(DoubleNode**)((byte*)self + 4)));
		return result;
	}

	public static std.DoubleList.iterator* End(std.DoubleList* self, std.DoubleList.iterator* result)
	{
		ConstructIterator(result, *(DoubleNode**)((byte*)self + 4));
		return result;
	}

	public static std.DoubleList.iterator* ConstructIterator(std.DoubleList.iterator* self)
	{
		ConstructIterator((std.DoubleList.const_iterator*)self);
		return self;
	}

	public static double* Dereference(std.DoubleList.iterator* self)
	{
		return Dereference((std.DoubleList.const_iterator*)self);
	}

	public static bool IteratorsDiffer(std.DoubleList.const_iterator* self, std.DoubleList.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static std.RealPudTree.iterator* ConstructIterator(std.RealPudTree.iterator* self)
	{
		ConstructIterator((std.RealPudTree.const_iterator*)self);
		return self;
	}

	public static std.RealPudMapEntry* Dereference(std.RealPudTree.iterator* self)
	{
		return Dereference((std.RealPudTree.const_iterator*)self);
	}

	public static bool IteratorsEqual(std.RealPudTree.const_iterator* self, std.RealPudTree.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static bool IteratorsDiffer(std.RealPudTree.const_iterator* self, std.RealPudTree.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static std.UncertainPoint* Construct(std.UncertainPoint* self, double* _Val1, yUncertainPLFunction* _Val2)
	{
		*(double*)self = *_Val1;
		Construct((yUncertainPLFunction*)((byte*)self + 8), _Val2);
		return self;
	}

	public static std.UncertainPointVector.iterator* ConstructIterator(std.UncertainPointVector.iterator* self)
	{
		ConstructIterator((std.UncertainPointVector.const_iterator*)self);
		return self;
	}

	public static std.UncertainPoint* PointerTo(std.UncertainPointVector.iterator* self)
	{
		return Dereference(self);
	}

	public static bool IteratorsEqual(std.UncertainPointVector.const_iterator* self, std.UncertainPointVector.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static bool IteratorsDiffer(std.UncertainPointVector.const_iterator* self, std.UncertainPointVector.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static void Destroy(std.RealPudMapEntry* self)
	{
		// Map entry layout: the double key at offset 0 and the RealPUD value at offset 8; only the
		// value needs destruction.
		Destroy((RealPUD*)((byte*)self + 8));
	}

	public static uint Capacity(std.PointVector* self)
	{
		std.Point* first = *(std.Point**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(std.Point**)((byte*)self + 12) - first);
	}

	public static std.PointVector.const_iterator* Begin(std.PointVector* self, std.PointVector.const_iterator* result)
	{
		ConstructIterator(result, *(std.Point**)((byte*)self + 4));
		return result;
	}

	public static std.PointVector.iterator* End(std.PointVector* self, std.PointVector.iterator* result)
	{
		ConstructIterator(result, *(std.Point**)((byte*)self + 8));
		return result;
	}

	public static std.PointVector.const_iterator* End(std.PointVector* self, std.PointVector.const_iterator* result)
	{
		ConstructIterator(result, *(std.Point**)((byte*)self + 8));
		return result;
	}

	public static void Clear(std.PointVector* self)
	{
		Tidy(self);
	}

	public static bool Buy(std.PointVector* self, uint _Capacity)
	{
		std.Point** first = (std.Point**)((byte*)self + 4);
		*first = null;
		*(std.Point**)((byte*)self + 8) = null;
		*(std.Point**)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.PointAllocator*)self, _Capacity);
			*(std.Point**)((byte*)self + 8) = *first;
			*(std.Point**)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void DestroyRange(std.PointVector* self, std.Point* _First, std.Point* _Last)
	{
		DestroyRange(_First, _Last, (std.PointAllocator*)self);
	}

	public static void Tidy(std.PointVector* self)
	{
		std.Point* first = *(std.Point**)((byte*)self + 4);
		if (first != null)
		{
			DestroyRange(self, first, *(std.Point**)((byte*)self + 8));
			Deallocate((std.PointAllocator*)self, first, (uint)(*(std.Point**)((byte*)self + 12) - first));
		}
		*(std.Point**)((byte*)self + 4) = null;
		*(std.Point**)((byte*)self + 8) = null;
		*(std.Point**)((byte*)self + 12) = null;
	}

	public static std.Point* FillElements(std.PointVector* self, std.Point* _Ptr, uint _Count, std.Point* _Val)
	{
		UninitializedFill(_Ptr, _Count, _Val, (std.PointAllocator*)self);
		return _Ptr + _Count;
	}

	public static std.PointVectorValue* ConstructVectorValue(std.PointVectorValue* self, std.PointAllocator* _Al)
	{
		ConstructAllocator((std.PointAllocator*)self, _Al);
		return self;
	}

	public static std.PointAllocator* ConstructAllocator(std.PointAllocator* self)
	{
		return self;
	}

	public static std.PointAllocator* ConstructAllocator(std.PointAllocator* self, std.PointAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.PointAllocator* self, std.Point* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static double* NodeKey(RealPudNode* _Pnode)
	{
		return EntryKey(NodeValue(_Pnode));
	}

	public static std.RealPudMapAllocator* GetAllocator(std.RealPudTree* self, std.RealPudMapAllocator* result)
	{
		// The allocator is stateless, so nothing is copied into result.
		ConstructAllocator(result, (std.RealPudMapAllocator*)((byte*)self + 3));
		return result;
	}

	public static std.DoubleLess* GetKeyComparer(std.RealPudTree* self, std.DoubleLess* result)
	{
		// DoubleLess has no state, so result is returned untouched.
		return result;
	}

	public static std.RealPudTree.iterator* LowerBound(std.RealPudTree* self, std.RealPudTree.iterator* result, double* _Keyval)
	{
		ConstructIterator(result, LowerBoundNode(self, _Keyval));
		return result;
	}

	public static void CopyTree(std.RealPudTree* self, std.RealPudTree* _Right)
	{
		// Copies _Right's nodes under self's head, sets the count, then rebuilds the head's
		// leftmost and rightmost links from the new root. When the copy is empty, the root is the
		// nil head, so both links point back at the head, as InitializeTree leaves them.
		RealPudNode* head = *(RealPudNode**)((byte*)self + 4);
		*RootNode(self) = CopyTree(self, *ConstRootNode(_Right), head);
		*(uint*)((byte*)self + 8) = Size(_Right);
		if (*IsNil(*RootNode(self)) == 0)
		{
			*LeftmostNode(self) = MinNode(*RootNode(self));
			*RightmostNode(self) = MaxNode(*RootNode(self));
		}
		else
		{
			*LeftmostNode(self) = head;
			*RightmostNode(self) = head;
		}
	}

	public static void InitializeTree(std.RealPudTree* self)
	{
		// An empty tree is a lone head node flagged nil whose parent (root), left (leftmost) and
		// right (rightmost) links all point at itself, with a count of 0. Lookups stop at nil
		// nodes, and End is this head.
		RealPudNode* head = BuyHeadNode(self);
		*(RealPudNode**)((byte*)self + 4) = head;
		*IsNil(head) = 1;
		*RootNode(self) = head;
		*LeftmostNode(self) = head;
		*RightmostNode(self) = head;
		*(int*)((byte*)self + 8) = 0;
	}

	public static RealPudNode** LeftmostNode(std.RealPudTree* self)
	{
		return LeftNode(*(RealPudNode**)((byte*)self + 4));
	}

	public static std.RealPudMapAllocator* ConstructAllocator(std.RealPudMapAllocator* self)
	{
		return self;
	}

	public static std.RealPudMapAllocator* ConstructAllocator(std.RealPudMapAllocator* self, std.RealPudMapAllocator* other)
	{
		return self;
	}

	public static bool KeyLess(std.DoubleLess* self, double* _Left, double* _Right)
	{
		// Strict less-than. NaN keys compare false in both directions, so a NaN key is treated as
		// equal to every key.
		return *_Left < *_Right;
	}

	public static std.DoubleAllocator* ConstructAllocator(std.DoubleAllocator* self)
	{
		return self;
	}

	public static uint Capacity(std.UncertainPointVector* self)
	{
		std.UncertainPoint* first = *(std.UncertainPoint**)((byte*)self + 4);
		if (first == null)
			return 0u;
		return (uint)(*(std.UncertainPoint**)((byte*)self + 12) - first);
	}

	public static std.UncertainPoint* FillElements(std.UncertainPointVector* self, std.UncertainPoint* _Ptr, uint _Count, std.UncertainPoint* _Val)
	{
		UninitializedFill(_Ptr, _Count, _Val, (std.UncertainPointAllocator*)self);
		return _Ptr + _Count;
	}

	// ---- map from values to values ----

	public static double* NodeKey(PointNode* _Pnode)
	{
		return EntryKey(NodeValue(_Pnode));
	}

	public static std.PointTree.iterator* LowerBound(std.PointTree* self, std.PointTree.iterator* result, double* _Keyval)
	{
		ConstructIterator(result, LowerBoundNode(self, _Keyval));
		return result;
	}

	public static PointNode** LeftmostNode(std.PointTree* self)
	{
		return LeftNode(*(PointNode**)((byte*)self + 4));
	}

	public static std.PointMapAllocator* ConstructAllocator(std.PointMapAllocator* self)
	{
		return self;
	}

	public static std.PointTree.iterator* ConstructIterator(std.PointTree.iterator* self, PointNode* _Pnode)
	{
		ConstructIterator((std.PointTree.const_iterator*)self, _Pnode);
		return self;
	}

	public static std.PointMapEntry* Dereference(std.PointTree.iterator* self)
	{
		return Dereference((std.PointTree.const_iterator*)self);
	}

	public static std.PointTree.iterator* Increment(std.PointTree.iterator* self)
	{
		Increment((std.PointTree.const_iterator*)self);
		return self;
	}

	public static std.PointTree.const_iterator* ConstructIterator(std.PointTree.const_iterator* self)
	{
		*(PointNode**)self = null;
		return self;
	}

	public static PointNode* GetNode(std.PointTree.const_iterator* self)
	{
		return *(PointNode**)self;
	}

	public static std.PointMapEntry* Construct(std.PointMapEntry* self, double* _Val1, double* _Val2)
	{
		*(double*)self = *_Val1;
		*(double*)((byte*)self + 8) = *_Val2;
		return self;
	}

	// ---- list of values ----

	public static DoubleNode** NextNode(DoubleNode* _Pnode)
	{
		return (DoubleNode**)_Pnode;
	}

	public static bool IsEmpty(std.DoubleList* self)
	{
		return *(int*)((byte*)self + 8) == 0;
	}

	public static void Tidy(std.DoubleList* self)
	{
		DoubleNode** head = (DoubleNode**)((byte*)self + 4);
		EraseAll(self);
		DestroyElement((std.DoubleNodePointerAllocator*)((byte*)self + 1), NextNode(*head));
		DestroyElement((std.DoubleNodePointerAllocator*)((byte*)self + 1), PreviousNode(*head));
		Deallocate((std.DoubleNodeAllocator*)self, *head, 1u);
		*head = null;
	}

	public static std.DoubleList.iterator* ConstructIterator(std.DoubleList.iterator* self, DoubleNode* _Pnode)
	{
		ConstructIterator((std.DoubleList.const_iterator*)self, _Pnode);
		return self;
	}

	public static std.DoubleList.iterator* Increment(std.DoubleList.iterator* self)
	{
		Increment((std.DoubleList.const_iterator*)self);
		return self;
	}

	public static std.DoubleList.iterator* Decrement(std.DoubleList.iterator* self)
	{
		Decrement((std.DoubleList.const_iterator*)self);
		return self;
	}

	public static std.DoubleList.const_iterator* ConstructIterator(std.DoubleList.const_iterator* self)
	{
		*(DoubleNode**)self = null;
		return self;
	}

	public static double* Dereference(std.DoubleList.const_iterator* self)
	{
		return NodeValue(*(DoubleNode**)self);
	}

	public static bool IteratorsEqual(std.DoubleList.const_iterator* self, std.DoubleList.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static std.RealPudTree.iterator* ConstructIterator(std.RealPudTree.iterator* self, RealPudNode* _Pnode)
	{
		ConstructIterator((std.RealPudTree.const_iterator*)self, _Pnode);
		return self;
	}

	public static std.RealPudTree.iterator* Increment(std.RealPudTree.iterator* self)
	{
		Increment((std.RealPudTree.const_iterator*)self);
		return self;
	}

	public static std.RealPudTree.const_iterator* ConstructIterator(std.RealPudTree.const_iterator* self)
	{
		*(RealPudNode**)self = null;
		return self;
	}

	public static std.RealPudMapEntry* Dereference(std.RealPudTree.const_iterator* self)
	{
		return NodeValue(*(RealPudNode**)self);
	}

	public static RealPudNode* GetNode(std.RealPudTree.const_iterator* self)
	{
		return *(RealPudNode**)self;
	}

	public static std.RealPudMapEntry* Construct(std.RealPudMapEntry* self, double* _Val1, RealPUD* _Val2)
	{
		*(double*)self = *_Val1;
		Construct((RealPUD*)((byte*)self + 8), _Val2);
		return self;
	}

	public static std.UncertainPointVector.iterator* ConstructIterator(std.UncertainPointVector.iterator* self, std.UncertainPoint* _Ptr)
	{
		ConstructIterator((std.UncertainPointVector.const_iterator*)self, _Ptr);
		return self;
	}

	public static std.UncertainPoint* Dereference(std.UncertainPointVector.iterator* self)
	{
		return Dereference((std.UncertainPointVector.const_iterator*)self);
	}

	public static std.UncertainPointVector.iterator* Increment(std.UncertainPointVector.iterator* self)
	{
		*(std.UncertainPoint**)self = *(std.UncertainPoint**)self + 1;
		return self;
	}

	public static std.UncertainPointVector.const_iterator* ConstructIterator(std.UncertainPointVector.const_iterator* self)
	{
		*(std.UncertainPoint**)self = null;
		return self;
	}

	public static std.Point* Dereference(std.PointVector.const_iterator* self)
	{
		return *(std.Point**)self;
	}

	public static std.PointVector.iterator* Begin(std.PointVector* self, std.PointVector.iterator* result)
	{
		ConstructIterator(result, *(std.Point**)((byte*)self + 4));
		return result;
	}

	public static uint MaxSize(std.PointVector* self)
	{
		return AllocatorMaxSize((std.PointAllocator*)self);
	}

	public static std.Point* Allocate(std.PointAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (std.Point*)null);
	}

	public static sbyte* IsNil(RealPudNode* _Pnode)
	{
		// Tree node layout for RealPUD maps: left link at 0, parent at 4, right at 8, the entry
		// from 16, a color byte at 48 and the nil flag at 49, in a 56-byte node.
		return (sbyte*)((byte*)_Pnode + 49);
	}

	public static RealPudNode** LeftNode(RealPudNode* _Pnode)
	{
		return (RealPudNode**)_Pnode;
	}

	public static RealPudNode** ParentNode(RealPudNode* _Pnode)
	{
		return (RealPudNode**)((byte*)_Pnode + 4);
	}

	public static RealPudNode** RightNode(RealPudNode* _Pnode)
	{
		return (RealPudNode**)((byte*)_Pnode + 8);
	}

	public static std.RealPudMapEntry* NodeValue(RealPudNode* _Pnode)
	{
		return (std.RealPudMapEntry*)((byte*)_Pnode + 16);
	}

	public static RealPudNode* LowerBoundNode(std.RealPudTree* self, double* _Keyval)
	{
		// Lower bound walk from the root: a node whose key is not less than the search key becomes
		// the candidate and the search moves left; otherwise it moves right. For keys 1, 3 and 5,
		// searching 4 returns the node with key 5, and searching 6 returns the head, that is End.
		RealPudNode* node = *ConstRootNode(self);
		RealPudNode* bound = *(RealPudNode**)((byte*)self + 4);
		while (*IsNil(node) == 0)
		{
			if (KeyLess((std.DoubleLess*)self, NodeKey(node), _Keyval))
				node = *RightNode(node);
			else
			{
				bound = node;
				node = *LeftNode(node);
			}
		}
		return bound;
	}

	public static RealPudNode* MaxNode(RealPudNode* _Pnode)
	{
		// Follows right links until the right child is nil; the start must be a real node, not
		// nil.
		while (*IsNil(*RightNode(_Pnode)) == 0)
			_Pnode = *RightNode(_Pnode);
		return _Pnode;
	}

	public static RealPudNode* MinNode(RealPudNode* _Pnode)
	{
		while (*IsNil(*LeftNode(_Pnode)) == 0)
			_Pnode = *LeftNode(_Pnode);
		return _Pnode;
	}

	public static RealPudNode** RightmostNode(std.RealPudTree* self)
	{
		return RightNode(*(RealPudNode**)((byte*)self + 4));
	}

	public static RealPudNode** RootNode(std.RealPudTree* self)
	{
		return ParentNode(*(RealPudNode**)((byte*)self + 4));
	}

	public static RealPudNode** ConstRootNode(std.RealPudTree* self)
	{
		return ParentNode(*(RealPudNode**)((byte*)self + 4));
	}

	public static double* EntryKey(std.RealPudMapEntry* _Val)
	{
		return (double*)_Val;
	}

	public static void Deallocate(std.RealPudTreeNodeAllocator* self, RealPudNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static void DestroyElement(std.RealPudTreeNodePointerAllocator* self, RealPudNode** _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.DoubleAllocator* ConstructAllocator(std.DoubleAllocator* self, std.DoubleAllocator* other)
	{
		return self;
	}

	public static sbyte* IsNil(PointNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 33);
	}

	public static PointNode** LeftNode(PointNode* _Pnode)
	{
		return (PointNode**)_Pnode;
	}

	public static PointNode** ParentNode(PointNode* _Pnode)
	{
		return (PointNode**)((byte*)_Pnode + 4);
	}

	public static PointNode** RightNode(PointNode* _Pnode)
	{
		return (PointNode**)((byte*)_Pnode + 8);
	}

	public static std.PointMapEntry* NodeValue(PointNode* _Pnode)
	{
		return (std.PointMapEntry*)((byte*)_Pnode + 16);
	}

	public static uint Size(std.PointTree* self)
	{
		return *(uint*)((byte*)self + 8);
	}

	public static void InitializeTree(std.PointTree* self)
	{
		PointNode* head = BuyHeadNode(self);
		*(PointNode**)((byte*)self + 4) = head;
		*IsNil(head) = 1;
		*RootNode(self) = head;
		*LeftmostNode(self) = head;
		*RightmostNode(self) = head;
		*(int*)((byte*)self + 8) = 0;
	}

	public static PointNode* LowerBoundNode(std.PointTree* self, double* _Keyval)
	{
		PointNode* node = *ConstRootNode(self);
		PointNode* bound = *(PointNode**)((byte*)self + 4);
		while (*IsNil(node) == 0)
		{
			if (KeyLess((std.DoubleLess*)self, NodeKey(node), _Keyval))
				node = *RightNode(node);
			else
			{
				bound = node;
				node = *LeftNode(node);
			}
		}
		return bound;
	}

	public static PointNode** RightmostNode(std.PointTree* self)
	{
		return RightNode(*(PointNode**)((byte*)self + 4));
	}

	public static double* EntryKey(std.PointMapEntry* _Val)
	{
		return (double*)_Val;
	}

	public static std.PointMapAllocator* ConstructAllocator(std.PointMapAllocator* self, std.PointMapAllocator* other)
	{
		return self;
	}

	public static void Deallocate(std.PointTreeNodeAllocator* self, PointNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static void DestroyElement(std.PointTreeNodePointerAllocator* self, PointNode** _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.PointTree.iterator* Decrement(std.PointTree.iterator* self)
	{
		Decrement((std.PointTree.const_iterator*)self);
		return self;
	}

	public static std.PointTree.const_iterator* ConstructIterator(std.PointTree.const_iterator* self, PointNode* _Pnode)
	{
		*(PointNode**)self = _Pnode;
		return self;
	}

	public static std.PointMapEntry* Dereference(std.PointTree.const_iterator* self)
	{
		return NodeValue(*(PointNode**)self);
	}

	public static std.PointTree.const_iterator* Increment(std.PointTree.const_iterator* self)
	{
		MoveNext(self);
		return self;
	}

	public static DoubleNode** PreviousNode(DoubleNode* _Pnode)
	{
		return (DoubleNode**)((byte*)_Pnode + 4);
	}

	public static double* NodeValue(DoubleNode* _Pnode)
	{
		return (double*)((byte*)_Pnode + 8);
	}

	public static void EraseAll(std.DoubleList* self)
	{
		DoubleNode* head = *(DoubleNode**)((byte*)self + 4);
		DoubleNode* node = *NextNode(head);
		*NextNode(head) = head;
		*PreviousNode(head) = head;
		*(int*)((byte*)self + 8) = 0;
		while (node != head)
		{
			DoubleNode* next = *NextNode(node);
			DestroyElement((std.DoubleNodeAllocator*)self, node);
			Deallocate((std.DoubleNodeAllocator*)self, node, 1u);
			node = next;
		}
	}

	public static void Deallocate(std.DoubleNodeAllocator* self, DoubleNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static DoubleNode* Allocate(std.DoubleNodeAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (DoubleNode*)null);
	}

	public static void ConstructElement(std.DoubleNodePointerAllocator* self, DoubleNode** _Ptr, DoubleNode** _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.DoubleNodePointerAllocator* self, DoubleNode** _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.DoubleList.const_iterator* ConstructIterator(std.DoubleList.const_iterator* self, DoubleNode* _Pnode)
	{
		*(DoubleNode**)self = _Pnode;
		return self;
	}

	public static std.DoubleList.const_iterator* Increment(std.DoubleList.const_iterator* self)
	{
		*(DoubleNode**)self = *NextNode(*(DoubleNode**)self);
		return self;
	}

	public static std.DoubleList.const_iterator* Decrement(std.DoubleList.const_iterator* self)
	{
		*(DoubleNode**)self = *PreviousNode(*(DoubleNode**)self);
		return self;
	}

	public static DoubleNode* GetNode(std.DoubleList.const_iterator* self)
	{
		return *(DoubleNode**)self;
	}

	public static std.RealPudTree.iterator* Decrement(std.RealPudTree.iterator* self)
	{
		Decrement((std.RealPudTree.const_iterator*)self);
		return self;
	}

	public static std.RealPudTree.const_iterator* ConstructIterator(std.RealPudTree.const_iterator* self, RealPudNode* _Pnode)
	{
		*(RealPudNode**)self = _Pnode;
		return self;
	}

	public static std.RealPudTree.const_iterator* Increment(std.RealPudTree.const_iterator* self)
	{
		MoveNext(self);
		return self;
	}

	public static std.UncertainPointVector.iterator* AddOffset(std.UncertainPointVector.iterator* self, int _Off)
	{
		*(std.UncertainPoint**)self = *(std.UncertainPoint**)self + _Off;
		return self;
	}

	public static std.UncertainPointVector.const_iterator* ConstructIterator(std.UncertainPointVector.const_iterator* self, std.UncertainPoint* _Ptr)
	{
		*(std.UncertainPoint**)self = _Ptr;
		return self;
	}

	public static std.UncertainPoint* Dereference(std.UncertainPointVector.const_iterator* self)
	{
		return *(std.UncertainPoint**)self;
	}

	public static std.PointVector.const_iterator* ConstructIterator(std.PointVector.const_iterator* self, std.Point* _Ptr)
	{
		*(std.Point**)self = _Ptr;
		return self;
	}

	public static std.PointVector.const_iterator* AddOffset(std.PointVector.const_iterator* self, int _Off)
	{
		*(std.Point**)self = *(std.Point**)self + _Off;
		return self;
	}

	public static std.PointVector.iterator* ConstructIterator(std.PointVector.iterator* self, std.Point* _Ptr)
	{
		ConstructIterator((std.PointVector.const_iterator*)self, _Ptr);
		return self;
	}

	public static std.UncertainPoint* Construct(std.UncertainPoint* self, std.UncertainPoint* other)
	{
		*(double*)self = *(double*)other;
		Construct((yUncertainPLFunction*)((byte*)self + 8), (yUncertainPLFunction*)((byte*)other + 8));
		return self;
	}

	public static uint AllocatorMaxSize(std.PointAllocator* self)
	{
		uint max = 268435455u;
		return 0u < max ? max : 1u;
	}

	public static sbyte* Color(RealPudNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 48);
	}

	public static uint MaxSize(std.RealPudTree* self)
	{
		return AllocatorMaxSize((std.RealPudMapAllocator*)((byte*)self + 3));
	}

	public static void EraseAll(std.RealPudTree* self)
	{
		RealPudNode* head = *(RealPudNode**)((byte*)self + 4);
		// Erases every node below the root, then resets the header to the empty state of
		// InitializeTree without freeing the head.
		EraseSubtree(self, *RootNode(self));
		*RootNode(self) = head;
		*(int*)((byte*)self + 8) = 0;
		*LeftmostNode(self) = head;
		*RightmostNode(self) = head;
	}

	public static void EraseSubtree(std.RealPudTree* self, RealPudNode* _Rootnode)
	{
		// Frees a subtree by recursing into right children and looping down the left spine, so
		// recursion depth grows only with right links. For each node, the right subtree goes
		// first; the left child is then saved before the node is destroyed and freed, and the loop
		// update moves _Rootnode to that left child.
		for (RealPudNode* node = _Rootnode; *IsNil(node) == 0; _Rootnode = node)
		{
			EraseSubtree(self, *RightNode(node));
			node = *LeftNode(node);
			DestroyElement((std.RealPudTreeNodeAllocator*)((byte*)self + 1), _Rootnode);
			Deallocate((std.RealPudTreeNodeAllocator*)((byte*)self + 1), _Rootnode, 1u);
		}
	}

	public static void RotateLeft(std.RealPudTree* self, RealPudNode* _Wherenode)
	{
		// Left rotation around _Wherenode: its right child, pivot, takes its place, pivot's left
		// subtree becomes _Wherenode's right subtree, and _Wherenode becomes pivot's left child.
		// In-order key order is unchanged.
		RealPudNode* pivot = *RightNode(_Wherenode);
		*RightNode(_Wherenode) = *LeftNode(pivot);
		// A nil child's parent link is not written. When that nil node is the head, its parent
		// slot is the root pointer, so writing it would replace the root.
		if (*IsNil(*LeftNode(pivot)) == 0)
			*ParentNode(*LeftNode(pivot)) = _Wherenode;
		*ParentNode(pivot) = *ParentNode(_Wherenode);
		// Re-hangs pivot where _Wherenode was: as the root if _Wherenode was the root, otherwise
		// on whichever side of the parent it hung.
		if (_Wherenode == *RootNode(self))
			*RootNode(self) = pivot;
		else if (_Wherenode == *LeftNode(*ParentNode(_Wherenode)))
			*LeftNode(*ParentNode(_Wherenode)) = pivot;
		else
			*RightNode(*ParentNode(_Wherenode)) = pivot;
		*LeftNode(pivot) = _Wherenode;
		*ParentNode(_Wherenode) = pivot;
	}

	public static void RotateRight(std.RealPudTree* self, RealPudNode* _Wherenode)
	{
		// Mirror image of RotateLeft: the left child rises, its right subtree moves across, and
		// _Wherenode becomes its right child.
		RealPudNode* pivot = *LeftNode(_Wherenode);
		*LeftNode(_Wherenode) = *RightNode(pivot);
		if (*IsNil(*RightNode(pivot)) == 0)
			*ParentNode(*RightNode(pivot)) = _Wherenode;
		*ParentNode(pivot) = *ParentNode(_Wherenode);
		if (_Wherenode == *RootNode(self))
			*RootNode(self) = pivot;
		else if (_Wherenode == *RightNode(*ParentNode(_Wherenode)))
			*RightNode(*ParentNode(_Wherenode)) = pivot;
		else
			*LeftNode(*ParentNode(_Wherenode)) = pivot;
		*RightNode(pivot) = _Wherenode;
		*ParentNode(_Wherenode) = pivot;
	}

	public static std.RealPudTreeNodes* ConstructTreeNodes(std.RealPudTreeNodes* self, std.DoubleLess* _Parg, std.RealPudMapAllocator* _Al)
	{
		ConstructTreeTraits((std.RealPudTreeTraits*)self, *_Parg);
		ConstructAllocator((std.RealPudTreeNodeAllocator*)((byte*)self + 1), _Al);
		return self;
	}

	public static RealPudNode* Allocate(std.RealPudTreeNodeAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (RealPudNode*)null);
	}

	public static void ConstructElement(std.RealPudTreeNodePointerAllocator* self, RealPudNode** _Ptr, RealPudNode** _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static uint MaxSize(std.UncertainPointVector* self)
	{
		return AllocatorMaxSize((std.UncertainPointAllocator*)self);
	}

	public static void DestroyRange(std.UncertainPointVector* self, std.UncertainPoint* _First, std.UncertainPoint* _Last)
	{
		DestroyRange(_First, _Last, (std.UncertainPointAllocator*)self);
	}

	public static void Deallocate(std.UncertainPointAllocator* self, std.UncertainPoint* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	public static std.UncertainPoint* Allocate(std.UncertainPointAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (std.UncertainPoint*)null);
	}

	public static sbyte* Color(PointNode* _Pnode)
	{
		// Point tree node layout: left link at 0, parent at 4, right at 8, the entry (x and y
		// doubles) from 16, a color byte at 32 and the nil flag at 33, in a 40-byte node.
		return (sbyte*)((byte*)_Pnode + 32);
	}

	public static uint MaxSize(std.PointTree* self)
	{
		return AllocatorMaxSize((std.PointMapAllocator*)((byte*)self + 3));
	}

	public static void EraseAll(std.PointTree* self)
	{
		PointNode* head = *(PointNode**)((byte*)self + 4);
		EraseSubtree(self, *RootNode(self));
		*RootNode(self) = head;
		*(int*)((byte*)self + 8) = 0;
		*LeftmostNode(self) = head;
		*RightmostNode(self) = head;
	}

	public static void RotateLeft(std.PointTree* self, PointNode* _Wherenode)
	{
		PointNode* pivot = *RightNode(_Wherenode);
		*RightNode(_Wherenode) = *LeftNode(pivot);
		if (*IsNil(*LeftNode(pivot)) == 0)
			*ParentNode(*LeftNode(pivot)) = _Wherenode;
		*ParentNode(pivot) = *ParentNode(_Wherenode);
		if (_Wherenode == *RootNode(self))
			*RootNode(self) = pivot;
		else if (_Wherenode == *LeftNode(*ParentNode(_Wherenode)))
			*LeftNode(*ParentNode(_Wherenode)) = pivot;
		else
			*RightNode(*ParentNode(_Wherenode)) = pivot;
		*LeftNode(pivot) = _Wherenode;
		*ParentNode(_Wherenode) = pivot;
	}

	public static PointNode** RootNode(std.PointTree* self)
	{
		return ParentNode(*(PointNode**)((byte*)self + 4));
	}

	public static PointNode** ConstRootNode(std.PointTree* self)
	{
		return ParentNode(*(PointNode**)((byte*)self + 4));
	}

	public static void RotateRight(std.PointTree* self, PointNode* _Wherenode)
	{
		PointNode* pivot = *LeftNode(_Wherenode);
		*LeftNode(_Wherenode) = *RightNode(pivot);
		if (*IsNil(*RightNode(pivot)) == 0)
			*ParentNode(*RightNode(pivot)) = _Wherenode;
		*ParentNode(pivot) = *ParentNode(_Wherenode);
		if (_Wherenode == *RootNode(self))
			*RootNode(self) = pivot;
		else if (_Wherenode == *RightNode(*ParentNode(_Wherenode)))
			*RightNode(*ParentNode(_Wherenode)) = pivot;
		else
			*LeftNode(*ParentNode(_Wherenode)) = pivot;
		*RightNode(pivot) = _Wherenode;
		*ParentNode(_Wherenode) = pivot;
	}

	public static std.PointTree.const_iterator* Decrement(std.PointTree.const_iterator* self)
	{
		MovePrevious(self);
		return self;
	}

	public static void MoveNext(std.PointTree.const_iterator* self)
	{
		// In-order successor. On the head (End) the iterator stays put. With a right subtree, the
		// next node is that subtree's minimum; otherwise the walk climbs while the current node is
		// a right child, and the first parent reached from its left side is the successor. For
		// keys 1, 2, 3 with 2 at the root, 1 moves to 2, and 3 climbs past 2 to the head, giving
		// End.
		PointNode** current = (PointNode**)self;
		if (*IsNil(*current) != 0)
			return;
		if (*IsNil(*RightNode(*current)) == 0)
			*current = MinNode(*RightNode(*current));
		else
		{
			PointNode* parent;
			while (true)
			{
				parent = *ParentNode(*current);
				if (*IsNil(parent) != 0 || *current != *RightNode(parent))
					break;
				*current = parent;
			}
			*current = parent;
		}
	}

	public static uint MaxSize(std.DoubleList* self)
	{
		return AllocatorMaxSize((std.DoubleAllocator*)((byte*)self + 2));
	}

	public static std.DoubleListNodes* ConstructListNodes(std.DoubleListNodes* self, std.DoubleAllocator* _Al)
	{
		ConstructAllocator((std.DoubleNodeAllocator*)self, _Al);
		return self;
	}

	public static void DestroyElement(std.DoubleNodeAllocator* self, DoubleNode* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std.RealPudTree.const_iterator* Decrement(std.RealPudTree.const_iterator* self)
	{
		MovePrevious(self);
		return self;
	}

	public static void MoveNext(std.RealPudTree.const_iterator* self)
	{
		// Same successor walk over RealPUD tree nodes.
		RealPudNode** current = (RealPudNode**)self;
		if (*IsNil(*current) != 0)
			return;
		if (*IsNil(*RightNode(*current)) == 0)
			*current = MinNode(*RightNode(*current));
		else
		{
			RealPudNode* parent;
			while (true)
			{
				parent = *ParentNode(*current);
				if (*IsNil(parent) != 0 || *current != *RightNode(parent))
					break;
				*current = parent;
			}
			*current = parent;
		}
	}

	public static int Distance(std.UncertainPointVector.const_iterator* self, std.UncertainPointVector.const_iterator* _Right)
	{
		return (*(int*)self - *(int*)_Right) / 24;
	}

	public static int Distance(std.PointVector.const_iterator* self, std.PointVector.const_iterator* _Right)
	{
		return (*(int*)self - *(int*)_Right) >> 4;
	}

	public static std.PointVector.iterator* AddOffset(std.PointVector.iterator* self, int _Off)
	{
		*(std.Point**)self = *(std.Point**)self + _Off;
		return self;
	}

	public static DoubleNode* Construct(DoubleNode* self, DoubleNode* _Nextarg, DoubleNode* _Prevarg, double* _Myvalarg)
	{
		*(DoubleNode**)self = _Nextarg;
		*(DoubleNode**)((byte*)self + 4) = _Prevarg;
		*(double*)((byte*)self + 8) = *_Myvalarg;
		// Double list node: next at 0, previous at 4, and the value copied in at 8, 16 bytes per
		// node.
		return self;
	}

	public static std.RealPudTreeTraits* ConstructTreeTraits(std.RealPudTreeTraits* self, std.DoubleLess _Parg)
	{
		return self;
	}

	public static uint AllocatorMaxSize(std.RealPudMapAllocator* self)
	{
		uint max = 134217727u;
		return 0u < max ? max : 1u;
	}

	public static void DestroyElement(std.RealPudTreeNodeAllocator* self, RealPudNode* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static uint AllocatorMaxSize(std.DoubleAllocator* self)
	{
		// 536870911 is 4294967295 / 8, one double per element.
		uint max = 536870911u;
		return 0u < max ? max : 1u;
	}

	public static uint AllocatorMaxSize(std.UncertainPointAllocator* self)
	{
		// Same limit as the integer entries, since an uncertain point is also 24 bytes.
		uint max = 178956970u;
		return 0u < max ? max : 1u;
	}

	public static void EraseSubtree(std.PointTree* self, PointNode* _Rootnode)
	{
		// Same right-recursion, left-loop teardown as the RealPUD tree.
		for (PointNode* node = _Rootnode; *IsNil(node) == 0; _Rootnode = node)
		{
			EraseSubtree(self, *RightNode(node));
			node = *LeftNode(node);
			DestroyElement((std.PointTreeNodeAllocator*)((byte*)self + 1), _Rootnode);
			Deallocate((std.PointTreeNodeAllocator*)((byte*)self + 1), _Rootnode, 1u);
		}
	}

	public static PointNode* MaxNode(PointNode* _Pnode)
	{
		while (*IsNil(*RightNode(_Pnode)) == 0)
			_Pnode = *RightNode(_Pnode);
		return _Pnode;
	}

	public static PointNode* MinNode(PointNode* _Pnode)
	{
		while (*IsNil(*LeftNode(_Pnode)) == 0)
			_Pnode = *LeftNode(_Pnode);
		return _Pnode;
	}

	public static std.PointTreeNodes* ConstructTreeNodes(std.PointTreeNodes* self, std.DoubleLess* _Parg, std.PointMapAllocator* _Al)
	{
		ConstructTreeTraits((std.PointTreeTraits*)self, *_Parg);
		ConstructAllocator((std.PointTreeNodeAllocator*)((byte*)self + 1), _Al);
		return self;
	}

	public static uint AllocatorMaxSize(std.PointMapAllocator* self)
	{
		uint max = 268435455u;
		return 0u < max ? max : 1u;
	}

	public static PointNode* Allocate(std.PointTreeNodeAllocator* self, uint _Count)
	{
		return AllocateElements(_Count, (PointNode*)null);
	}

	public static void DestroyElement(std.PointTreeNodeAllocator* self, PointNode* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static void ConstructElement(std.PointTreeNodePointerAllocator* self, PointNode** _Ptr, PointNode** _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void MovePrevious(std.PointTree.const_iterator* self)
	{
		// In-order predecessor. From the head (End) it moves to the head's right link, the
		// rightmost node. With a left subtree it moves to that subtree's maximum; otherwise it
		// climbs while the current node is a left child and then steps to the parent, a step that
		// is skipped when that parent is the head.
		PointNode** current = (PointNode**)self;
		if (*IsNil(*current) != 0)
			*current = *RightNode(*current);
		else if (*IsNil(*LeftNode(*current)) == 0)
			*current = MaxNode(*LeftNode(*current));
		else
		{
			PointNode* parent;
			while (true)
			{
				parent = *ParentNode(*current);
				if (*IsNil(parent) != 0 || *current != *LeftNode(parent))
					break;
				*current = parent;
			}
			if (*IsNil(parent) == 0)
				*current = parent;
		}
	}

	public static void MovePrevious(std.RealPudTree.const_iterator* self)
	{
		RealPudNode** current = (RealPudNode**)self;
		if (*IsNil(*current) != 0)
			*current = *RightNode(*current);
		else if (*IsNil(*LeftNode(*current)) == 0)
			*current = MaxNode(*LeftNode(*current));
		else
		{
			RealPudNode* parent;
			while (true)
			{
				parent = *ParentNode(*current);
				if (*IsNil(parent) != 0 || *current != *LeftNode(parent))
					break;
				*current = parent;
			}
			if (*IsNil(parent) == 0)
				*current = parent;
		}
	}

	public static std.RealPudMapEntry* Construct(std.RealPudMapEntry* self, std.RealPudMapEntry* other)
	{
		*(double*)self = *(double*)other;
		// Copies the key, then copy-constructs the RealPUD value in place.
		Construct((RealPUD*)((byte*)self + 8), (RealPUD*)((byte*)other + 8));
		return self;
	}

	public static std.PointTreeTraits* ConstructTreeTraits(std.PointTreeTraits* self, std.DoubleLess _Parg)
	{
		return self;
	}

	public static std.Point* CopyIntoStorage(std.PointVector* self, std.PointVector.const_iterator _First, std.PointVector.const_iterator _Last, std.Point* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.PointAllocator*)self);
	}

	public static std.Point* CopyIntoStorage(std.PointVector* self, std.Point* _First, std.Point* _Last, std.Point* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.PointAllocator*)self);
	}

	public static bool AllocatorsEqual(std.DoubleAllocator* first, std.DoubleAllocator* second)
	{
		return true;
	}

	public static void Swap(DoubleNode** _Left, DoubleNode** _Right)
	{
		DoubleNode* temporary = *_Left;
		*_Left = *_Right;
		*_Right = temporary;
	}

	public static std.Point* AllocateElements(uint _Count, std.Point* hint)
	{
		return (std.Point*)@new(_Count * 16u);
	}

	public static std.RealPudTreeNodePointerAllocator* ConstructAllocator(std.RealPudTreeNodePointerAllocator* self, std.RealPudMapAllocator* other)
	{
		return self;
	}

	public static void DestroyObject(RealPudNode** _Ptr)
	{
	}

	public static std.UncertainPoint* CopyIntoStorage(std.UncertainPointVector* self, std.UncertainPoint* _First, std.UncertainPoint* _Last, std.UncertainPoint* _Ptr)
	{
		return UninitializedCopy(_First, _Last, _Ptr, (std.UncertainPointAllocator*)self);
	}

	public static void Fill(std.UncertainPoint* _First, std.UncertainPoint* _Last, std.UncertainPoint* _Val)
	{
		for (; _First != _Last; _First++)
			Assign(_First, _Val);
	}

	public static void DestroyObject(PointNode** _Ptr)
	{
	}

	public static std.DoubleNodePointerAllocator* ConstructAllocator(std.DoubleNodePointerAllocator* self, std.DoubleAllocator* other)
	{
		return self;
	}

	public static DoubleNode* AllocateElements(uint _Count, DoubleNode* hint)
	{
		return (DoubleNode*)@new(_Count * 16u);
	}

	public static void ConstructObject(DoubleNode** _Ptr, DoubleNode** _Val)
	{
		DoubleNode** place = (DoubleNode**)@new(4u, _Ptr);
		if (place != null)
			*place = *_Val;
	}

	public static void DestroyObject(DoubleNode** _Ptr)
	{
	}

	public static void Swap(sbyte* _Left, sbyte* _Right)
	{
		sbyte temporary = *_Left;
		*_Left = *_Right;
		*_Right = temporary;
	}

	public static std.RealPudTreeNodeAllocator* ConstructAllocator(std.RealPudTreeNodeAllocator* self, std.RealPudMapAllocator* other)
	{
		return self;
	}

	public static RealPudNode* AllocateElements(uint _Count, RealPudNode* hint)
	{
		// 56 bytes per node, matching the layout read by IsNil, Color and NodeValue.
		return (RealPudNode*)@new(_Count * 56u);
	}

	public static void ConstructObject(RealPudNode** _Ptr, RealPudNode** _Val)
	{
		RealPudNode** place = (RealPudNode**)@new(4u, _Ptr);
		if (place != null)
			*place = *_Val;
	}

	public static std.UncertainPoint* AllocateElements(uint _Count, std.UncertainPoint* hint)
	{
		return (std.UncertainPoint*)@new(_Count * 24u);
	}

	public static std.PointTreeNodePointerAllocator* ConstructAllocator(std.PointTreeNodePointerAllocator* self, std.PointMapAllocator* other)
	{
		return self;
	}

	public static std.DoubleNodeAllocator* ConstructAllocator(std.DoubleNodeAllocator* self, std.DoubleAllocator* other)
	{
		return self;
	}

	public static void DestroyObject(DoubleNode* _Ptr)
	{
	}

	public static void DestroyObject(RealPudNode* _Ptr)
	{
		// Destroys the node's RealPUD value in place (flags 0); the node memory itself is freed
		// separately by Deallocate in EraseSubtree.
		DeletingDestroy(_Ptr, 0u);
	}

	public static std.PointTreeNodeAllocator* ConstructAllocator(std.PointTreeNodeAllocator* self, std.PointMapAllocator* other)
	{
		return self;
	}

	public static PointNode* AllocateElements(uint _Count, PointNode* hint)
	{
		return (PointNode*)@new(_Count * 40u);
	}

	public static void DestroyObject(PointNode* _Ptr)
	{
	}

	public static void ConstructObject(PointNode** _Ptr, PointNode** _Val)
	{
		PointNode** place = (PointNode**)@new(4u, _Ptr);
		if (place != null)
			*place = *_Val;
	}

	public static std.UncertainPoint* Assign(std.UncertainPoint* self, std.UncertainPoint* other)
	{
		*(double*)self = *(double*)other;
		// Assigns the key, then assigns the map through the tree assignment.
		Assign((yUncertainPLFunction*)((byte*)self + 8), (yUncertainPLFunction*)((byte*)other + 8));
		return self;
	}

	public static void* DeletingDestroy(RealPudNode* self, uint flags)
	{
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static yUncertainPLFunction* Assign(yUncertainPLFunction* self, yUncertainPLFunction* other)
	{
		Assign((std.RealPudMap*)self, (std.RealPudMap*)other);
		return self;
	}

	public static void Destroy(RealPudNode* self)
	{
		// The entry sits 16 bytes into the node, after the three links.
		Destroy((std.RealPudMapEntry*)((byte*)self + 16));
	}

	public static std.RealPudMap* Assign(std.RealPudMap* self, std.RealPudMap* other)
	{
		Assign((std.RealPudTree*)self, (std.RealPudTree*)other);
		return self;
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.Point** first, std.Point** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static void DestroyRange(std.Point* _First, std.Point* _Last, std.PointAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		for (; _First != _Last; _First++)
			DestroyElement(_Al, _First);
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.UncertainPoint** first, std.UncertainPoint** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static std.UncertainPoint* CopyBackward(std.UncertainPoint* _First, std.UncertainPoint* _Last, std.UncertainPoint* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		// Element-wise backward copy for uncertain points, correct for overlapping right shifts
		// within one array; returns the start of the destination block.
		while (_First != _Last)
		{
			_Last--;
			_Dest--;
			Assign(_Dest, _Last);
		}
		return _Dest;
	}

	public static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* self, std.DoubleList.iterator* iterator)
	{
		return self;
	}

	public static void DestroyRange(std.UncertainPoint* _First, std.UncertainPoint* _Last, std.UncertainPointAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		for (; _First != _Last; _First++)
			DestroyElement(_Al, _First);
	}

	public static void ConstructElement(std.PointAllocator* self, std.Point* _Ptr, std.Point* _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.PointAllocator* self, std.Point* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static void ConstructElement(std.UncertainPointAllocator* self, std.UncertainPoint* _Ptr, std.UncertainPoint* _Val)
	{
		ConstructObject(_Ptr, _Val);
	}

	public static void DestroyElement(std.UncertainPointAllocator* self, std.UncertainPoint* _Ptr)
	{
		DestroyObject(_Ptr);
	}

	public static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.PointVector.const_iterator* first, std.Point** second)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	public static void DestroyObject(std.Point* _Ptr)
	{
	}

	public static void DestroyObject(std.UncertainPoint* _Ptr)
	{
		// In-place destruction of an uncertain point: its function map is torn down, and its own
		// 24 bytes are left to the array that holds it.
		DeletingDestroy(_Ptr, 0u);
	}

	public static void* DeletingDestroy(std.UncertainPoint* self, uint flags)
	{
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static std.PointVector.const_iterator* Increment(std.PointVector.const_iterator* self)
	{
		*(std.Point**)self = *(std.Point**)self + 1;
		return self;
	}

	public static bool IteratorsDiffer(std.PointVector.const_iterator* self, std.PointVector.const_iterator* _Right)
	{
		return !IteratorsEqual(self, _Right);
	}

	public static bool IteratorsEqual(std.PointVector.const_iterator* self, std.PointVector.const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	public static void* DeletingDestroy(CertainPLFunction* self, uint flags)
	{
		// The DeletingDestroy overloads here share one rule: destroy the object, then free its
		// memory only when bit 0 of flags is set.
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static void* DeletingDestroy(yUncertainPLFunction* self, uint flags)
	{
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static void* DeletingDestroy(UncertainPLFunction* self, uint flags)
	{
		Destroy(self);
		if ((flags & 1u) != 0u)
			delete(self);
		return self;
	}

	public static UncertainPLFunction* Construct(UncertainPLFunction* self)
	{
		// An UncertainPLFunction is a vector of uncertain points, each an x value paired with a
		// yUncertainPLFunction.
		Construct((std.UncertainPointVector*)self);
		return self;
	}

	public static void Destroy(UncertainPLFunction* self)
	{
		Destroy((std.UncertainPointVector*)self);
	}

	// ---- vector of uncertain points ----

	public static void Destroy(std.UncertainPointVector* self)
	{
		Tidy(self);
	}

	public static bool Buy(std.UncertainPointVector* self, uint _Capacity)
	{
		// Same Buy contract as the other vectors, for 24-byte uncertain points.
		std.UncertainPoint** first = (std.UncertainPoint**)((byte*)self + 4);
		*first = null;
		*(std.UncertainPoint**)((byte*)self + 8) = null;
		*(std.UncertainPoint**)((byte*)self + 12) = null;
		if (_Capacity == 0u)
			return false;
		if (MaxSize(self) < _Capacity)
			ThrowLengthError(self);
		else
		{
			*first = Allocate((std.UncertainPointAllocator*)self, _Capacity);
			*(std.UncertainPoint**)((byte*)self + 8) = *first;
			*(std.UncertainPoint**)((byte*)self + 12) = *first + _Capacity;
		}
		return true;
	}

	public static void Tidy(std.UncertainPointVector* self)
	{
		std.UncertainPoint* first = *(std.UncertainPoint**)((byte*)self + 4);
		if (first != null)
		{
			// Each point's map is destroyed before the block is freed, so no point still owns tree
			// nodes after Tidy.
			DestroyRange(self, first, *(std.UncertainPoint**)((byte*)self + 8));
			Deallocate((std.UncertainPointAllocator*)self, first, (uint)(*(std.UncertainPoint**)((byte*)self + 12) - first));
		}
		*(std.UncertainPoint**)((byte*)self + 4) = null;
		*(std.UncertainPoint**)((byte*)self + 8) = null;
		*(std.UncertainPoint**)((byte*)self + 12) = null;
	}

	public static std.UncertainPointVectorValue* ConstructVectorValue(std.UncertainPointVectorValue* self, std.UncertainPointAllocator* _Al)
	{
		ConstructAllocator((std.UncertainPointAllocator*)self, _Al);
		return self;
	}

	public static std.UncertainPointAllocator* ConstructAllocator(std.UncertainPointAllocator* self)
	{
		return self;
	}

	public static std.UncertainPointAllocator* ConstructAllocator(std.UncertainPointAllocator* self, std.UncertainPointAllocator* other)
	{
		return self;
	}

	public static global::Tuple* Construct(global::Tuple* self)
	{
		*(double*)self = 0d;
		*(double*)((byte*)self + 8) = 0d;
		// Tuple layout: two doubles at offsets 0 and 8; the default is (0, 0).
		return self;
	}

	public static global::Tuple* Construct(global::Tuple* self, double first, double second)
	{
		*(double*)self = first;
		*(double*)((byte*)self + 8) = second;
		return self;
	}
}
