/*
 * Keeps a native pointer in a HandleRef, returned by getCPtr with null turned into zero.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_aux_mute_local_mic {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_p_vx_req_aux_mute_local_mic(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_req_aux_mute_local_mic() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// A null obj yields IntPtr.Zero with no wrapper, so callers need no separate null check.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_aux_mute_local_mic obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
