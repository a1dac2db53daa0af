/*
 * Copies HundredStage.NextLevelIsExists() into store and finishes immediately.
 */
using HutongGames.PlayMaker;


namespace Hundred.PlayMaker
{
  public class LevelExists : FsmStateAction
  {
    public HutongGames.PlayMaker.FsmBool store;
    
    public override void OnEnter()
    {
      store.Value = HundredStage.NextLevelIsExists();
      Finish();
    }
  }
}
