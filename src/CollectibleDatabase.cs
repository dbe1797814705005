/*
 * Maps each CollectibleType to its prefab, value and frenzy frequency. ParseConfig fills the map
 * from a tab-separated table, and GetCollectibleConfig serves it, returning
 * CollectibleConfig.Invalid for types with no row.
 */
using System.Collections.Generic;

public struct CollectibleConfig {
  public CollectibleType CollectibleType;
  public string Prefab;
  public float Value;
  public int FrenzyFrequency;

  public static CollectibleConfig Invalid = new CollectibleConfig { 
    CollectibleType = CollectibleType.invalid, 
    Prefab = string.Empty, 
  };
}

// --------------------------------------------------------------------------------------------------------------------
public class CollectiblesDatabase : BackedDatabase {

  private Dictionary<CollectibleType, CollectibleConfig> _collectibles;

  public CollectiblesDatabase() {}

  #region implemented abstract members of BackedDatabase
  public override string GetConfigName() {
    return "Collectibles";
  }
  protected override void ParseConfig(string config) {
    _collectibles = new Dictionary<CollectibleType, CollectibleConfig>();
    CSVData data = new CSVData(config, '\t');

    for (int index = 0; index < data.Count; index++) {
      // Rows whose CollectibleType text yields CollectibleType.invalid are dropped, so an
      // unrecognized type never enters the dictionary.
      CollectibleType type = EnumUtil.Parse<CollectibleType>(data.GetString(index, "CollectibleType"), CollectibleType.invalid);

      if (type != CollectibleType.invalid) {
        CollectibleConfig collectibleConfig = new CollectibleConfig();

        collectibleConfig.CollectibleType = type;
        collectibleConfig.Prefab = data.GetString(index, "Prefab");
        collectibleConfig.Value = data.GetFloat(index, "Value");
				collectibleConfig.FrenzyFrequency = data.GetInt(index, "FrenzyFrequency");

        // Two rows with the same type make Add throw; BackedDatabase.TryParseDB catches it and
        // treats the parse as failed.
        _collectibles.Add(type, collectibleConfig); 
      }
    }
  }
  #endregion implemented abstract members of BackedDatabase

  /// <summary>
  /// The fallback carries CollectibleType.invalid, which lets callers tell a missing type from a
  /// real one.
  /// </summary>
  public CollectibleConfig GetCollectibleConfig(CollectibleType type) {
    if (_collectibles.ContainsKey(type)) {
      return _collectibles[ type ];
    }
    
    return CollectibleConfig.Invalid;
  }
}
