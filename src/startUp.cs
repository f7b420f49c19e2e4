/*
 * Drives a GetJar SDK sequence on Android as a chain of asynchronous steps, each reporting back by
 * name to a method on the object named StartUpGameObject. Awake creates one shared context and the
 * page, localization, licensing and user-auth helpers built on it, then asks for a user.
 * EnsureUserReceiver requests recommended prices for two fixed pricings.
 * GetRecommendedPricesReceiver then sets a licensable product at pricing B's recommended price and
 * shows the page. ShowPageReceiver shows a consumable offer after a close, or queries licenses
 * after a purchase. Two flags set by the receivers pick the status box that OnGUI draws, and
 * OnApplicationQuit disposes whichever helpers were created.
 */
using UnityEngine;
using System.Collections.Generic;

using GetJar.Android.SDK.Unity;
 
public class startUp : MonoBehaviour
{
    // *********************** Replace w/ your Application Info from Getjar.com.
    private static string _applicationToken = "YOUR_GETJAR_APPLICATION_TOKEN"; // your application token.
    private static string _encryptionKey = "0000YOUR_GETJAR_ENCRYPTION_KEY"; // your encryption key. Must be unencoded! XML format starting with "0000"

 


    // ******************************************************
    // *** The following sections probably don't need to be edited.
    private GetJarContext _getJarContext;
    /// <summary>
    /// All four helpers share the one context created in Awake, and OnApplicationQuit disposes each
    /// one that is not null.
    /// </summary>
    private UserAuth _userAuth;
    private GetJarPage _getJarPage;
    private Localization _localization;
    private Licensing _licensing;

    // simple flags to display information in GUI
    private bool _showErrorUI = false;
    /// <summary>
    /// OnGUI checks the error flag first and neither flag is ever reset, so once the error flag is
    /// set the success box is not drawn again.
    /// </summary>
    private bool _showSuccessUI = false;

    // simple pricings for lookup
    private static Pricing _TestPricingA = new Pricing(17, 1f, 1f);
    /// <summary>
    /// Both pricings are static and reused as lookup keys: EnsureUserReceiver sends them in the
    /// price request, and GetRecommendedPricesReceiver looks each one up in the result.
    /// </summary>
    private static Pricing _TestPricingB = new Pricing(43, 1f, 1f);

    /// <summary>
    /// Unity can call OnGUI several times per frame; each call draws at most one 40-pixel-high box
    /// inset 20 pixels from the left, top and right, so on an 800-pixel-wide screen it spans x 20
    /// to 780.
    /// </summary>
    private void OnGUI()
    {
        if (_showErrorUI)
        {
            GUI.Box(new Rect(20, 20, Screen.width - 40, 40), "Failed to connect, Please try again later.");
        }
        else if (_showSuccessUI)
        {
            GUI.Box(new Rect(20, 20, Screen.width - 40, 40), "Everything appears to be working correctly.");
        }
    }

    // Use this for initialization
    private void Awake()
    {
        Debug.Log("GETJAR: Awake()");

        // create a GetJarContext
        _getJarContext = GetJarManager.CreateContext(_applicationToken, _encryptionKey);
        Debug.Log("GETJAR: Awake() new GetJarContext ID: " + _getJarContext.GetGetJarContextId());

        // The context must already exist here, since each helper is constructed from it.
        _getJarPage = new GetJarPage(_getJarContext);
        _localization = new Localization(_getJarContext);
        _licensing = new Licensing(_getJarContext);

        // configuration & initilization
        _userAuth = new UserAuth(_getJarContext);

        // Delivery depends on a scene object named StartUpGameObject that carries this component
        // and a public method named EnsureUserReceiver; renaming either breaks the chain.
        _userAuth.EnsureUserAsync(
            "User Auth From Unity!", // (message) — the message to display, or null
            "StartUpGameObject", //  (unityListener) — the MonoBehaviour game object that should receive the callback (calls on Main Thread) or null if none
            "EnsureUserReceiver" // (unityCallback) — the function (on the UnityListener) to callback to      
        );
    }

    /// <summary>
    /// Each disposal is guarded because Awake may have stopped partway, for example if
    /// CreateContext threw, which would leave the later fields null.
    /// </summary>
    private void OnApplicationQuit()
    {
        Debug.Log("GETJAR: OnApplicationQuit()");

        if (_userAuth != null)
        {
            _userAuth.Dispose();
        }

        if (_getJarPage != null)
        {
            _getJarPage.Dispose();
        }

        if (_localization != null)
        {
            _localization.Dispose();
        }
        if (_licensing != null)
        {
            _licensing.Dispose();
        }
    }

    /// <summary>
    /// A null or empty payload counts as failure and shows the error box; any other string counts
    /// as success without being parsed.
    /// </summary>
    public void EnsureUserReceiver(string userJson)
    {
        Debug.Log("GETJAR: EnsureUserReceiver() received: " + userJson);
        if (string.IsNullOrEmpty(userJson))
        {
            Debug.Log("GETJAR: EnsureUserReceiver() ensure user failed");
            _showErrorUI = true;
        }
        else
        {
            Debug.Log("GETJAR: EnsureUserReceiver() ensure user succeeded, starting additional SDK work...");
            // The capacity of 2 matches the two pricings added next, and the price result comes
            // back to GetRecommendedPricesReceiver.
            List<Pricing> pricingList = new List<Pricing>(2);
            pricingList.Add(_TestPricingA);
            pricingList.Add(_TestPricingB);
            _localization.GetRecommendedPricesAsync(pricingList, "StartUpGameObject", "GetRecommendedPricesReceiver");
        }
    }

    /// <summary>
    /// Any exception from parsing or from the SDK calls is logged with its type, message and stack
    /// trace and shows the error box; the finally log runs in every case.
    /// </summary>
    public void GetRecommendedPricesReceiver(string recommendedPricesJson)
    {
        try
        {
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() START");
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() received: " + recommendedPricesJson);
            RecommendedPrices recommendedPricing = new RecommendedPrices(recommendedPricesJson);
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() lookup test [base:" + _TestPricingA.GetBasePrice() + " recommended:" + recommendedPricing.GetRecommendedPrice(_TestPricingA) + "]");
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() lookup test [base:" + _TestPricingB.GetBasePrice() + " recommended:" + recommendedPricing.GetRecommendedPrice(_TestPricingB) + "]");

            // A null result for pricing B stops the chain here and sets the error flag, so the
            // page is never shown.
            long? recommendedPriceForPricingB = recommendedPricing.GetRecommendedPrice(_TestPricingB);
            if (recommendedPriceForPricingB == null)
            {
                Debug.Log("GETJAR: GetRecommendedPricesReceiver() failed to get recommended price");
                _showErrorUI = true;
            }
            else
            {
                _getJarPage.SetGoogleInAppBillingKey("AtestBILLINGkey");
                // The licensable product takes B's recommended value, which the null check above
                // guarantees is present before .Value is read.
                _getJarPage.SetLicensableProduct("unityTestLicensableProductId", "unityTestLicensableProductName", "unityTestLicensableProductDescription", recommendedPriceForPricingB.Value, LicenseScope.USER);
                // The page's result arrives in ShowPageReceiver, which continues the chain.
                _getJarPage.ShowPageAsync(
                    "StartUpGameObject", //  (unityListener) — the MonoBehaviour game object that should receive the callback (calls on Main Thread)
                    "ShowPageReceiver" // (unityCallback) — the function (on the UnityListener) to callback to
                );
            }
        }
        catch (System.Exception err)
        {
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() failed" + System.Environment.NewLine + err.GetType().Name + System.Environment.NewLine + err.Message + System.Environment.NewLine + err.StackTrace);
            _showErrorUI = true;
        }
        finally
        {
            Debug.Log("GETJAR: GetRecommendedPricesReceiver() DONE");
        }
    }

    public void ShowPageReceiver(string responseJson)
    {
        Debug.Log("GETJAR: ShowPageReceiver() received: " + responseJson);

        // GetInstance returning null is treated as an unknown payload: an error is logged and both
        // flags stay as they were.
        GetJar.Android.SDK.Unity.Response.Response response = GetJar.Android.SDK.Unity.Response.Response.GetInstance(responseJson);
        if (response == null)
        {
            Debug.LogError("GETJAR: ShowPageReceiver() Unrecognized Response type!");
            return;
        }

        _showSuccessUI = true; // on any response we can record success
        // After a close, the page is shown again with a consumable at 10, and its result goes only
        // to the logging receiver, so this method is not entered again and the chain ends. Any
        // other recognized response type only sets the success flag.
        if (response is GetJar.Android.SDK.Unity.Response.CloseResponse)// user closed GetJar page without completing a license
        {
            _getJarPage.SetConsumableProduct("unityTestConsumableProductId", "unityTestConsumableProductName", "unityTestConsumableProductDescription", 10);
            _getJarPage.ShowPageAsync(
                "StartUpGameObject",
                "UnityInteropCallbackLoggingReceiver"
            );
        }
        else if (response is GetJar.Android.SDK.Unity.Response.PurchaseSucceededResponse)// user is licensed or is charged for a consumable product
        {
            GetJar.Android.SDK.Unity.Response.PurchaseSucceededResponse purchaseSucceededResponse = (GetJar.Android.SDK.Unity.Response.PurchaseSucceededResponse)response;
            Debug.Log("GETJAR: ShowPageReceiver() type:" + purchaseSucceededResponse.responseType + " amount:" + purchaseSucceededResponse.amount + " productId:" + purchaseSucceededResponse.productId + " productName:" + purchaseSucceededResponse.productName + " transactionId:" + purchaseSucceededResponse.transactionId);
            
            
            // The license query for the licensable product ID reports to the logging receiver.
            _licensing.GetUnmanagedProductLicensesAsync(new string[] { "unityTestLicensableProductId" }, "StartUpGameObject", "UnityInteropCallbackLoggingReceiver");
        }
    }

    public void GetUnmanagedProductLicensesReceiver(string licensesJson)
    {
        Debug.Log("GETJAR: GetUnmanagedProductLicensesReceiver() received: " + licensesJson);
    }

    // log anything else at DEBUG
    public void UnityInteropCallbackLoggingReceiver(string message)
    {
        Debug.Log("GETJAR: UnityInteropCallbackLoggingReceiver() received: " + message);
    }

    // demonstration of basic interop
    private void DoBasicInteropTests()
    {
        // The using block releases the Java class reference once the static call returns, and the
        // string that unityInteropUITest returns is discarded.
        using (AndroidJavaClass untJava = new AndroidJavaClass("com.getjar.sdk.unity.GetJarManager"))
        {
            Debug.Log("GETJAR: Awake() calling unityInteropUITest START");
            string authCode = "YOUR_GETJAR_APPLICATION_TOKEN";
            // Call a function in 'GetJarManager' java class and pass it a string value
            untJava.CallStatic<string>("unityInteropUITest", new object[] { authCode });
            Debug.Log("GETJAR: Awake() calling unityInteropUITest DONE");
        }
    }
}
