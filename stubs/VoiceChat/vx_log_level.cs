// Stand-in for the native voice-chat SDK binding (no native SDK here): the log levels the library switches on.
public enum vx_log_level
{
    log_none,
    log_error,
    log_warning,
    log_info
}
