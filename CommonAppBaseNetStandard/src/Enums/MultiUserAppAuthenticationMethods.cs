/*
 * Authentication methods with explicit values; NotSet is an alias of NotConfigured, and both equal
 * 0.
 */
namespace CommonAppBaseNetStandard.Enums
{
    public enum MultiUserAppAuthenticationMethods
    {
        NotConfigured = 0, NotSet = NotConfigured, Pin = 1, ChipCard = 2, SingleUserApp = 3, ChipCardOrSingleUserApp = 10, PinOrSingleUserApp = 11
    }
}
