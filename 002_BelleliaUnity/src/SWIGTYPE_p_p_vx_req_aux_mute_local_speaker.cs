/*
 * Stores one native pointer in a HandleRef and gives it out through getCPtr.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_p_vx_req_aux_mute_local_speaker {
  private HandleRef swigCPtr;

  /// <summary>
  /// Tying the handle to this keeps the wrapper reachable until a native call using the handle
  /// returns.
  /// </summary>
  internal SWIGTYPE_p_p_vx_req_aux_mute_local_speaker(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_p_vx_req_aux_mute_local_speaker() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_p_vx_req_aux_mute_local_speaker obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
