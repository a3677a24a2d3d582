/*
 * Keeps one native pointer in a HandleRef that getCPtr hands out.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_p_vx_accept_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_p_vx_accept_rule(IntPtr cPtr, bool futureUse) {
    // Passing this as the wrapper keeps the object reachable while the handle is in use by a
    // native call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_p_vx_accept_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_p_vx_accept_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
