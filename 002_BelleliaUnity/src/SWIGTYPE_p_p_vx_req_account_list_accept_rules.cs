/*
 * Holds one native pointer as a HandleRef that getCPtr exposes to other code in the assembly.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_account_list_accept_rules {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_req_account_list_accept_rules(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_req_account_list_accept_rules() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// When obj is null the result carries IntPtr.Zero and no wrapper, so native code receives a null
  /// pointer.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_account_list_accept_rules obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
