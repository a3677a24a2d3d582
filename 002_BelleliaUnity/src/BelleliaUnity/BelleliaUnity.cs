/*
 * Declares three int-backed state enums with explicit values, so each member's integer form stays
 * fixed under casts.
 */
namespace BelleliaUnity {
    /// <summary>
    /// Mirrors TextState's names and values, so a cast through int keeps each state.
    /// </summary>
    public enum MediaState : int {
        session_text_disconnected = 0,
        session_text_connected = 1,
        session_text_connecting = 2,
        session_text_disconnecting = 3
    }
    public enum PresenceState : int {
        /// <summary>
        /// Being zero, this is the default value of an unset PresenceState.
        /// </summary>
        buddy_presence_unavailable = 0,
        buddy_presence_available = 1,
        buddy_presence_do_not_disturb = 2,
        buddy_presence_chat = 3,
        buddy_presence_away = 4,
        buddy_presence_extended_away = 5
    }
    public enum TextState : int {
        session_text_disconnected = 0,
        session_text_connected = 1,
        session_text_connecting = 2,
        session_text_disconnecting = 3
    }
}
