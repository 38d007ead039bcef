/*
 * Connects the in-app purchase events to vehicle unlocking and analytics. Awake caches the vehicle
 * selection, analytics and player singletons that the event handlers use later, and
 * OnEnable/OnDisable subscribe and unsubscribe the handlers only while the component is enabled.
 * The static helpers turn an integer vehicle id into the string product id the store works with. A
 * restore sets the restoringPurchases flag, which makes the handler ignore per-item success events
 * until the "restore" success event rebuilds every vehicle state at once.
 */
using UnityEngine;

public class FlailRiderIAP : MonoBehaviour
{
    VehicleSelection vs;
    FlailRiderAnalytics analytics;
    FlailRider.Player player;

    void Awake()
    {
        vs = VehicleSelection.Instance;
        analytics = FlailRiderAnalytics.Instance;
        player = FlailRider.Player.Instance;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        SIS.IAPManager.purchaseSucceededEvent += OnPurchaseSucceeded;
        SIS.IAPManager.purchaseFailedEvent += OnPurchaseFailed;
    }

    private void OnDisable()
    {
        SIS.IAPManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
        SIS.IAPManager.purchaseFailedEvent -= OnPurchaseFailed;
    }

    public static void PurchaseVehicle(int id)
    {
        SIS.IAPManager.PurchaseProduct(id.ToString());
    }

    public static void SetPrizeVehiclePurchased(int id)
    {
        SIS.DBManager.SetToPurchased(id.ToString());
    }

    public static string GetPrice(int id)
    {
        return SIS.IAPManager.GetIAPObject(id.ToString()).realPrice;
    }

    /// <summary>
    /// True from the RestorePurchases call until the "restore" success event arrives. Only that
    /// event clears it, so a second restore cannot start before then.
    /// </summary>
    private bool restoringPurchases;
    public void RestorePurchases()
    {
        if (!restoringPurchases)
        {
            restoringPurchases = true;
            SIS.IAPManager.RestoreTransactions();
        }
    }

    void OnPurchaseSucceeded(string id)
    {
        // "restore" is the id reported for a whole restore run. Any other id is a single product,
        // and that id is a vehicle id as a string.
        switch (id)
        {
            case "restore":
                Debug.Log("Restore vehicles");
                vs.SetupVehicleStates();
                restoringPurchases = false;
                break;
            default:
                // While a restore is running, individual items are skipped, because the "restore"
                // case calls SetupVehicleStates and that sets every vehicle's state in one pass.
                if (restoringPurchases)
                {
                    return;
                }
                Debug.Log("Purchase for item id " + id + " succeeded");
                int intId = -1;

                if (int.TryParse(id, out intId))
                {
                    vs.UnlockVehicle(intId, true);
                    // The vehicle is unlocked before this lookup, so the analytics below run only
                    // when the id also matches an entry in vs.vehicles.
                    VehicleID v = vs.vehicles.Find(vehicle => vehicle.id == intId);

                    if (v != null)
                    {
                        player.BoughtVehicle();
                        // The total number of purchased products picks the analytics event: 2
                        // reports OnFirstIAP, 3 reports OnSecondIAP, 4 or more reports
                        // OnThirdPlusIAP, and 0 or 1 only logs.
                        int purchaseCount = SIS.DBManager.GetAllPurchased().Count;

                        if (purchaseCount == 2)
                        {
                            analytics.OnFirstIAP(v.name, player.totalRunsPlayed);
                        }
                        else if (purchaseCount == 3)
                        {
                            analytics.OnSecondIAP(v.name);
                        }
                        else if (purchaseCount >= 4)
                        {
                            analytics.OnThirdPlusIAP(v.name);
                        }
                        else
                        {
                            Debug.Log("[FlailRiderIAP] OnPurchaseSucceeded - Purchase Count " + purchaseCount + " not handled?");
                        }

                        // Independent of the count above, vehicle id 49 also sends the golden-car
                        // event, so that purchase can produce two analytics calls.
                        if (v.id == 49)
                        {
                            analytics.OnGoldenCarIAP(player.totalRunsPlayed);
                        }

                    }
                    else
                    {
                        Debug.LogWarning("[FlailRiderIAP] OnPurchaseSucceeded - Vehicle with id " + intId + " not found?");
                    }
                }
                else
                {
                    Debug.LogWarning("[FlailRiderIAP] OnPurchaseSucceeded - Couldn't parse id " + id + " to int");
                }
                break;
        }
    }

    void OnPurchaseFailed(string id)
    {
        switch (id)
        {
            case "restore":
                Debug.Log("Restore failed");
                break;
            default:
                Debug.Log("Purchase for item id " + id + " failed");
                break;
        }
    }
}
