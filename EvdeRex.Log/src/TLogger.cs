/*
 * Forwards messages at six levels to one shared NLog logger named "Logger", passing the format
 * string and arguments through; Debug also echoes the formatted text to the console in gray.
 */
#define DEBUG
#define TRACE
using System.Diagnostics;
using NLog;
using System;

namespace EvdeRex.Log
{
    public static class TLogger
    {
        /// <summary>
        /// Despite its name, this writes at NLog's Trace level, like any other trace message.
        /// </summary>
        public static void TraceConnection(string str, params object[] args)
        {
            logger.Trace(str, args);
        }
        
        /// <summary>
        /// Calls are removed at compile time from callers where DEBUG is undefined, skipping both
        /// the NLog write and the console echo.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string str, params object[] args)
        {
            logger.Debug(str, args);
            Console.ForegroundColor = ConsoleColor.Gray;
            // Without arguments the text is written as it is, so braces in it need no escaping.
            Console.WriteLine(args.Length > 0 ? String.Format(str, args) : str);
        }

        public static void Info(string str, params object[] args)
        {
            logger.Info(str, args);
        }
        
        public static void Warn(string str, params object[] args)
        {
            logger.Warn(str, args);
        }
        
        public static void Error(string str, params object[] args)
        {
            logger.Error(str, args);
        }
        
        public static void Fatal(string str, params object[] args)
        {
            logger.Fatal(str, args);
        }
		
		/// <summary>
		/// Initialized before any method first runs, so every method writes through this one
		/// logger.
		/// </summary>
		private static NLog.Logger logger = NLog.LogManager.GetLogger("Logger");
    }
}
