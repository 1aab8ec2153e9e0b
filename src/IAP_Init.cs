/*
 * Connects the in-app purchase client when the object wakes, and credits coins to the player
 * through UIManager.current after each successful purchase. The product id is not read from the
 * purchase result. It comes from UIManager.id_Item_IAP, which UIManager.OnClickYesIAP stores just
 * before it starts the purchase, so that field must be set before every Purchase call. Both
 * connection handlers only branch on success and take no action.
 */
using UnityEngine;

public class IAP_Init : BaseIOSFeaturePreview
{
    private string purchaseId;
    // Use this for initialization
    void Awake()
    {
        UM_InAppPurchaseManager.Client.Connect();
        UM_InAppPurchaseManager.Client.OnPurchaseFinished +=
            OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected +=
            OnConnectFinished;

        UM_InAppPurchaseManager.Client.OnServiceConnected +=
            OnBillingConnectFinishedAction;
    }

    void Start()
    {

    }

    void initIAP()
    {

    }
    //IAP

    void OnConnectFinished(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// A failed purchase lands in the empty else branch and credits nothing.
    /// </summary>
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("success");
            // Each known product id maps to a base pack size, and an id that matches no case
            // credits nothing. The base goes through coinsWithSale, so an active sale raises it
            // before AddCoins adds it to the saved balance.
            switch (UIManager.current.id_Item_IAP)
            {
                case "com.tallalor.kungfustickman.buy600coins":
                    UIManager.current.AddCoins(coinsWithSale(600));
                    break;

                case "com.tallalor.kungfustickman.buy1900coins":
                    UIManager.current.AddCoins(coinsWithSale(1900));
                    break;

                case "com.tallalor.kungfustickman.buy3200coins":
                    UIManager.current.AddCoins(coinsWithSale(3200));
                    break;

                case "com.tallalor.kungfustickman.buy6500coins":
                    UIManager.current.AddCoins(coinsWithSale(6500));
                    break;

                case "com.tallalor.kungfustickman.buy13500coins":
                    UIManager.current.AddCoins(coinsWithSale(13500));
                    break;

                case "com.tallalor.kungfustickman.buy34000coins":
                    UIManager.current.AddCoins(coinsWithSale(34000));
                    break;

                case "com.tallalor.kungfustickman.buy70000coins":
                    UIManager.current.AddCoins(coinsWithSale(70000));
                    break;
            }

        }
        else
        {

        }
    }

    /// <summary>
    /// Returns the pack raised by PercentSale percent only when UIManager.SaleOff is exactly 1,
    /// otherwise unchanged; for example 600 coins with PercentSale 20 gives 600 + 600 * 20 / 100 =
    /// 720.
    /// </summary>
    float coinsWithSale(float PackCoin)
    {

        if (UIManager.current.SaleOff == 1)
        {
            return PackCoin + PackCoin * UIManager.current.PercentSale / 100;
        }
        else
        { return PackCoin; }

    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
        }
        else
        {
        }
    }
}
