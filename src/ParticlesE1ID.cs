/*
 * Holds nine "ParticlesE1/" paths in two numbered series, mushroom1 to mushroom4 and wood1 to
 * wood5; the names after the prefix are all lowercase.
 */
using UnityEngine;

public class ParticlesE1ID 
{
	public static string MUSHROOM1 = "ParticlesE1/mushroom1";
	
	public static string MUSHROOM2 = "ParticlesE1/mushroom2";
	
	public static string MUSHROOM3 = "ParticlesE1/mushroom3";
	
	public static string MUSHROOM4 = "ParticlesE1/mushroom4";
	
	public static string WOOD1 = "ParticlesE1/wood1";
	
	public static string WOOD2 = "ParticlesE1/wood2";
	
	public static string WOOD3 = "ParticlesE1/wood3";
	
	public static string WOOD4 = "ParticlesE1/wood4";
	
	public static string WOOD5 = "ParticlesE1/wood5";
}
