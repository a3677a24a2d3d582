/*
 * Stores a native pointer inside a HandleRef; getCPtr gives out that handle or a zero one.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_account_delete_accept_rule {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_req_account_delete_accept_rule(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_req_account_delete_accept_rule() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// A null argument produces a fresh zero handle rather than a null dereference.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_account_delete_accept_rule obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
