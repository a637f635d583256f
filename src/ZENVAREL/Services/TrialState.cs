/*
 * Licensing states from trial through registration, including invalid and expired states.
 */
namespace ZENVAREL.Services;

#pragma warning disable 1591

public enum TrialState
{
    Invalid,
    TrialInactive,
    TrialActive,
    TrialExpired,
    Registered,
    InvalidRegistration
}
