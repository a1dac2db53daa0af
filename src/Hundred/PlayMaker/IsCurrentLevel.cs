/*
 * Sets output to boolean when the saved current level (default 1) equals level, and to its
 * negation otherwise; e.g. level 3, boolean true and a saved level of 4 give false.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Hundred.PlayMaker
{
  public class IsCurrentLevel : HutongGames.PlayMaker.FsmStateAction
  {
    public HutongGames.PlayMaker.FsmInt level;
    public HutongGames.PlayMaker.FsmBool boolean;
    public HutongGames.PlayMaker.FsmBool output;

    public override void OnEnter()
    {
      var current = ObscuredPrefs.GetInt("CurrentLevel", 1);
      output.Value = current.Equals(level.Value) ? boolean.Value : !boolean.Value;
      Finish();
    }
  }
}
