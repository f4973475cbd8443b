// Stand-in for the billing plug-in (in-app purchases): a store product with its price as the store shows it.
public class IAPProduct
{
	public string localizedPrice;
	public string priceCurrencyCode;
}
