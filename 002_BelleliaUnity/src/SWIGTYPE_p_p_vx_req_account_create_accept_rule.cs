/*
 * Wraps a native pointer in a HandleRef and returns it through getCPtr, with null mapped to zero.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_account_create_accept_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_req_account_create_accept_rule(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Derived classes start from a handle with no wrapper object and a zero pointer.
  /// </summary>
  protected SWIGTYPE_p_p_vx_req_account_create_accept_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_account_create_accept_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
