/*
 * Static logging helpers over one class-level NLog logger. SortProcess, ShowResource and
 * SplitAddin write a trace or error entry while holding a shared lock. ShowPane writes an
 * exception and its inner-exception chain, and for a FaultException also the value of its Code
 * property. The remaining methods format argument lists or sequence lengths and write them at
 * trace or info level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using NLog;

namespace Common.Tools
{
    /// <summary>
    /// 日志工具。
    /// </summary>
    public static class LogTool
    {
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Only the SortProcess, ShowResource and SplitAddin overloads take this lock; the other
        /// methods write without it.
        /// </summary>
        private static readonly object syncRoot = new object();

        /// <summary>
        /// 记录跟踪信息。
        /// </summary>
        public static void SortProcess(string message)
        {
            bool lockTaken = false;
            object obj = default;

            try
            {
                // Enter sets lockTaken only after the lock is held, so the finally block exits
                // only a lock that this call actually owns.
                Monitor.Enter(obj = syncRoot, ref lockTaken);
                logger.Trace(message);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        public static void ShowResource(Exception exception)
        {
            bool lockTaken = false;
            object obj = default;

            try
            {
                Monitor.Enter(obj = syncRoot, ref lockTaken);
                // The exception's own message becomes the entry text; SplitAddin(Exception) does
                // the same.
                logger.Error(exception.Message, exception);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        public static void ShowResource(string message, Exception exception)
        {
            bool lockTaken = false;
            object obj = default;

            try
            {
                Monitor.Enter(obj = syncRoot, ref lockTaken);
                logger.Error(message, exception);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        /// <summary>
        /// Writes exactly as ShowResource(string, Exception) does.
        /// </summary>
        public static void SplitAddin(string message, Exception exception)
        {
            bool lockTaken = false;
            object obj = default;

            try
            {
                Monitor.Enter(obj = syncRoot, ref lockTaken);
                logger.Error(message, exception);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        public static void SplitAddin(Exception exception)
        {
            bool lockTaken = false;
            object obj = default;

            try
            {
                Monitor.Enter(obj = syncRoot, ref lockTaken);
                logger.Error(exception.Message, exception);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        public static void ConnectBookmark(object obj, string message, NLog.LogLevel level)
        {
            // There are three cases. Null writes a fixed note at the given level, an exception
            // goes through ShowPane with the caller's message, and any other object is written
            // using its ToString value.
            if (obj == null)
            {
                logger.Log(level, "输入的参数为空。", message);
                return;
            }

            Exception x = obj as Exception;
            if (x != null)
            {
                ShowPane(x, logger, message, level);
                return;
            }

            logger.Log<string, string>(level, "接口返回的状态参数不为True。", message, obj.ToString());
        }

        public static void ShowPane(Exception ex, NLog.Logger logger, string message)
        {
            ShowPane(ex, logger, message, NLog.LogLevel.Error);
        }

        public static void ShowPane(Exception ex, NLog.Logger logger, string message, NLog.LogLevel level)
        {
            // A missing logger is itself reported as an error, and then the class logger takes its
            // place so the exception is still written.
            if(logger == null)
            {
                LogTool.logger.Error("ShowPane() : missing argument 'logger'.");
                logger = LogTool.logger;
            }

            // Entries are written in this order: the top exception with its message, the same
            // exception with the caller's text, then each inner exception.
            logger.Log(level, "message:" + ex.Message, ex);
            Exception innerEx = ex.InnerException;
            logger.Log(level, message, ex);

            // Example: if ex wraps A and A wraps B, this loop writes A, then B, and stops because
            // B's inner exception is null.
            while (innerEx != null)
            {
                logger.Log(level, "InnerException.", innerEx);
                innerEx = innerEx.InnerException;
            }

            if (ex is FaultException faultEx)
            {
                Type type = faultEx.GetType();
                PropertyInfo[] properties = type.GetProperties();
                // Reflection picks the first public property named exactly Code, so every
                // FaultException subtype is handled the same way.
                PropertyInfo pi = properties.Where(IsCodeProperty).FirstOrDefault();
                if (pi == null)
                {
                    return;
                }

                object target = pi.GetValue(faultEx, null);
                if (target == null)
                {
                    return;
                }

                // A Code value that is itself an exception goes back through this method, labelled
                // FaultException.Code; any other value is written as text after a colon.
                Exception faultException = target as Exception;
                if (faultException == null)
                {
                    logger.Log(level, ":" + target);
                    return;
                }

                ShowPane(faultException, logger, "FaultException.Code", level);
            }
        }

        public static T[] ResolveAddin<T>(IEnumerable<T> source, string message)
        {
            // ToArray enumerates source once, and the array is returned so callers need not
            // enumerate again. Example: three strings with message m log m：物件序列的长度为3。类型是String。
            T[] result = source.ToArray();
            logger.Info<string, int, string>("{0}：物件序列的长度为{1}。类型是{2}。", message, result.Count(), typeof(T).Name);
            return result;
        }

        public static void SearchStream(string message, params object[] parameters)
        {
            // With no parameters, only the message is written, prefixed with 消息：.
            if (parameters.Length == 0)
            {
                logger.Trace("消息：" + message);
                return;
            }

            string argsMessage = string.Empty;
            // Each value is followed by ；, and null is shown as 'null'. Example: ("a", null, 5)
            // gives a；'null'；5；.
            foreach (object item in parameters)
            {
                if (item == null)
                {
                    argsMessage += "'null'";
                }
                else
                {
                    argsMessage += item.ToString();
                }

                argsMessage += "；";
            }

            logger.Trace(string.Format("{0}参数列表：{1}", message, argsMessage));
        }

        /// <summary>
        /// Produces the same output as SearchStream.
        /// </summary>
        public static void PublishProject(string message, params object[] parameters)
        {
            if (parameters.Length == 0)
            {
                logger.Trace("消息：" + message);
                return;
            }

            string argsMessage = string.Empty;
            foreach (object item in parameters)
            {
                if (item == null)
                {
                    argsMessage += "'null'";
                }
                else
                {
                    argsMessage += item.ToString();
                }

                argsMessage += "；";
            }

            logger.Trace(string.Format("{0}参数列表：{1}", message, argsMessage));
        }

        private static bool IsCodeProperty(PropertyInfo p)
        {
            return p.Name == "Code";
        }

    }
}
