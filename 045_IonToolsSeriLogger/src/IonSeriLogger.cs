/*
 * Wraps a Serilog ILogger so that each logging call returns at once and the real write happens
 * later through a LogWriterAsync queue. Every level method and Write overload captures its
 * arguments in a closure and hands it to Enqueue; when run, the closure calls the same overload on
 * the writer's GetILogger(). Calls that must return a value (IsEnabled, BindMessageTemplate,
 * BindProperty, ForContext(Type)) go straight to the inner logger instead. An instance comes
 * either from an IonLoggerConfig, which sets up the inherited logger and a process-exit dispose,
 * or from an existing ILogger. Dispose waits on the writer's handle, then releases the writer and
 * the logger.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Ion.Tools.SeriLogger.Base;
using Ion.Tools.SeriLogger.Config;
using Ion.Tools.SeriLogger.Engine;

namespace Ion.Tools.SeriLogger;

/// <summary>
/// Implements Serilog's ILogger plus IIonSeriLogger; both constructors are private, so instances
/// come only from the two CreateLogger factories.
/// </summary>
public class IonSeriLogger : IonSeriLoggerBase, IIonSeriLogger
{
    /// <summary>
    /// Owns the write queue; every deferred call and every synchronous query method reaches the
    /// real logger through its GetILogger().
    /// </summary>
    private readonly LogWriterAsync _logWriterAsync;
    /// <summary>
    /// Stays null when the instance is built from an ILogger, so GetLoggerConfig then returns null.
    /// </summary>
    private readonly IonLoggerConfig _loggerConfig;

    /// <summary>
    /// By the time this returns, the startup lines are already enqueued, though not necessarily
    /// written.
    /// </summary>
    public static IIonSeriLogger CreateLogger(IonLoggerConfig loggerConfig)
    {
        return new IonSeriLogger(loggerConfig);
    }

    /// <summary>
    /// Wraps a logger the caller has already configured: no config, no process-exit hook, and no
    /// startup lines except one notice.
    /// </summary>
    public static IIonSeriLogger CreateLogger(ILogger iLogger)
    {
        return new IonSeriLogger(iLogger);
    }
        
    private IonSeriLogger(IonLoggerConfig loggerConfig)
    {
        // Runs before the writer is created, so the writer receives the inherited ILogger as it
        // stands after this call.
        CreateLoggerFromConfig(loggerConfig, isAsyncLogger: true);
        _loggerConfig = loggerConfig;
        // The writer gets the same ILogger the base class holds, so the queued closures and
        // Dispose act on one logger instance.
        _logWriterAsync = new LogWriterAsync(ILogger);
        // A program that ends without disposing the logger still gets what it logged.
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Dispose();
            
        // A null config skips only the level line; the folder line and the InfoLogList entries are
        // still enqueued after it.
        if (_loggerConfig != null)
            this.Information("Async Logger started with level: {level}", _loggerConfig.MinimumLevel);
        
        this.Information("Async Logger initiated in folder: {folder}", _seriLogFolder);

        // Each entry is passed as a message template, so any braces in it are read as property
        // placeholders.
        foreach (var infoLog in InfoLogList.Value)
        {
            Information(infoLog);
        }
    }

    private IonSeriLogger(ILogger iLogger)
    {
        // The given logger goes straight into the writer; this path touches neither the inherited
        // ILogger nor _seriLogFolder.
        _logWriterAsync = new LogWriterAsync(iLogger);
        // This notice is the only line enqueued on this path, since there is no folder or config
        // to report.
        Information("Async Logger initiated using iLogger instance!");
    }
    ///
    /// ILogger implementation
    /// 
    public ILogger ForContext(ILogEventEnricher enricher)
    {
        // The enricher is ignored: only a Debug note is queued and this same wrapper is returned,
        // so events logged through the result carry no extra properties.
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug("==> Called ForContext(IEnumerable<ILogEventEnricher> enrichers): NOT SUPPORTED!!! Returning THIS <==");
        });
        return this;
    }

    public ILogger ForContext(IEnumerable<ILogEventEnricher> enrichers)
    {
        // The collection is dropped as well, and the note is written at Debug, so it appears only
        // when the configured minimum level admits Debug.
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug("==> Called ForContext(IEnumerable<ILogEventEnricher> enrichers): NOT SUPPORTED!!! Returning THIS <==");
        });
        return this;
    }

    public ILogger ForContext(string propertyName, object value, bool destructureObjects = false)
    {
        // The property is not attached; for example, ForContext("OrderId", 42).Information("x")
        // writes "x" with no OrderId property.
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug("==> Called ForContext(string propertyName, object value, bool destructureObjects = false): NOT SUPPORTED!!! Returning THIS <==");
        });
        return this;
    }

    public ILogger ForContext<TSource>()
    {
        // Unlike ForContext(Type), the generic form does not delegate, so no SourceContext
        // property is added.
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug("==> Called ForContext<TSource>(): NOT SUPPORTED!!! Returning THIS <==");
        });
        return this;
    }

    public ILogger ForContext(Type source)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug("==> Called ForContext(Type source): NOT SUPPORTED!!! Returning THIS <==");
        });
        // Returns the inner logger's contextual child rather than a wrapper, so events logged
        // through it skip the queue and go directly into the inner Serilog pipeline.
        return _logWriterAsync.GetILogger().ForContext(source);
    }

    /// <summary>
    /// The LogEvent is already built, so its timestamp and properties are fixed now; only the
    /// dispatch to sinks waits for the closure to run.
    /// </summary>
    public void Write(LogEvent logEvent)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(logEvent);
        });
    }

    /// <summary>
    /// The inner logger takes the event timestamp when the closure runs, so under a backlog the
    /// timestamp can trail the moment of this call.
    /// </summary>
    public void Write(LogEventLevel level, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, messageTemplate);
        });
    }

    /// <summary>
    /// Generic overloads pass the same type parameters on to the inner logger, so the values reach
    /// it without being packed into an object array.
    /// </summary>
    public void Write<T>(LogEventLevel level, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue);
        });
    }

    /// <summary>
    /// Up to three values use these typed overloads; a fourth value moves the call to the params
    /// form, which allocates an array.
    /// </summary>
    public void Write<T0, T1>(LogEventLevel level, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Write<T0, T1, T2>(LogEventLevel level, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    /// <summary>
    /// The params array is captured by reference. If values[0] is 1 when Write(level, "{A}",
    /// values) is called and is set to 2 before the closure runs, the entry logs A = 2.
    /// </summary>
    public void Write(LogEventLevel level, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// Exception overloads capture the exception object too; its message and stack trace are
    /// rendered later, when the closure runs.
    /// </summary>
    public void Write(LogEventLevel level, Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, exception, messageTemplate);
        });
    }

    public void Write<T>(LogEventLevel level, Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, exception, messageTemplate, propertyValue);
        });
    }

    public void Write<T0, T1>(LogEventLevel level, Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Write<T0, T1, T2>(LogEventLevel level, Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Write(LogEventLevel level, Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Write(level, exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// Answered synchronously by the inner logger, because a return value cannot wait for the
    /// queue; a caller can skip building costly arguments when this returns false.
    /// </summary>
    public bool IsEnabled(LogEventLevel level)
    {
        return _logWriterAsync.GetILogger().IsEnabled(level);
    }

    /// <summary>
    /// Verbose and every level method after it follow the Write pattern: one closure per call,
    /// forwarding to the inner overload with the same name and number of arguments.
    /// </summary>
    public void Verbose(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(messageTemplate);
        });
    }

    /// <summary>
    /// Mutable objects passed as property values are read when the closure runs, so changes made to
    /// them after this call can show in the output.
    /// </summary>
    public void Verbose<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(messageTemplate, propertyValue);
        });
    }

    public void Verbose<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Verbose<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    /// <summary>
    /// Nothing here checks that the number of values matches the template's placeholders; any
    /// mismatch is left to the inner logger when the closure runs.
    /// </summary>
    public void Verbose(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(messageTemplate, propertyValues);
        });
    }

    public void Verbose(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(exception, messageTemplate);
        });
    }

    public void Verbose<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(exception, messageTemplate, propertyValue);
        });
    }

    public void Verbose<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Verbose<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Verbose(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Verbose(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// Debug calls are enqueued even when Debug is below the minimum level, because filtering
    /// happens only inside the inner logger; checking IsEnabled first avoids the queue cost.
    /// </summary>
    public void Debug(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(messageTemplate);
        });
    }

    public void Debug<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(messageTemplate, propertyValue);
        });
    }

    public void Debug<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Debug<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Debug(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(messageTemplate, propertyValues);
        });
    }

    public void Debug(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(exception, messageTemplate);
        });
    }

    public void Debug<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(exception, messageTemplate, propertyValue);
        });
    }

    public void Debug<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Debug<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Debug(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Debug(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// The constructor's startup lines come through this overload and the single-value generic one,
    /// so they are queued like any caller's message.
    /// </summary>
    public void Information(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(messageTemplate);
        });
    }

    public void Information<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(messageTemplate, propertyValue);
        });
    }

    public void Information<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Information<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    /// <summary>
    /// An explicitly built object[] lands here; when the closure runs, the template's placeholders
    /// are matched to the array elements in order.
    /// </summary>
    public void Information(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(messageTemplate, propertyValues);
        });
    }

    public void Information(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(exception, messageTemplate);
        });
    }

    public void Information<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(exception, messageTemplate, propertyValue);
        });
    }

    public void Information<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Information<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Information(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Information(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// Nothing here looks at the level; Warning through Fatal differ from Verbose only in the inner
    /// method each closure calls.
    /// </summary>
    public void Warning(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(messageTemplate);
        });
    }

    public void Warning<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(messageTemplate, propertyValue);
        });
    }

    public void Warning<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Warning<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    /// <summary>
    /// A null array is captured and forwarded as it is; how it is handled is left to the inner
    /// logger.
    /// </summary>
    public void Warning(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(messageTemplate, propertyValues);
        });
    }

    public void Warning(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(exception, messageTemplate);
        });
    }

    public void Warning<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(exception, messageTemplate, propertyValue);
        });
    }

    public void Warning<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Warning<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Warning(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Warning(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// The exception overloads below keep the exception as a separate argument, so sinks receive it
    /// on the event rather than only as text in the message.
    /// </summary>
    public void Error(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(messageTemplate);
        });
    }

    public void Error<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(messageTemplate, propertyValue);
        });
    }

    public void Error<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Error<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Error(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(messageTemplate, propertyValues);
        });
    }

    public void Error(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            // The captured reference is logged as it is, so an exception the caller wraps or
            // rethrows in the meantime is still the object that appears.
            _logWriterAsync.GetILogger().Error(exception, messageTemplate);
        });
    }

    public void Error<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(exception, messageTemplate, propertyValue);
        });
    }

    public void Error<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Error<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Error(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Error(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// A Fatal entry is still only queued; when the instance is built from a config, a process that
    /// exits right after this call relies on the process-exit dispose to get it written.
    /// </summary>
    public void Fatal(string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(messageTemplate);
        });
    }

    public void Fatal<T>(string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(messageTemplate, propertyValue);
        });
    }

    public void Fatal<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Fatal<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Fatal(string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// A null exception is passed through unchanged and gives an event with no exception attached.
    /// </summary>
    public void Fatal(Exception exception, string messageTemplate)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(exception, messageTemplate);
        });
    }

    public void Fatal<T>(Exception exception, string messageTemplate, T propertyValue)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(exception, messageTemplate, propertyValue);
        });
    }

    public void Fatal<T0, T1>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(exception, messageTemplate, propertyValue0, propertyValue1);
        });
    }

    public void Fatal<T0, T1, T2>(Exception exception, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(exception, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
        });
    }

    public void Fatal(Exception exception, string messageTemplate, params object[] propertyValues)
    {
        _logWriterAsync.Enqueue(() =>
        {
            _logWriterAsync.GetILogger().Fatal(exception, messageTemplate, propertyValues);
        });
    }

    /// <summary>
    /// Parses the template and binds the values directly on the inner logger, bypassing the queue,
    /// so the out parameters are filled before this returns.
    /// </summary>
    public bool BindMessageTemplate(string messageTemplate, object[] propertyValues, out MessageTemplate parsedTemplate, out IEnumerable<LogEventProperty> boundProperties)
    {
        return _logWriterAsync.GetILogger().BindMessageTemplate(messageTemplate, propertyValues, out parsedTemplate, out boundProperties);
    }

    /// <summary>
    /// Also a synchronous pass-through; destructureObjects is forwarded to the inner logger
    /// unchanged.
    /// </summary>
    public bool BindProperty(string propertyName, object value, bool destructureObjects, out LogEventProperty property)
    {
        return _logWriterAsync.GetILogger().BindProperty(propertyName, value, destructureObjects, out property);
    }

    /// <summary>
    /// Reading the config does not rebuild or reconfigure the logger that was built from it.
    /// </summary>
    public IonLoggerConfig GetLoggerConfig()
    {
        return _loggerConfig;
    }

    /// <summary>
    /// Hands out the writer's own handle; Dispose waits on it for at most 5000 ms, and callers can
    /// wait on the same handle.
    /// </summary>
    public WaitHandle GetWaitHandle()
    {
        return _logWriterAsync.GetWaitHandle();
    }
    
    /// <summary>
    /// On explicit dispose, lets the queue writer finish what is queued, then closes the logger
    /// this instance built, which flushes its asynchronous file writers. The null check covers a
    /// partly built instance.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // When called with false, nothing is released here.
        if (disposing)
        {
            // The bool result of WaitOne is ignored, so after 5000 ms disposal goes ahead whether
            // or not the handle was signalled.
            _logWriterAsync?.GetWaitHandle().WaitOne(5000);
            // The writer, which received the logger at construction, is disposed before that
            // logger is closed.
            _logWriterAsync?.Dispose();
            (ILogger as IDisposable)?.Dispose();
        }
    }
}
