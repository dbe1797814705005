/*
 * Pairs a collectible with a weight, either read from a JSON table or turned into a seeded
 * weighted list for random picks.
 */
using System.Collections;

public class PackageItemElement
{
    public int _weight;
    public Collectible _collectible;

    public static PackageItemElement FromJson(Hashtable ht)
    {
        if (ht != null)
        {
            PackageItemElement pie = new PackageItemElement();
            // A missing Weight defaults to 1.
            pie._weight = JsonUtil.ExtractInt(ht, "Weight", 1, true);
            // A missing or unknown Collectible name becomes CollectibleType.invalid before the
            // lookup.
            pie._collectible = AutoSingleton<CollectibleManager>.Instance.GetCollectible(EnumUtil.Parse(JsonUtil.ExtractString(ht, "Collectible", string.Empty, true), CollectibleType.invalid));
            return pie;
        }

        return null;
    }

    public static WeightedList<Collectible> ArrayToWeightedList(PackageItemElement[] array)
    {
        // The list is built with a seed from SeedUtil, so picks follow that seed.
        WeightedList<Collectible> weightedCollectibles = new WeightedList<Collectible>(SeedUtil.GetSeed());
        foreach (PackageItemElement pie in array)
        {
            weightedCollectibles.Add(pie._collectible, pie._weight);
        }
        return weightedCollectibles;
    }
}
