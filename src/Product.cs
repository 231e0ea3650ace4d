/// <summary>
/// One in-app product row of the billing server's ProductList, as FenrivikBilling reads it.
/// </summary>
public class Product
{
	public int product_idx;
	public string product_id;
	public int product_cost;
	public int product_give_cash;
	public int product_bonus;
}
