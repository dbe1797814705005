/*
 * Holds eleven "ParticlesE2/" paths in three numbered lowercase series: leaf1 and leaf2, mushroom1
 * to mushroom4, and wood1 to wood5; each field name ends in the same number as its path.
 */
using UnityEngine;

public class ParticlesE2ID 
{
	public static string LEAF1 = "ParticlesE2/leaf1";
	public static string LEAF2 = "ParticlesE2/leaf2";
	
	public static string MUSHROOM1 = "ParticlesE2/mushroom1";
	
	public static string MUSHROOM2 = "ParticlesE2/mushroom2";
	
	public static string MUSHROOM3 = "ParticlesE2/mushroom3";
	
	public static string MUSHROOM4 = "ParticlesE2/mushroom4";
	
	public static string WOOD1 = "ParticlesE2/wood1";
	
	public static string WOOD2 = "ParticlesE2/wood2";
	
	public static string WOOD3 = "ParticlesE2/wood3";
	
	public static string WOOD4 = "ParticlesE2/wood4";
	
	public static string WOOD5 = "ParticlesE2/wood5";
}
