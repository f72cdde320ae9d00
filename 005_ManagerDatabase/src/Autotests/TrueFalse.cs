/*
 * Two-value choice whose members show localized text, looked up by key in the shared resources
 * class; True is 0 and False is 1.
 */
using Manager.Database.Attributes;
using ResourceDealer;

namespace Manager.Database.Autotests
{
    public enum TrueFalse
    {
        [LocalizedDescription("True", typeof(ResourceDealer.Properties.Resources))]
        True = 0,

        [LocalizedDescription("False", typeof(ResourceDealer.Properties.Resources))]
        False = 1
    }
}
