// Stand-in for the native voice-chat SDK binding (no native SDK here): the log callback base class.
public class vx_callbacks
{
    public virtual void log(vx_log_level level, string source, string message)
    {
    }
}
