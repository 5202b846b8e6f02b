/// <summary>
/// Holds the store's in-app product IDs together with the cash and gold amounts and the prices they
/// stand for. The amount arrays and price arrays are index-aligned with the numbered constants:
/// index 0 of InAppItemsForCash and InAppPriceForCash is Cash1, 250 for 0.99, and index 5 of the
/// gold arrays is Gold6, 750 for 34.99.
/// </summary>
public static class Constants
{
   
    public const string InAppID_RefillBullets = "sab.brefill";
    public const string InAppID_AdRemoval = "sab.noads";

    public const string InAppID_Cash1 = "sab.250cash";
    public const string InAppID_Cash2 = "sab.500cash";
    public const string InAppID_Cash3 = "sab.1000cash";
    public const string InAppID_Cash4 = "sab.2500cash";
    public const string InAppID_Cash5 = "sab.5000cash";
    public const string InAppID_Cash6 = "";

    public const string InAppID_Gold1 = "sab.10bars";
    public const string InAppID_Gold2 = "sab.50bars";
    public const string InAppID_Gold3 = "sab.100bars";
    public const string InAppID_Gold4 = "sab.200bars";
    public const string InAppID_Gold5 = "sab.500bars";
    public const string InAppID_Gold6 = "sab.750bars";


    public const int Cash1 = 250;
    public const int Cash2 = 500;
    public const int Cash3 = 1000;
    public const int Cash4 = 2500;
    public const int Cash5 = 5000;
    public const int Cash6 = 6000;

    public const int Gold1 = 10;
    public const int Gold2 = 50;
    public const int Gold3 = 100;
    public const int Gold4 = 200;
    public const int Gold5 = 500;
    public const int Gold6 = 750;

    /// <summary>
    /// The array order is the tier order, so adding a tier needs a matching price at the same
    /// index.
    /// </summary>
    public static readonly int[] InAppItemsForCash = { Cash1, Cash2, Cash3, Cash4, Cash5, Cash6 };
    public static readonly int[] InAppItemsForGold = { Gold1, Gold2, Gold3, Gold4, Gold5, Gold6 };

    /// <summary>
    /// Six prices in each array, one for each tier.
    /// </summary>
    public static readonly double[] InAppPriceForCash = { 0.99, 3.99, 6.99, 11.99, 24.99, 60 };
    public static readonly double[] InAppPriceForGold = { 0.99, 3.99, 6.99, 11.99, 24.99, 34.99 };

}
