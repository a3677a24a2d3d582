/*
 * Wraps a native pointer in a HandleRef; getCPtr returns it or a zero handle.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_account_list_buddies {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_req_account_list_buddies(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Subclasses get a handle whose wrapper is null and whose pointer is IntPtr.Zero until they set
  /// one.
  /// </summary>
  protected SWIGTYPE_p_p_vx_req_account_list_buddies() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_account_list_buddies obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
