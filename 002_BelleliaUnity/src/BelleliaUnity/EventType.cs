/*
 * Lists the kinds of event the client can receive, numbered upward from 1 in declaration order.
 */
namespace BelleliaUnity
{
    public enum EventType
    {
        evt_account_login_state_change = 1,
        evt_buddy_presence,
        evt_subscription,
        evt_session_notification,
        evt_message,
        evt_aux_audio_properties,
        evt_buddy_changed,

        /// <summary>
        /// Numbering continues across the gap, so evt_media_stream_updated is 8, and inserting a
        /// member above shifts every later value.
        /// </summary>
        evt_media_stream_updated,
        evt_text_stream_updated,
        evt_sessiongroup_added,
        evt_sessiongroup_removed,
        evt_session_added,
        evt_session_removed,
        evt_participant_added,
        evt_participant_removed,
        evt_participant_updated,
        evt_media_completion,
        evt_audio_device_hot_swap,
        evt_user_to_user_message,
        evt_session_archive_message,
        evt_session_archive_query_end,
        evt_account_archive_message,
        evt_account_archive_query_end,
    }
}
