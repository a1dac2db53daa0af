/*
 * OpenIABShop reuses SoomlaShop unchanged, adding only a parameterless empty constructor.
 */
namespace Store.OIAB {
  public class OpenIABShop : Store.Soomla.SoomlaShop
  {
    public OpenIABShop () {}
  }
}
