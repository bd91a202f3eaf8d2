/*
 * On Awake, initializes Advertisements, first recording consent as false only when no consent has
 * been stored yet.
 */
using UnityEngine;

namespace Assets.CarChase.Core.Managers
{
    public class AdInitializer : MonoBehaviour
    {
        void Awake()
        {
            if (!Advertisements.Instance.UserConsentWasSet())
            {
                Advertisements.Instance.SetUserConsent(false);
                Advertisements.Instance.Initialize();
            }
            else
            {
                Advertisements.Instance.Initialize();
            }
        }
    }
}
