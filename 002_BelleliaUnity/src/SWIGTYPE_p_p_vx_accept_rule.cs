/*
 * Holds a native pointer as a HandleRef, which no member of the class changes after construction.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_accept_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_accept_rule(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_accept_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// For a null wrapper it returns a handle with no wrapper and IntPtr.Zero, so callers get a zero
  /// pointer instead of an exception.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_accept_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
