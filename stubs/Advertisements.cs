// Plain stand-in for the ad service: it keeps the consent choice and whether it was initialised,
// and shows no ad.
using System;

public class Advertisements
{
    public static readonly Advertisements Instance = new Advertisements();

    public bool? UserConsent;

    public bool Initialized;

    public bool UserConsentWasSet() => UserConsent.HasValue;

    public void SetUserConsent(bool accept) => UserConsent = accept;

    public void Initialize()
    {
        Initialized = true;
        Console.WriteLine($"Ads: initialised, user consent {UserConsent}");
    }
}
