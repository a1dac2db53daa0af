/*
 * Plain record pairing a goods id with price (default 0) and quantity (default 1).
 */
namespace Store
{
  public class GoodsItem
  {
    public string id;
    public double price = 0;
    public int quantity = 1;

    public GoodsItem(string id, double price = 0, int quantity = 1)
    {
      this.id = id;
      this.price = price;
      this.quantity = quantity;
    }
  }
}
