/*
 * Builds a GadgetID-keyed table of gadget prefabs, text and settings from tab-separated content,
 * rebuilt on each successful load through BackedDatabase. GetGadgetConfig returns the stored
 * entry, or GadgetConfig.Invalid when no row produced that ID.
 */
using System;
using System.Collections.Generic;

public struct GadgetConfig {
  public GadgetID GadgetID;
  public string Prefab;
	public string MenuPrefab;
	public string TutorialPrefab;
  public string LootItemID;
  public string Description;
  public string LockedDescription;
  public string TutorialDescription;
  /// <summary>
  /// Kept as the raw column text; nothing in this file interprets it.
  /// </summary>
  public string Data;
  public bool IsConsumable;

  /// <summary>
  /// Strings are set to empty rather than left null, so callers can read them from the fallback
  /// without null checks; IsConsumable stays false.
  /// </summary>
  public static GadgetConfig Invalid = new GadgetConfig {
    GadgetID = GadgetID.invalid, 
    Prefab = string.Empty,
    MenuPrefab = string.Empty,
    TutorialPrefab = string.Empty,
    LootItemID = string.Empty,
    Description = string.Empty,
    LockedDescription = string.Empty,
    TutorialDescription = string.Empty,
    Data = string.Empty
  };
}

public class GadgetsDatabase : BackedDatabase {

  private Dictionary<GadgetID, GadgetConfig> _gadgets;

  public GadgetsDatabase() {}

  #region implemented abstract members of BackedDatabase
  public override string GetConfigName() {
    return "Gadgets";
  }
  protected override void ParseConfig(string config) {
    _gadgets = new Dictionary<GadgetID, GadgetConfig>();
    CSVData data = new CSVData(config, '\t');
	  
    for (int index = 0; index < data.Count; index++) {
      // Rows whose GadgetID text yields GadgetID.invalid are skipped.
      GadgetID gadgetID = EnumUtil.Parse<GadgetID>(data.GetString(index, "GadgetID"), GadgetID.invalid);

      if (gadgetID != GadgetID.invalid) {
        
				GadgetConfig gadgetConfig = new GadgetConfig();
				gadgetConfig.GadgetID = gadgetID;
				gadgetConfig.Prefab = data.GetString(index, "Prefab");
				gadgetConfig.MenuPrefab = data.GetString(index, "MenuPrefab");
				gadgetConfig.TutorialPrefab = data.GetString(index, "TutorialPrefab");
				gadgetConfig.LootItemID = data.GetString(index, "LootItemID");
				gadgetConfig.Description = data.GetString(index, "Description");
				gadgetConfig.LockedDescription = data.GetString(index, "LockedDescription");
				gadgetConfig.TutorialDescription = data.GetString(index, "TutorialDescription");
				gadgetConfig.Data = data.GetString(index, "Data");
				// Any nonzero integer counts as consumable; 0 does not.
				gadgetConfig.IsConsumable = Convert.ToBoolean(data.GetInt(index, "IsConsumable"));
				
				// A duplicate GadgetID makes Add throw, which the base class turns into a failed
				// load.
				_gadgets.Add(gadgetID, gadgetConfig); 
      }
    }
  }
  #endregion

  public GadgetConfig GetGadgetConfig(GadgetID id) {
    if (_gadgets.ContainsKey(id)) {
      return _gadgets[ id ];
    }

    return GadgetConfig.Invalid;
  }
	
}
