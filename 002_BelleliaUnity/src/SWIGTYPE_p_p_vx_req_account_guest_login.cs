/*
 * Keeps a native pointer in a HandleRef so getCPtr can return it, or a zero handle for null.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_account_guest_login {
  private HandleRef swigCPtr;

  /// <summary>
  /// The HandleRef pairs the pointer with this wrapper so the object stays alive during a native
  /// call.
  /// </summary>
  internal SWIGTYPE_p_p_vx_req_account_guest_login(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_req_account_guest_login() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_account_guest_login obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
