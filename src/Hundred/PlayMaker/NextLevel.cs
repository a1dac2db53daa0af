using HutongGames.PlayMaker;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace Hundred.PlayMaker
{
  public class NextLevel : FsmStateAction
  {
    public override void OnEnter()
    {
      // With no saved key this reads 0 and writes 1, while the other actions default to 1 and
      // would treat level 1 as already current.
      ObscuredPrefs.SetInt("CurrentLevel", ObscuredPrefs.GetInt("CurrentLevel") + 1);
      Finish();
    }
  }
}
