using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Hundred
{
  [Serializable]
  public class LevelItem
  {
    public string name;
    public int version;
    public Solution hint;
    public Solution clue;
    public Solution solution;
    public GameObject prefab;
  }

  /// <summary>
  /// The levels in order; ObscuredPrefs "CurrentLevel" (1-based) picks one.
  /// </summary>
  public class HundredStage : MonoBehaviour
  {
    [SerializeField]
    private LevelItem[] levels;

    private GameObject level;

    public static LevelItem Current()
    {
      return FindObjectOfType<HundredStage>().levels[ObscuredPrefs.GetInt("CurrentLevel", 1) - 1];
    }

    public static bool NextLevelIsExists()
    {
      return ObscuredPrefs.GetInt("CurrentLevel", 1) < FindObjectOfType<HundredStage>().levels.Length;
    }

    /// <summary>
    /// True while an active stage holds a running level.
    /// </summary>
    public static bool InPlay()
    {
      var stage = FindObjectOfType<HundredStage>();
      return stage != null && stage.level != null;
    }

    /// <summary>
    /// Replaces the running level with the current one and opens it in the level picker.
    /// </summary>
    public void Next()
    {
      if (level != null)
      {
        Destroy(level);
      }
      var current = ObscuredPrefs.GetInt("CurrentLevel", 1);
      var item = levels[current - 1];
      level = Instantiate(item.prefab, transform);
      AnalyticsManager.Level(item.name);
      if (ObscuredPrefs.GetInt("OpenedLevels") < current)
      {
        ObscuredPrefs.SetInt("OpenedLevels", current);
      }
    }
  }
}
