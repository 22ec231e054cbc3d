using System.Text;

// The two buffers of Logger: the log (asr) and the trace (ass).
public sealed class LogContext
{
    public StringBuilder asr = new StringBuilder();
    public StringBuilder ass = new StringBuilder();
}
