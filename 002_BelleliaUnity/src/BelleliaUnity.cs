/*
 * Wraps raw native addresses in small typed classes so that C# code can carry them around and hand
 * them back without reading or touching the memory behind them. Every class follows one pattern.
 * An internal constructor stores an IntPtr in a private HandleRef together with the wrapper
 * itself, a protected constructor yields an empty instance holding IntPtr.Zero, and the static
 * getCPtr turns a wrapper, or null, back into a HandleRef. No class here reads, writes or frees
 * native memory, and no class refers to another, so each type only gives the compiler a distinct
 * name for one kind of address.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Carries one native address and nothing more. It has no member that reads or writes the memory
/// there, so C# code can only store it or pass it on through getCPtr.
/// </summary>
public class SWIGTYPE_p_double {
  /// <summary>
  /// Private and assigned only in the two constructors, so the address a given wrapper carries
  /// cannot change after it is built.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// Passing this as the HandleRef's Wrapper keeps the wrapper reachable while its handle is being
  /// marshaled, so it cannot be collected partway through a native call that uses it.
  /// </summary>
  internal SWIGTYPE_p_double(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives a subclass an instance with a zero handle and no wrapper. Because the field is private,
  /// the subclass has no way to give it a real address later.
  /// </summary>
  protected SWIGTYPE_p_double() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Example: for a wrapper built from address 0x2000 this returns a HandleRef with Handle 0x2000
  /// and Wrapper set to that wrapper; for null it returns Handle IntPtr.Zero and Wrapper null.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_double obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// Each wrapper type has its own getCPtr taking only that type, so the compiler rejects passing one
/// kind of wrapper where another kind's address is expected.
/// </summary>
public class SWIGTYPE_p_f_int__void {
  private HandleRef swigCPtr;

  /// <summary>
  /// Accepts IntPtr.Zero without complaint. getCPtr then returns the same zero Handle as for a null
  /// reference, and the two differ only in the Wrapper field.
  /// </summary>
  internal SWIGTYPE_p_f_int__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_int__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Null is mapped to a zero handle instead of throwing, so a caller may pass a missing wrapper
  /// wherever native code takes a null address.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_int__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_q_const__char_p_q_const__char_p_q_const__char__void {
  private HandleRef swigCPtr;

  /// <summary>
  /// Internal, so code outside this assembly cannot wrap an address of its own. It gets instances
  /// from members of this assembly or builds empty ones by deriving.
  /// </summary>
  internal SWIGTYPE_p_f_p_q_const__char_p_q_const__char_p_q_const__char__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_q_const__char_p_q_const__char_p_q_const__char__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The check looks only at the managed reference and never dereferences the native address, so it
  /// costs the same whatever the address holds.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_q_const__char_p_q_const__char_p_q_const__char__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// Equality is not overridden, so two wrappers built from the same address are unequal under == and
/// Equals. Compare getCPtr(x).Handle to test for the same address.
/// </summary>
public class SWIGTYPE_p_f_p_void__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void__void(IntPtr cPtr, bool futureUse) {
    // IntPtr matches the process pointer width, so the address round-trips unchanged in both
    // 32-bit and 64-bit processes.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// HandleRef is a struct, so the caller receives a copy of the stored value rather than a
  /// reference to the field.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// No finalizer or Dispose is defined, so when the last reference to a wrapper goes away only the
/// managed object is reclaimed, never the native memory at its address.
/// </summary>
public class SWIGTYPE_p_f_p_void_enum_vx_log_level_p_q_const__char_p_q_const__char__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_enum_vx_log_level_p_q_const__char_p_q_const__char__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// new HandleRef(null, IntPtr.Zero) is the same value getCPtr gives for a null argument, so an
  /// empty derived instance and a null reference reach native code alike.
  /// </summary>
  protected SWIGTYPE_p_f_p_void_enum_vx_log_level_p_q_const__char_p_q_const__char__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Example: getCPtr on an instance made by the protected constructor returns Handle IntPtr.Zero
  /// with Wrapper null, exactly what getCPtr(null) returns.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_enum_vx_log_level_p_q_const__char_p_q_const__char__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_p_void_p_int_p_p_void_p_int__void {
  private HandleRef swigCPtr;

  /// <summary>
  /// No check is made on cPtr. Whatever address arrives is stored as given and later returned
  /// unchanged by getCPtr.
  /// </summary>
  internal SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_p_void_p_int_p_p_void_p_int__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_p_void_p_int_p_p_void_p_int__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Static rather than an instance method, so it can be called with a null argument without
  /// raising a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_p_void_p_int_p_p_void_p_int__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// The class is not sealed, which is what lets a derived class reach the protected constructor.
/// </summary>
public class SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_void_int_p_void_int_int__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_void_int_p_void_int_int__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_void_int_p_void_int_int__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_enum_vx_udp_frame_type_p_void_int_p_void_int_p_void_int_int__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// Keeping a HandleRef rather than a bare IntPtr lets each use of the address carry its wrapper
/// along for the interop marshaler.
/// </summary>
public class SWIGTYPE_p_f_p_void_p_q_const__char__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_p_q_const__char__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_p_q_const__char__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_p_q_const__char__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char__void {
  private HandleRef swigCPtr;

  /// <summary>
  /// Building a wrapper allocates only the managed object. Nothing is reserved or copied on the
  /// native side.
  /// </summary>
  internal SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The returned HandleRef keeps this wrapper reachable only while the HandleRef itself is in use.
  /// Holding the raw Handle alone does not keep the wrapper alive.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int_int__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int_int__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int_int__void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// A zero Handle from here means one of three cases: a null argument, an instance from the
  /// protected constructor, or one wrapped from IntPtr.Zero.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_p_q_const__char_p_q_const__char_p_short_int_int_int_int__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// Two sibling wrapper types may hold the same address; nothing here ties an address to one type.
/// </summary>
public class SWIGTYPE_p_f_p_void_p_void_size_t__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_p_void_size_t__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_p_void_size_t__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_p_void_size_t__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_void_size_t__p_void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_void_size_t__p_void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_void_size_t__p_void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_void_size_t__p_void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_apcd__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_apcd__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_apcd__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_apcd__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_apcd__p_char {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_apcd__p_char(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_apcd__p_char() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_apcd__p_char obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_apcd_int_int__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_apcd_int_int__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_apcd_int_int__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_apcd_int_int__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_apcd_p_void_int__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_apcd_p_void_int__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_apcd_p_void_int__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_apcd_p_void_int__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
/// <summary>
/// There is no ToString override, so printing a wrapper shows its type name, not its address. Read
/// getCPtr(x).Handle to log the address.
/// </summary>
public class SWIGTYPE_p_f_p_vxa_apcd_p_vxa_capture_device_stats_t__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_apcd_p_vxa_capture_device_stats_t__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_apcd_p_vxa_capture_device_stats_t__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_apcd_p_vxa_capture_device_stats_t__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_aprd__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_aprd__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd__p_char {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_aprd__p_char(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_aprd__p_char() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Equivalent to reading the private field with a null guard; no other member exposes the
  /// address.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd__p_char obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd_int__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_aprd_int__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_aprd_int__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd_int__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd_int_p_p_void__int {
  private HandleRef swigCPtr;

  /// <summary>
  /// Only code in this assembly can call this, and it is the single route by which a non-zero
  /// address enters this type.
  /// </summary>
  internal SWIGTYPE_p_f_p_vxa_aprd_int_p_p_void__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_aprd_int_p_p_void__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd_int_p_p_void__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd_int_p_void_p_void__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_aprd_int_p_void_p_void__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_p_vxa_aprd_int_p_void_p_void__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd_int_p_void_p_void__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_p_vxa_aprd_p_vxa_render_device_stats_t__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_p_vxa_aprd_p_vxa_render_device_stats_t__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Protected, so outside this class it can be reached only from a derived class's constructor,
  /// never with new.
  /// </summary>
  protected SWIGTYPE_p_f_p_vxa_aprd_p_vxa_render_device_stats_t__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_p_vxa_aprd_p_vxa_render_device_stats_t__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_size_t__p_void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_size_t__p_void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_size_t__p_void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_size_t__p_void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_size_t_size_t__p_void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_size_t_size_t__p_void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_size_t_size_t__p_void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_size_t_size_t__p_void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_f_void__int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_void__int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_void__int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_void__int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_char {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_char(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_char() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_char obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_char {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_char(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The empty instance has Wrapper null, so nothing in its HandleRef keeps it reachable; only
  /// ordinary references do.
  /// </summary>
  protected SWIGTYPE_p_p_p_char() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_char obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_auto_accept_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_auto_accept_rule(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_auto_accept_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_auto_accept_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_block_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_block_rule(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_block_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_block_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_buddy {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_buddy(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_buddy() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_buddy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_channel {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_channel(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_channel() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_channel obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_channel_favorite {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_channel_favorite(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_channel_favorite() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_channel_favorite obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
public class SWIGTYPE_p_p_p_vx_channel_favorite_group {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_channel_favorite_group(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_channel_favorite_group() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The ternary reads obj once and makes no native call, so it can run before any native library
  /// has been loaded.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_channel_favorite_group obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
