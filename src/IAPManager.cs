/*
 * Sets up Unity IAP with six consumable gem products and credits diamonds when a purchase is
 * processed. Start registers the products and calls UnityPurchasing.Initialize with this object as
 * the listener. OnInitialized stores the controller and extensions, and only after that can
 * OnPurchaseClicked start purchases. ProcessPurchase maps the product id to a diamond amount and
 * adds it through the DiamondManager on the same GameObject, which saves and announces the new
 * total.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener {
    public static IAPManager Instance;
    private IStoreController controller;
    private IExtensionProvider extensions;
    private DiamondManager DiamondMngr;
    // Use this for initialization
    void Awake () {
        // Set in Awake, so other scripts can reach the instance from their Start.
        Instance = this;
	}
	void Start () {
        // Needs a DiamondManager on this same GameObject, because every purchase is credited
        // through it.
        DiamondMngr = this.gameObject.GetComponent<DiamondManager>();
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        builder.AddProduct(Gems.BLUE_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.RED_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.GREEN_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.PINK_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.YELLOW_GEM, ProductType.Consumable);
        builder.AddProduct(Gems.PURPLE_GEM, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Failures are ignored, so controller stays null and OnPurchaseClicked keeps returning early.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    private bool IsInitialized()
    {
        // Both are set together in OnInitialized, so either one being null means the store is not
        // ready.
        return (this.controller != null && this.extensions != null);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        foreach (Product product in controller.products.all)
        {
            Debug.Log(product.metadata.localizedTitle);
            Debug.Log(product.metadata.localizedDescription);
            Debug.Log(product.metadata.localizedPriceString);

        }
    }

    public Product GetProductWithId(string id)
    {
        // Reads from the stored controller, so call this only after OnInitialized.
        return controller.products.WithID(id);
    }

    public void OnPurchaseClicked(string productId)
    {
        Debug.Log(productId);
        if (!IsInitialized())
        {
            return;
        }

        this.controller.InitiatePurchase(productId);
    }

    // Обрабатывает ошибки которые могут произойти при покупке

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("purchase failed: " + i.definition);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Ordinal comparison against the Gems ids; from blue to purple the amounts are 100, 300,
        // 600, 900, 1200 and 2000 diamonds.
        if (string.Equals(e.purchasedProduct.definition.id, Gems.BLUE_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 100;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.RED_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 300;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.GREEN_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 600;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.PINK_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 900;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.YELLOW_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 1200;
        }
        else if (string.Equals(e.purchasedProduct.definition.id, Gems.PURPLE_GEM, System.StringComparison.Ordinal))
        {
            DiamondMngr.Diamond += 2000;
        }
        // Returned for every product, including an id that matches none of the branches above and
        // grants nothing; Complete tells the store the consumable was delivered.
        return PurchaseProcessingResult.Complete;
    }
    
}

/// <summary>
/// Product ids used both to register products in Start and to match them in ProcessPurchase, so the
/// two always agree.
/// </summary>
public class Gems{
    public static string BLUE_GEM = "bluegem";
    public static string RED_GEM = "redgem";
    public static string GREEN_GEM = "greengem";
    public static string PINK_GEM = "pinkgem";
    public static string YELLOW_GEM = "yellowgem";
    public static string PURPLE_GEM = "purplegem";
}
