/*
 * Drives a rotary dial lock. Dragging the disk picks a digit from how far it turns; on release the
 * disk springs back by 0.025 per frame, and the digit is appended to the display when it reaches
 * rest. A separate reset knob that is pulled below zero and released removes the last digit once
 * it springs back to 0.2. Whenever the display text equals the static code, two PlayMaker events
 * close the lock and report it solved.
 */
using UnityEngine;

namespace Hundred
{
  public class PhoneLockController : MonoBehaviour
  {
    [SerializeField]
    private RectTransform disk;
    [SerializeField]
    private Dooo.RotateInputUi diskInput;
    [SerializeField]
    private RectTransform reset;
    [SerializeField]
    private Dooo.RotateInputUi resetInput;
    [SerializeField]
    private Ui.LampController display;
    /// <summary>
    /// Rest position of the reset knob, which travels between -0.2 and 0.2.
    /// </summary>
    private float resetting = .2f;

    private float angle;
    private float signal;
    private bool needToReset;
    private int value;

    /// <summary>
    /// Shared by every instance, so SetCode changes it for all of them.
    /// </summary>
    private static string code = "000000";

    public static void SetCode(string value)
    {
      code = value;
    }

    void OnEnable()
    {
      this.diskInput.SetValue(0);
      this.resetInput.SetValue(0.2f);
      this.display.Reset();
    }

    private void Update()
    {
      if (this.diskInput.pressed)
      {
        // 0.88889 of a turn is 320 degrees, the same stop as the angle clamp below; it gives slot
        // 9.8 and digit 1.
        signal = Mathf.Clamp(diskInput.GetValue(), 0, 0.88889f);
        // The first digit starts 65 degrees in and each digit takes 26 degrees; e.g. signal 0.5
        // gives 180°, slot 4.42, digit (10-4)%10 = 6.
        var slot = (signal * 360 - 65) / 26;
        if (slot > 0)
        {
          value = (10 - Mathf.FloorToInt(slot)) % 10;
        }
        else
        {
          // The dial was not turned past the first digit, so the release adds nothing.
          value = -1;
        }
      }
      else if (signal > 0)
      {
        // The step is applied per frame, so the return speed depends on the frame rate.
        signal -= 0.025f;
        diskInput.SetValue(signal);
        if (signal <= 0)
        {
          if (value >= 0) this.display.Add(value);
        }
      }
      
      angle = Mathf.Clamp(signal * 360, 0, 320);
      disk.eulerAngles = new Vector3(0, 0, -angle);

      if (this.resetInput.pressed)
      {
        resetting = Mathf.Clamp(resetInput.GetValue(), -0.2f, 0.2f);
        if (resetting < 0)
        {
          needToReset = true;
        }
      }
      else if (resetting < 0.2f)
      {
        resetting += 0.025f;
        if (resetting >= 0.2f && needToReset)
        {
          this.display.Backspace();
          needToReset = false;
        }
      }
      resetInput.SetValue(resetting);
      angle = resetting * 360;
      reset.eulerAngles = new Vector3(0, 0, -angle);

      // This is checked every frame, so both events are sent on each Update while the display
      // matches.
      if (display.Get() == code)
      {
        GameObject.FindGameObjectWithTag("CodeLock").GetComponent<PlayMakerFSM>().SendEvent("Close");
        GameObject.FindGameObjectWithTag("LevelController").GetComponent<PlayMakerFSM>().SendEvent("onCodeLockSolved");
      }
    }

    public string Value()
    {
      return display.Get();
    }
  }
}
