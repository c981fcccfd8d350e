using UnityEngine;

/// <summary>
/// Error logging that can be switched off. Scripts call it without the Welrinor namespace.
/// </summary>
public static class WelrinorLog
{
    public enum LoggingLevel
    {
        NONE, ERROR
    }

    private static LoggingLevel level = LoggingLevel.ERROR;

    public static void SetLoggingLevel(LoggingLevel loggingLevel)
    {
        level = loggingLevel;
    }

    public static void Error(string message, Object context = null)
    {
        if (level != LoggingLevel.NONE)
        {
            Debug.LogError(message);
        }
    }
}
