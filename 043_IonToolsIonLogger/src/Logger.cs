/*
 * Wraps a Serilog ILogger so that each logging call is handed to an IonLoggerAsync writer as an
 * action through Enqueue, rather than being written directly. A logger built from a config also
 * creates an EventBus and passes it to the base's CreateIonLoggerFromConfig, and callers can
 * subscribe to IonMessage items on that bus. A logger built from an existing ILogger, including
 * every ForContext child, has no bus. Queries such as IsEnabled and the binding methods run
 * directly against the wrapped logger. Disposal waits briefly on the writer's wait handle and then
 * disposes the writer.
 */
using Ion.Tools.EventBus;
using Ion.Tools.EventBus.Config.Interfaces;
using Ion.Tools.IonLogger.Base;
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Engine;
using Ion.Tools.IonLogger.Models;

using Serilog;
using Serilog.Core;
using Serilog.Events;

using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Tools.IonLogger
{
    /// <summary>
    /// Serves as both IIonLogger and Serilog's ILogger by forwarding to one wrapped logger. Each
    /// instance owns its own IonLoggerAsync, so a ForContext child and its parent are disposed
    /// separately.
    /// </summary>
    public class Logger : IonSeriLoggerBase, IIonLogger, ILogger, IDisposable
    {
        /// <summary>
        /// Holds the wrapped ILogger. Every log method reads that logger back through GetILogger
        /// inside the queued action instead of keeping its own field. Both constructors set it, and
        /// nothing replaces it afterwards.
        /// </summary>
        private readonly IonLoggerAsync _logWriterAsync;
        /// <summary>
        /// Null for instances made from an ILogger, and the two event-bus methods check for that.
        /// It is internal, so other code in the assembly can reach it directly.
        /// </summary>
        internal EventBus.EventBus _eventBus;
        /// <summary>
        /// Guards Dispose(bool) so the writer is disposed at most once when Dispose or
        /// DisposeLogger is called again.
        /// </summary>
        private bool _disposedValue;

        /// <summary>
        /// Builds a fully configured logger. A null config makes the constructor throw
        /// ArgumentNullException before anything is created.
        /// </summary>
        public static IIonLogger Create(IonLoggerConfig loggerConfig)
        {
            return new Logger(loggerConfig);
        }

        /// <summary>
        /// Wraps an existing Serilog ILogger with no configuration or event bus. Unlike ForContext,
        /// which uses the same constructor, this method also logs one startup line.
        /// </summary>
        public static IIonLogger Create(ILogger iLogger)
        {
            var theLogger = new Logger(iLogger);

            // This line goes through Enqueue like any other message, so it may not be written yet
            // when Create returns.
            theLogger.Information("Async Logger initiated using iLogger instance!");

            return theLogger;
        }

        private Logger(IonLoggerConfig loggerConfig)
        {
            if(loggerConfig is null)
            {
                throw new ArgumentNullException($"{nameof(IonLoggerConfig) } not allowed NULL!!!");
            }
            // The cast makes the null argument select the constructor taking
            // IEventBusConfiguration. The bus must exist before CreateIonLoggerFromConfig, which
            // receives it.
            _eventBus = new EventBus.EventBus((IEventBusConfiguration)null);
            CreateIonLoggerFromConfig(loggerConfig, _eventBus);

            // Created after CreateIonLoggerFromConfig so it wraps the ILogger as that call leaves
            // it. It must also come before the Information calls below: they go through this
            // writer and would hit a null field otherwise.
            _logWriterAsync = new IonLoggerAsync(ILogger);

            // The level line is logged only when cm is non-null. The folder line and each
            // InfoLogList entry are logged in every case.
            if(cm != null)
            {
                Information("Elsalix Async Logger started with level: {level}", cm.MinimumLevel);
            }

            Information("Async Logger initiated in folder: {folder}", _seriLogFolder);
            // Each InfoLogList entry is queued as its own Information message after the folder
            // line.
            foreach(var info in InfoLogList.Value)
            {
                Information(info);
            }
        }

        /// <summary>
        /// Used by Create(ILogger) and every ForContext method. It sets only the writer: _eventBus
        /// stays null, and none of the base configuration done by the other constructor runs.
        /// </summary>
        private Logger(ILogger iLogger)
        {
            _logWriterAsync = new IonLoggerAsync(iLogger);
        }

        #region Event bus

        /// <summary>
        /// Returns null rather than throwing when this instance has no bus, so callers must check
        /// the token before keeping it.
        /// </summary>
        public SubscriptionToken SubscribeToEventBus(Action<IonMessage> action)
        {
            if(_eventBus is null)
            {
                return null;
            }
            return _eventBus.Subscribe<IonMessage>(action);
        }

        /// <summary>
        /// True means a bus was present and Unsubscribe was called. It does not tell whether the
        /// token had been subscribed.
        /// </summary>
        public bool UnSubscribeFromEventBus(SubscriptionToken token)
        {
            if(_eventBus is null)
            {
                return false;
            }
            _eventBus.Unsubscribe(token);
            return true;
        }
        #endregion

        /// <summary>
        /// Returns cm as the base holds it. The ILogger constructor does not assign anything to it.
        /// </summary>
        public IonLoggerConfig GetLoggerConfig()
        {
            return cm;
        }

        #region ILogger methods

        #region Write methods

        /// <summary>
        /// The caller has already built the event, so its timestamp and properties are fixed at
        /// this point. Only handing it to the wrapped logger is deferred to the queued action.
        /// </summary>
        public void Write(LogEvent logEvent)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(logEvent);
            });
        }

        /// <summary>
        /// In the template overloads, the wrapped logger parses the template, binds values and
        /// stamps the event only when the queued action runs. If the writer runs it later, the
        /// timestamp is that of the write, not of this call. Level filtering also happens only
        /// then, because nothing is checked before enqueueing.
        /// </summary>
        public void Write(LogEventLevel level, string messageTemplate)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(level, messageTemplate);
            });
        }

        /// <summary>
        /// The generic overloads keep Serilog's typed signatures, but the lambda captures the
        /// arguments in a closure object, so each call still allocates.
        /// </summary>
        public void Write<T>(LogEventLevel level, string messageTemplate, T propertyValue)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue);
            });
            
        }

        public void Write<T0, T1>(LogEventLevel level, string messageTemplate, T0 propertyValue0, T1 propertyValue1)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue0, propertyValue1);
            });
        }

        /// <summary>
        /// The one-, two- and three-value generic forms mirror Serilog's own overloads. Four or
        /// more values bind to the params overload below.
        /// </summary>
        public void Write<T0, T1, T2>(LogEventLevel level, string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValue0, propertyValue1, propertyValue2);
            });
        }

        /// <summary>
        /// The lambda captures the array reference, not a copy. If the caller changes an element
        /// before the action runs, the changed value is what gets logged.
        /// </summary>
        public void Write(LogEventLevel level, string messageTemplate, params object[] propertyValues)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Write(level, messageTemplate, propertyValues);
            });
        }

        /// <summary>
        /// The exception overloads hand the exception to the wrapped logger as the event's
        /// exception, separate from the rendered template text.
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
        #endregion

        /// <summary>
        /// Answered synchronously by the wrapped logger, unlike the log methods. For example, check
        /// IsEnabled(LogEventLevel.Debug) before assembling a large object only meant for a Debug
        /// message, since a disabled Debug call is still queued.
        /// </summary>
        public bool IsEnabled(LogEventLevel level)
        {
            return _logWriterAsync.GetILogger().IsEnabled(level);
        }

        #region Verbose message
        /// <summary>
        /// This overload and every level overload below follow the Write pattern: one queued call
        /// to the matching method of the wrapped logger, with the same arguments.
        /// </summary>
        public void Verbose(string messageTemplate)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Verbose(messageTemplate);
            });
        }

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
        #endregion

        #region Debug message
        /// <summary>
        /// Debug calls follow the same queued path; the wrapped logger's minimum level, read when
        /// the action runs, decides whether they are written.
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

        /// <summary>
        /// A call with no values after the template binds to the single-string overload instead.
        /// With values, the array is forwarded as is, so the wrapped logger sees the same values in
        /// the same order.
        /// </summary>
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
        #endregion

        #region Information message
        public void Information(string messageTemplate)
        {
            _logWriterAsync.Enqueue(() =>
            {
                _logWriterAsync.GetILogger().Information(messageTemplate);
            });
        }

        /// <summary>
        /// The config constructor uses this form for its {level} and {folder} lines. For example,
        /// Information("... folder: {folder}", "logs") queues an action whose call renders the
        /// property folder as "logs".
        /// </summary>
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
        #endregion

        #region Warning message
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
        #endregion

        #region Error message
        /// <summary>
        /// Errors get no separate path: they use the same Enqueue call as the lower levels.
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

        /// <summary>
        /// A common form for caught exceptions. For example, Error(ex, "Save failed") queues one
        /// action, and the wrapped logger then writes an Error event carrying ex and the text "Save
        /// failed".
        /// </summary>
        public void Error(Exception exception, string messageTemplate)
        {
            _logWriterAsync.Enqueue(() =>
            {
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
        #endregion

        #region Fatal message
        /// <summary>
        /// Fatal is queued with the same Enqueue call as every other level, so code that ends the
        /// process right after it cannot assume the message has been written.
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
        #endregion
        #endregion

        #region Varia methods

        /// <summary>
        /// Runs directly rather than queued, because C# does not let a lambda use out parameters.
        /// The caller also needs parsedTemplate and boundProperties filled when the method returns.
        /// </summary>
        public bool BindMessageTemplate(string messageTemplate, object[] propertyValues, out MessageTemplate parsedTemplate, out IEnumerable<LogEventProperty> boundProperties)
        {
            return _logWriterAsync.GetILogger().BindMessageTemplate(messageTemplate, propertyValues, out parsedTemplate, out boundProperties);
        }

        /// <summary>
        /// Synchronous for the same reason: the wrapped logger assigns property before this method
        /// returns.
        /// </summary>
        public bool BindProperty(string propertyName, object value, bool destructureObjects, out LogEventProperty property)
        {
            return _logWriterAsync.GetILogger().BindProperty(propertyName, value, destructureObjects, out property);
        }
        #endregion

        #region Context creation
        /// <summary>
        /// Each ForContext builds a new Logger around the enriched Serilog logger through the
        /// ILogger constructor. The child has its own IonLoggerAsync, no event bus and no startup
        /// line, and disposing it leaves this parent's writer alone.
        /// </summary>
        public new IIonLogger ForContext(ILogEventEnricher enricher)
        {
            return new Logger(_logWriterAsync.GetILogger().ForContext(enricher));
        }

        public new IIonLogger ForContext(IEnumerable<ILogEventEnricher> enrichers)
        {
            return new Logger(_logWriterAsync.GetILogger().ForContext(enrichers));
        }

        /// <summary>
        /// destructureObjects defaults to false here, while the explicit ILogger version below
        /// always passes on the caller's value.
        /// </summary>
        public new IIonLogger ForContext(string propertyName, object value, bool destructureObjects = false)
        {
            return new Logger(_logWriterAsync.GetILogger().ForContext(propertyName, value, destructureObjects));
        }

        public new IIonLogger ForContext<TSource>()
        {
            return new Logger(_logWriterAsync.GetILogger().ForContext<TSource>());
        }

        public new IIonLogger ForContext(Type source)
        {
            return new Logger(_logWriterAsync.GetILogger().ForContext(source));
        }

        /// <summary>
        /// C# does not allow an interface member to be implemented with a different return type.
        /// These explicit ILogger members therefore forward to the public IIonLogger versions and
        /// return the same new Logger typed as ILogger.
        /// </summary>
        ILogger ILogger.ForContext(IEnumerable<ILogEventEnricher> enrichers)
        {
            return ForContext(enrichers);
        }

        ILogger ILogger.ForContext(string propertyName, object value, bool destructureObjects)
        {
            return ForContext(propertyName, value, destructureObjects);
        }

        ILogger ILogger.ForContext<TSource>()
        {
            return ForContext<TSource>();
        }

        ILogger ILogger.ForContext(Type source)
        {
            return ForContext(source);
        }

        ILogger ILogger.ForContext(ILogEventEnricher enricher)
        {
            return ForContext(enricher);
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Alias for Dispose, with the same once-only effect.
        /// </summary>
        public void DisposeLogger()
        {
            Dispose();
        }

        /// <summary>
        /// The finalizer only marks the instance disposed and does not touch the writer, since
        /// managed objects it references may already have been finalized.
        /// </summary>
        ~Logger()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(!_disposedValue)
            {
                if(disposing)
                {
                    // WaitOne(250) blocks for at most 250 ms, and its result is not checked. The
                    // writer is disposed after that whether or not the handle was signalled.
                    _logWriterAsync.GetWaitHandle().WaitOne(250);
                    _logWriterAsync.Dispose();
                }
                _disposedValue = true;
            }
        }
        #endregion

        /// <summary>
        /// Exposes the same handle that Dispose waits on, so callers can wait on it with their own
        /// timeout.
        /// </summary>
        public WaitHandle GetWaitHandle()
        {
            return _logWriterAsync.GetWaitHandle();
        }
    }
}
