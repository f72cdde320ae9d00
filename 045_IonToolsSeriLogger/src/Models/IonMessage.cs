/*
 * Holds one log call with read-only properties: a level, an optional exception, a message
 * template, and either a single property value or an array of them. The six constructors cover
 * each combination. Properties a constructor does not set stay null, so, unless the caller passed
 * null, the non-null properties show which form was used.
 */
using System;
using Ion.Tools.SeriLogger.Config;

namespace Ion.Tools.SeriLogger.Models;

internal class IonMessage
{
    internal EventLevel EventLevel { get; }
    internal Exception Exception { get; }
    public string MessageTemplate { get; }
    public object PropertyValue { get; }
    /// <summary>
    /// Set only by the array constructors; the array is stored by reference, so later changes made
    /// by the caller show through.
    /// </summary>
    public object[] PropertyValues { get; }

    public IonMessage(EventLevel eventLevel, string messageTemplate)
    {
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
    }
        
    public IonMessage(EventLevel eventLevel, string messageTemplate, object propertyValue)
    {
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
        PropertyValue = propertyValue;
    }
        
    public IonMessage(EventLevel eventLevel, string messageTemplate, object[] propertyValues)
    {
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
        PropertyValues = propertyValues;
    }
        
    public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate)
    {
        Exception = exception;
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
    }
        
    public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate, object propertyValue)
    {
        Exception = exception;
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
        PropertyValue = propertyValue;
    }
        
    public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate, object[] propertyValues)
    {
        Exception = exception;
        EventLevel = eventLevel;
        MessageTemplate = messageTemplate;
        PropertyValues = propertyValues;
    }
}
