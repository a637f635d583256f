/*
 * License details used for update checks: an optional ID and expiry date.
 */
namespace ZENVAREL.Update;

using System;


public interface IUpdateLicenseInfo
{
    string? LicenseId { get; }

    DateTimeOffset? ExpiryDate { get; }
}
