/*
 * Collects debug text in two in-memory buffers on one shared LogContext: asr for log entries and
 * ass for trace entries. The Log* methods check the static IsEnabled and IsVerbose switches, then
 * pass text to private Append* helpers that add caller details and a timestamp. The Trace* methods
 * write only when IsTraceEnabled returns true. GetLogText and GetTraceText return each buffer as a
 * string, and ClearLog and ClearTrace start each one over.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
///     Класс, нужный для подробного аудита отладки. Включает в себя логгирование и вывод стека.
/// </summary>
public sealed class Logger
{
	private static LogContext _logger = null;

	/// <summary>
	/// Every method reaches the buffers through this accessor, so all callers share one context.
	/// </summary>
	private static LogContext logger()
	{
		return _logger;
	}

	public static bool IsEnabled = false;
	public static bool IsVerbose = false;

	public static int Level = 0;
	public static void LogRaw(string e)
	{
		if(IsEnabled)
			logger().asr.Append(e + Environment.NewLine);
	}

	public static void LogMessage(string e)
	{
		if (IsEnabled)
		{
			AppendMessage(e);
		}
	}

	/// <summary>
	/// The bool argument's value is never read; picking this overload is what lets text through
	/// when only IsVerbose is set, and the warning, detailed and exception overloads work the same
	/// way.
	/// </summary>
	public static void LogMessage(string e, bool @as)
	{
		if (IsEnabled||IsVerbose)
		{
			AppendMessage(e);
		}
	}

	private static void AppendMessage(string e)
	{
		logger().asr.Append("\r\n!!!" + e + Environment.NewLine);
	}

	public static void LogWarning (string e)
	{
		if (IsEnabled)
		{
			AppendWarning(e);
		}
	}

	public static void LogWarning (string e, bool @as)
	{
		if (IsEnabled||IsVerbose)
		{
			AppendWarning(e);
		}
	}

	private static void AppendWarning(string e)
	{
      		logger().asr.Append("\r\n#ERROR# " + e + "#N#");
	}

	public static void LogDetailed(string e)
	{
		if(IsEnabled)
		{		
			AppendDetailed(e);
		}
	}
    
	public static void LogDetailed(string e, bool @as)
	{
		if(IsEnabled||IsVerbose)
		{		
			AppendDetailed(e);
		}
	}
    
 	public static void LogException(Exception e)
		{
			if(IsEnabled)
			{		
				AppendException(e);
			}
		}
    
 	public static void LogException(Exception e, bool @as)
		{
			if(IsEnabled||IsVerbose)
			{		
				AppendException(e);
			}
		}

	public static void TraceCaller(string e)
	{
		if (IsTraceEnabled() == true)
		{
			var method = "";
			var frame = new StackTrace(true);
			// Frame 0 is TraceCaller and frame 1 its caller, so frame 2 is the caller's caller;
			// the check skips the header when the stack is shallower.
			if (frame.GetFrame(2) != null)
			{
				// For a method name containing "__", the text is kept from one character past the
				// last "__", so "Run__Step" gives "_Step".
				method = method + "Class: " + frame.GetFrame(2).GetMethod().DeclaringType.Name + "\r\n" +
				         "Mehtod: " + (frame.GetFrame(2).GetMethod().Name.Contains("__") ? frame.GetFrame(2).GetMethod().Name.Substring(frame.GetFrame(2).GetMethod().Name.LastIndexOf("__") + 1) : frame.GetFrame(2).GetMethod().Name) + "\r\n" +
				         "Time: " + @System.DateTime.Now.ToString("HH:mm:ss:fff") + "\r\n";
			}

			method = method + StringTable.ku(2103506328) + @e + "\r\n";
			logger().ass.Append(method);
		}
	}

	public static void TraceCode(int e)
	{
		if (IsTraceEnabled() == true)
		{
			var method = string.Empty;
			// A count of -99 is written as the no-mapping text instead of a number; any other
			// value is printed as is.
			method = method + "Row Count: " + (e == -99 ? "No correct Mapping exist" : e.ToString()) + "\r\n";
			method += @"-------------------------";
			logger().ass.Append(method);
		}
	}

	public static void TraceException(Exception e)
	{
		if (IsTraceEnabled() == true)
		{
			var method = string.Empty;
			method = method + "#EXCEPTION# >>: " + e.Message + ((e.InnerException != null) ? "\r\n" + e.InnerException.Message : string.Empty) + "#N#";
			method += @"-------------------------";
			logger().ass.Append(method);
		}
	}

	private static void AppendDetailed(string e)
	{
		var method = string.Empty;
		// Frame 0 is this helper and frame 1 the public LogDetailed overload, so frame 2 is the
		// code that asked to log; calling this helper from elsewhere shifts the reported location.
		var frame = new StackTrace(true);
			method = method + "Class: " + Path.GetFileName(frame.GetFrame(2).GetFileName()) + "#N#";
			method = method + "Method: " + frame.GetFrame(2).GetMethod().Name + "#N#";
			method = method + "LINE: " + frame.GetFrame(2).GetFileLineNumber().ToString() + "\r\n";

			method = method + @"!" + e + "\r\n";

			method = method + "_@" + @System.DateTime.Now.ToString("HH:mm:ss:fff") + "\r\n";
			method += @"-------------------------";
		logger().asr.Append(method);
	}

	private static void AppendException(Exception e)
	{
		var method = string.Empty;
		// Built from the exception, so frame 0 is the deepest recorded frame of the exception's
		// trace, not the logging code.
		var frame = new StackTrace(e, true);
			method = method + "Class: " + Path.GetFileName(frame.GetFrame(0).GetFileName()) + "#N#";
			method = method + "Method: " + frame.GetFrame(0).GetMethod().Name + "#N#";
			method = method + "LINE: " + frame.GetFrame(0).GetFileLineNumber().ToString() + "\r\n";
			// Only the first inner exception's message is added.
			method = method + "#EXCEPTION# >>: " + e.Message + ((e.InnerException != null) ? "\r\n" + e.InnerException.Message : string.Empty) + "#N#";

			method = method + "_@" + @System.DateTime.Now.ToString("HH:mm:ss:fff") + "\r\n";
			method += @"-------------------------";
		logger().asr.Append(method);
	}

	public static string GetLogText()
	{
		return logger().asr.ToString();
	}

	public static string GetTraceText()
	{
		return logger().ass.ToString();
	}

	public static void ClearTrace()
	{
		logger().ass = new StringBuilder();
	}
	public static void ClearLog()
	{
		logger().asr = new StringBuilder();
	}
	public static bool IsTraceEnabled()
    {
				return false;
    }
}
