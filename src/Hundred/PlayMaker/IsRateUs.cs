/*
 * Sets output to true only on saved levels 7 or 21 while PlayerPrefs has no "RateUs" key; the
 * level itself is read from ObscuredPrefs, a separate store.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace Hundred.PlayMaker
{
  public class IsRateUs : FsmStateAction
  {
    [RequiredField]
    [UIHint(UIHint.Variable)]
    public FsmBool output;
    
    public override void OnEnter()
    {
      var current = ObscuredPrefs.GetInt("CurrentLevel", 1);
      output.Value = !PlayerPrefs.HasKey("RateUs") && (current == 7 || current == 21);
      Finish();
    }
  }
}
