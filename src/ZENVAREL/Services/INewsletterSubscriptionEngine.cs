namespace ZENVAREL.Services;

/// <summary>
/// Have the user subscribe to the newsletter
/// </summary>
public interface INewsletterSubscriptionEngine
{
    /// <summary>
    /// strSource is optional and may be null.
    /// </summary>
    bool Subscribe(Subscriber s, string? strSource = null);
}
