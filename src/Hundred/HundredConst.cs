namespace Hundred
{
  public static class HundredConst
  {
    /// <summary>
    /// Goods ids and localization keys, in the order of Goods.list and the hint variants.
    /// </summary>
    public static readonly string[] HintsNames = { "hint", "clue", "solution" };

    public static readonly string[] HintsDescription = { "hint_description", "clue_description", "solution_description" };
  }
}
