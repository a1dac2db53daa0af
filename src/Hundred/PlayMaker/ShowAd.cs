/*
 * Shows an ad of the given kind and finishes only when AdManager calls back, holding the state
 * until then; when paid, it calls AdManager.Paid and finishes at once.
 */
using Advertise;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Hundred.PlayMaker
{
  public class ShowAd : FsmStateAction
  {
    [SerializeField]
    public AdKind kind;
    [SerializeField]
    public bool paid;
    
    public override void OnEnter()
    {
      if (!paid)
      {
        AdManager.Show(kind, OnDone);
      }
      else
      {
        AdManager.Paid(kind);
        Finish();
      }
    }

    void OnDone()
    {
      Finish();
    }
  }
}
