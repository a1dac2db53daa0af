/*
 * Increments the saved current level; with no saved value it counts from 1, so the first call
 * stores 2.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace Hundred.PlayMaker
{
  public class NextLevel : FsmStateAction
  {
    public override void OnEnter()
    {
      ObscuredPrefs.SetInt("CurrentLevel", ObscuredPrefs.GetInt("CurrentLevel", 1) + 1);
      Finish();
    }
  }
}
